/*
 * Handles the converter window's events: it imports files from the browse dialog, from drag and
 * drop and from the command line, enables the format menus for the selection, and queues or
 * cancels conversions for the selected list items. Encoder callbacks reach the list only through
 * Invoke, finding the progress bar whose Tag matches the encoder's Tag. The encoders list is
 * shared state: OnFormClosing stops and kills every encoder, then pumps messages until
 * HandleEncoderEvents has removed each one, and only then lets the close finish. A worker thread
 * compares a remote version string with the product version.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using FFMpegSharp;
using FFMpegSharp.FFMPEG;

using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;

namespace VideoConverter
{
    internal partial class ConverterForm : MetroForm
    {
        private void OnConvertMenuOpening(object sender, EventArgs e)
        {
            // One selected item of each kind is enough to switch the flags. A later audio item
            // turns videoFormatsMenuItem off again after a primary item turned it on.
            foreach (ListViewItem item in FileListView.SelectedItems)
            {
                // Items without a Tag carry no path, since the Tag holds the full file path read
                // below, and are skipped.
                if (item.Tag == null)
                    continue;

                FileInfo file = new FileInfo(item.Tag.ToString());
                if (ExtensionsPrimary.Contains(file.Extension.ToLower()))
                {
                    videoFormatsMenuItem.Enabled = true;
                    audioFormatsMenuItem.Enabled = true;
                }
                else if (AudioFilter.Contains(file.Extension.ToLower()))
                {
                    videoFormatsMenuItem.Enabled = false;
                }
            }
        }

        private void OnCancelSelectedClick(object sender, EventArgs e)
        {
            // Copies the selected items into an array, the form CancelConversions takes.
            ListViewItem[] items = new ListViewItem[FileListView.SelectedItems.Count];
            FileListView.SelectedItems.CopyTo(items, 0);
            CancelConversions(items);
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            // Builds three description and pattern pairs, each joined by '|' as FileDialog.Filter
            // requires.
            string filter = string.Concat("Video files|", ExtensionsPrimary);
            filter = string.Concat(filter, "|Audio files|", AudioFilter);
            filter = string.Concat(filter, "|Supported files|", DirectoryFilter);

            FileDialog.Title = "Open";
            FileDialog.Filter = filter;
            // Clearing FileName keeps an earlier choice from being offered again.
            FileDialog.FileName = null;

            if (FileDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (FileDialog.FileNames != null)
                    ImportFiles(FileDialog.FileNames);
            }
        }

        private void OnFileDragDrop(object sender, DragEventArgs e)
        {
            // The payload is the array of dropped paths, and ImportFiles decides what to keep; a
            // drop only arrives when OnFileDragEnter set an effect other than None.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            ImportFiles(files);
        }

        private void OnFileDragEnter(object sender, DragEventArgs e)
        {
            // Enlarges the status text while a drag is over the window; ShrinkStatusFont sets it
            // back to Medium.
            statusLabel.FontSize = MetroLabelSize.Tall;

            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            Boolean accepted = false;

            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = new FileInfo(files[i]);
                // A folder accepts the whole drop at once without looking inside it, so a folder
                // dropped together with an unlisted file is still accepted.
                if ((file.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    e.Effect = DragDropEffects.All;
                    return;
                }

                // One file with a listed extension is enough, and the remaining paths are not
                // checked.
                if (IsListedExtension(DirectoryFilter, file.Extension.ToLower()))
                {
                    accepted = true;
                    break;
                }
            }

            if (accepted)
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        private void ShrinkStatusFont(object sender, EventArgs e)
        {
            statusLabel.FontSize = MetroLabelSize.Medium;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // On the second pass, after the cleanup below has set CancelRequested, the close goes
            // through.
            if (CancelRequested)
                return;

            // The first close request is cancelled and the window is hidden, so the encoders can
            // be shut down before the form goes away.
            e.Cancel = true;
            Visible = false;

            foreach (FFMpeg instance in encoders)
            {
                instance.Stop();
                instance.Kill();
            }

            // Removal happens in HandleEncoderEvents through Invoke onto this thread, so without
            // DoEvents pumping messages the count would never fall and this loop would not end.
            while (encoders.Count > 0)
                Application.DoEvents();

            CancelRequested = true;
            // Close raises this handler again, and this time it returns at once.
            Close();
        }

        private void OnFormShown(object sender, EventArgs e)
        {
            // The first command-line argument is the program path, and ImportFiles receives it
            // along with any files.
            ImportFiles(Environment.GetCommandLineArgs());

            // The version request runs on its own lowest-priority thread, so network delays do not
            // hold up the window.
            Thread updateThread = new Thread(new ThreadStart(CheckForUpdates));
            updateThread.Priority = ThreadPriority.Lowest;
            updateThread.Start();
        }

        private void OnItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Start is usable only while at least one item is checked.
            StartButton.Enabled = FileListView.CheckedItems.Count > 0;
        }

        private void OnFormatMenuClick(object sender, EventArgs e)
        {
            ListViewItem[] items = new ListViewItem[FileListView.SelectedItems.Count];
            FileListView.SelectedItems.CopyTo(items, 0);

            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            // The clicked item's lowercased text names the target format; an item reading "MP4",
            // for example, queues "mp4".
            QueueConversions(items, menuItem.Text.ToLower());
        }

        /// <summary>
        /// Runs when an encoder ends, with success false on failure. A Tag holding a
        /// List&lt;VideoInfo&gt; means one encoder served several inputs, each matched to its bar
        /// by full path. Any other Tag is matched to a bar by reference.
        /// </summary>
        private void HandleEncoderEvents(object sender, bool success)
        {
            ConversionState2 state = new ConversionState2();
            state.Form = this;
            state.success = success;
            state.encoder = (FFMpeg)sender;

            if (state.encoder.Tag.GetType() == typeof(List<VideoInfo>))
            {
                foreach (VideoInfo video in (List<VideoInfo>)state.encoder.Tag)
                {
                    JoinedFile entry = new JoinedFile();
                    entry.State = state;
                    entry.video = video;

                    foreach (MetroProgressBar progressBar in FileListView.Controls)
                    {
                        ItemProgress item = new ItemProgress();
                        item.Context = entry;
                        item.progress = progressBar;

                        if (item.progress.GetType() != typeof(MetroProgressBar))
                            continue;
                        if (item.progress.Tag == null)
                            continue;
                        if (item.progress.Tag.ToString() != item.Context.video.FullName)
                            continue;

                        // Invoke blocks this thread until the window thread has updated the item.
                        Invoke(new MethodInvoker(item.UpdateMatchingItemStatus));
                    }
                }
            }
            else
            {
                foreach (MetroProgressBar progressBar in FileListView.Controls)
                {
                    EncoderContext context = new EncoderContext();
                    context.State = state;
                    context.progress = progressBar;

                    if (context.progress.GetType() != typeof(MetroProgressBar))
                        continue;
                    if (context.progress.Tag == null)
                        continue;
                    // Compared by reference, not by text: the bar's Tag must be the very object
                    // stored in the encoder's Tag.
                    if (context.progress.Tag != context.State.encoder.Tag)
                        continue;

                    Invoke(new MethodInvoker(context.UpdateStatusItems));
                }
            }

            // A failed job's output file is deleted, and any delete error is ignored so the
            // remaining cleanup still runs.
            if (!state.success)
            {
                FileInfo output = state.encoder.Output;
                // Refresh is needed because FileInfo caches Exists from its first read and would
                // otherwise report stale state.
                output.Refresh();
                if (output.Exists)
                {
                    try
                    {
                        output.Delete();
                    }
                    catch
                    {
                    }
                }
            }

            Invoke(new MethodInvoker(delegate
            {
                // On the window's thread, as every other use of the list: two jobs that end
                // together would otherwise change it at once and lose a removal.
                if (encoders.Contains(state.encoder))
                    encoders.Remove(state.encoder);
            }));

            // The encoder is disposed last, after the request to remove its list entry has run.
            state.encoder.Dispose();
        }

        /// <summary>
        /// Receives an encoder's percentage. When the encoder has several inputs, every input's bar
        /// gets the same value.
        /// </summary>
        private void ReportProgress(object sender, double percentage)
        {
            ProgressInfo info = new ProgressInfo();
            info.percentage = percentage;

            FFMpeg encoder = (FFMpeg)sender;
            if (encoder.Tag == null)
                return;

            if (encoder.Tag.GetType() == typeof(List<VideoInfo>))
            {
                foreach (VideoInfo video in (List<VideoInfo>)encoder.Tag)
                {
                    foreach (MetroProgressBar progressBar in FileListView.Controls)
                    {
                        ProgressSetter setter = new ProgressSetter();
                        setter.Metrics = info;
                        setter.progress = progressBar;

                        if (setter.progress.GetType() != typeof(MetroProgressBar))
                            continue;
                        if (setter.progress.Tag == null)
                            continue;
                        if (setter.progress.Tag.ToString() != video.FullName)
                            continue;

                        // The value is truncated before the test, so 99.9 becomes 99 and stays in
                        // progress; only 100 or more marks the bar complete.
                        if ((int)setter.Metrics.percentage < 100)
                            Invoke(new MethodInvoker(setter.SyncProgress));
                        else
                            Invoke(new MethodInvoker(setter.SetProgressComplete));
                        // Only the first bar for each path is updated.
                        break;
                    }
                }
            }
            else
            {
                foreach (MetroProgressBar progressBar in FileListView.Controls)
                {
                    EncodeSession session = new EncodeSession();
                    session.Metrics = info;
                    session.progress = progressBar;

                    if (session.progress.GetType() != typeof(MetroProgressBar))
                        continue;
                    if (session.progress.Tag == null)
                        continue;
                    if (session.progress.Tag != encoder.Tag)
                        continue;

                    Invoke(new MethodInvoker(session.UpdateProgress));
                    // A single-input encoder matches one bar, so the search stops at the first
                    // match.
                    return;
                }
            }
        }

        private bool IsUpdateCheckEnabled()
        {
            // Only checks whether some network interface is up; it does not show that the update
            // server can be reached.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        private void CheckForUpdates()
        {
            if (!IsUpdateCheckEnabled())
                return;

            try
            {
                HttpWebRequest request = WebRequest.Create("https://updates.example/version.txt") as HttpWebRequest;
                using HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                using StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);

                // The response body must parse as a version such as 1.2.3. A malformed body
                // throws, and the empty catch below absorbs it just like a network error.
                Version latest = new Version(reader.ReadToEnd());
                Version current = new Version(Application.ProductVersion);

                if (latest > current)
                {
                    // msg starts as Cancel, so anything but an explicit OK leaves the download
                    // unopened. ShowConfirm runs on the window thread through Invoke, which
                    // returns only after the dialog has set msg.
                    ConfirmDialog dialog = new ConfirmDialog();
                    dialog.Owner = this;
                    dialog.msg = DialogResult.Cancel;
                    Invoke(new Action(dialog.ShowConfirm));

                    // Opens the download address only after the user has confirmed.
                    if (dialog.msg == DialogResult.OK)
                        Process.Start("https://updates.example/download");
                }
            }
            catch
            {
            }
        }
    }
}
