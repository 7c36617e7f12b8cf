/*
 * Starts background FFmpeg jobs for selected list items: joining several files into one, stripping
 * the audio, or replacing the audio track. It also removes items from the list. Each starter skips
 * missing files and items whose Tag matches an encoder in the shared encoders list. It then lays a
 * progress bar over the item's second column and marks that column with " ". It picks an output
 * name in the output directory that does not exist yet, creates that file empty, registers the
 * encoder and runs the job on a new thread. Removal uses the " " marker to decide which items must
 * be cancelled first.
 */
using FFMpegSharp;
using FFMpegSharp.FFMPEG;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace VideoConverter
{
  internal partial class ConverterForm : MetroForm
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void JoinItems(ListViewItem[] items)
    {
      ConversionJob2 job = new ConversionJob2();
      job.Form = this;
      // An empty selection ends the call before any event handler is attached or any dialog is
      // shown.
      if (items.Length == 0)
        return;
      List<string> extensions = new List<string>();
      int primaryCount = 0;
      int audioCount = 0;
      foreach (ListViewItem item in items)
      {
        FileInfo file = new FileInfo(item.Tag.ToString());
        extensions.Add(file.Extension);
      }
      foreach (string extension in extensions)
      {
        // An extension counts only as a whole entry of the list, so a file without one, or with
        // a part of another entry's extension, is neither video nor audio.
        if (IsListedExtension(ExtensionsPrimary, extension))
          ++primaryCount;
        if (IsListedExtension(AudioFilter, extension))
          ++audioCount;
      }
      // Only a mix of the two kinds is refused. A selection of only video files, only audio files
      // or files matching neither list goes on to be joined.
      if (primaryCount > 0 && audioCount > 0)
      {
        MessageBox.Show("Video and audio files cannot be joined together.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      job.encoder = new FFMpeg();
      job.encoder.OnProgress += new ConversionHandler(this.ReportProgress);
      job.encoder.OnFinished += new FinishedHandler(this.HandleEncoderEvents);
      job.inputs = new List<VideoInfo>();
      List<ListViewItem> joined = new List<ListViewItem>();
      foreach (ListViewItem item in items)
      {
        FileInfo file = new FileInfo(item.Tag.ToString());
        if (!file.Exists)
          continue;
        bool queued = false;
        // An item whose Tag equals the Tag of a registered encoder is already being processed, so
        // it is left out of the join.
        foreach (FFMpeg encoder in this.encoders)
        {
          if (encoder.Tag == item.Tag)
          {
            queued = true;
            break;
          }
        }
        if (queued)
          continue;
        job.inputs.Add(new VideoInfo(file));
        joined.Add(item);
      }
      // Joining needs at least two existing, not-yet-queued inputs. With zero or one the method
      // returns before any progress bar or " " marker is set.
      if (job.inputs.Count <= 1)
        return;
      foreach (ListViewItem item in joined)
      {
        this.CreateProgressBar(item.SubItems[1].Bounds, item.Text, item.Tag);
        item.SubItems[1].Text = " ";
      }
      BatchConversion batch = new BatchConversion();
      batch.Context = job;
      // The joined output is named after the first input that survived the existence and queued
      // checks.
      batch.output = new FileInfo(this.outputDirectory + batch.Context.inputs[0].Name);
      if (!((DirectoryInfo) this.outputDirectory).Exists)
        ((DirectoryInfo) this.outputDirectory).Create();
      if (batch.output.Exists)
      {
        int copy = 0;
        string baseName = batch.output.Directory.ToString() + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(batch.output.Name);
        // Counts up until a free name is found, so an existing output is never overwritten. For
        // example, if the candidate with 1 exists, 2 is tried next. The free name is taken at
        // once, so a job started later does not pick it too.
        while (batch.output.Exists)
        {
          ++copy;
          batch.output = new FileInfo(baseName + " (" + copy.ToString() + ")" + batch.output.Extension);
        }
      }
      batch.output.Create().Dispose();
      // The encoder is tagged with the input list, not with any one item's Tag.
      batch.Context.encoder.Tag = batch.Context.inputs;
      this.encoders.Add(batch.Context.encoder);
      // JoinVideos runs on its own thread, so this method returns without waiting for the
      // encoding.
      new Thread(new ThreadStart(batch.JoinVideos)).Start();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MuteItems(ListViewItem[] items)
    {
      // Each item gets its own AudioMuter, encoder and thread. A skipped item only moves the loop
      // on to the next one.
      for (int index = 0; index < items.Length; ++index)
      {
        ListViewItem item = items[index];
        AudioMuter muter = new AudioMuter();
        muter.Form = this;
        FileInfo file = new FileInfo(item.Tag.ToString());
        if (!file.Exists)
          continue;
        bool queued = false;
        foreach (FFMpeg encoder in this.encoders)
        {
          if (encoder.Tag == item.Tag)
          {
            queued = true;
            break;
          }
        }
        if (queued)
          continue;
        this.CreateProgressBar(item.SubItems[1].Bounds, item.Text, item.Tag);
        muter.encoder = new FFMpeg();
        muter.encoder.OnProgress += new ConversionHandler(this.ReportProgress);
        muter.encoder.OnFinished += new FinishedHandler(this.HandleEncoderEvents);
        muter.input = new VideoInfo(file);
        // The output keeps the input's name and extension inside the output directory. A clash
        // gets a numbered suffix, as in JoinItems.
        muter.output = new FileInfo(this.outputDirectory + muter.input.Name + muter.input.Extension);
        if (!((DirectoryInfo) this.outputDirectory).Exists)
          ((DirectoryInfo) this.outputDirectory).Create();
        if (muter.output.Exists)
        {
          int copy = 0;
          string baseName = muter.output.Directory.ToString() + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(muter.output.Name);
          while (muter.output.Exists)
          {
            ++copy;
            muter.output = new FileInfo(baseName + " (" + copy.ToString() + ")" + muter.output.Extension);
          }
        }
        muter.output.Create().Dispose();
        // Tagging the encoder with the item's Tag makes later mute, join or audio calls skip this
        // item while it is registered.
        muter.encoder.Tag = item.Tag;
        // The " " marker is what ConfirmAndRemoveItems checks to decide whether the item needs
        // cancelling before removal.
        item.SubItems[1].Text = " ";
        this.encoders.Add(muter.encoder);
        new Thread(new ThreadStart(muter.MuteVideo)).Start();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddAudioTrack(ListViewItem item, string audioPath)
    {
      AudioMixJob job = new AudioMixJob();
      job.Form = this;
      FileInfo file = new FileInfo(item.Tag.ToString());
      if (!file.Exists)
        return;
      // A null or empty audio path ends the call quietly, before the queued check is made.
      if (string.IsNullOrEmpty(audioPath))
        return;
      bool queued = false;
      foreach (FFMpeg encoder in this.encoders)
      {
        if (encoder.Tag == item.Tag)
        {
          queued = true;
          break;
        }
      }
      if (queued)
        return;
      // The audio file is checked before the progress bar is created, so a missing one leaves
      // no bar behind.
      job.audioFile = new FileInfo(audioPath);
      if (!job.audioFile.Exists)
        return;
      this.CreateProgressBar(item.SubItems[1].Bounds, item.Text, item.Tag);
      job.encoder = new FFMpeg();
      job.encoder.OnProgress += new ConversionHandler(this.ReportProgress);
      job.encoder.OnFinished += new FinishedHandler(this.HandleEncoderEvents);
      job.input = new VideoInfo(file);
      // The output is named like the video input, not like the audio file. A clash gets a numbered
      // suffix.
      job.output = new FileInfo(this.outputDirectory + job.input.Name + job.input.Extension);
      if (!((DirectoryInfo) this.outputDirectory).Exists)
        ((DirectoryInfo) this.outputDirectory).Create();
      if (job.output.Exists)
      {
        int copy = 0;
        string baseName = job.output.Directory.ToString() + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(job.output.Name);
        while (job.output.Exists)
        {
          ++copy;
          job.output = new FileInfo(baseName + " (" + copy.ToString() + ")" + job.output.Extension);
        }
      }
      job.output.Create().Dispose();
      job.encoder.Tag = item.Tag;
      item.SubItems[1].Text = " ";
      this.encoders.Add(job.encoder);
      // ReplaceAudioTrack runs on a separate thread; progress and finish events reach the form
      // through the handlers attached above.
      new Thread(new ThreadStart(job.ReplaceAudioTrack)).Start();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CreateProgressBar(Rectangle from, string text, object info)
    {
      Rectangle rectangle = from;
      // The bar is inset 10 pixels on each side, 7 from the top, and is 20 high. For example, a
      // cell at X=100, Y=40 with width 200 gives a bar at 110, 47, sized 180 by 20.
      Rectangle bounds = new Rectangle(rectangle.X + 10, rectangle.Y + 7, rectangle.Width - 20, 20);
      MetroProgressBar metroProgressBar = new MetroProgressBar();
      metroProgressBar.StyleManager = this.StyleManager;
      metroProgressBar.HideProgressText = false;
      metroProgressBar.TextAlign = ContentAlignment.MiddleCenter;
      metroProgressBar.Bounds = bounds;
      metroProgressBar.Minimum = 0;
      metroProgressBar.Maximum = 100;
      metroProgressBar.Value = 0;
      metroProgressBar.Text = text;
      // The bar carries the item's Tag, so ConfirmAndRemoveItems can find it again by that Tag.
      metroProgressBar.Tag = info;
      ((ListView) this.FileListView).Controls.Add(metroProgressBar);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ConfirmAndRemoveItems(ListViewItem[] items)
    {
      // The question is asked at most once per call, on the first marked item. A "No" stops the
      // whole removal: that item and all later ones stay, while earlier unmarked items are already
      // gone.
      bool confirmed = false;
      foreach (ListViewItem listViewItem in items)
      {
        if (listViewItem.SubItems[1].Text == " ")
        {
          if (!confirmed)
          {
            if (MessageBox.Show("BfBfBfBfBfBfBf", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
              return;
            confirmed = true;
          }
          // A marked item's conversion is cancelled before the item leaves the list.
          this.CancelConversions(new ListViewItem[1]
          {
            listViewItem
          });
        }
        ((ListView) this.FileListView).Items.Remove(listViewItem);
        // After the item is removed, every progress bar carrying the same Tag is taken off the
        // list view and disposed.
        foreach (MetroProgressBar progressBar in ((ListView) this.FileListView).Controls)
        {
          if (progressBar.GetType() == typeof (MetroProgressBar) && progressBar.Tag != null && progressBar.Tag == listViewItem.Tag)
          {
            ((ListView) this.FileListView).Controls.Remove(progressBar);
            progressBar.Dispose();
          }
        }
      }
    }
  }
}
