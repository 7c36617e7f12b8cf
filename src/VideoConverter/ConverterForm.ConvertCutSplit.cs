/*
 * Starts background FFmpeg jobs for list items: batch conversion to a target extension, cutting
 * out a time range, and splitting into a folder. Each path checks that the source file exists and
 * that no encoder in encoders carries the item's Tag. It then adds a progress bar, hooks the
 * encoder's progress and finished events to ReportProgress and HandleEncoderEvents, and reserves
 * an output path that does not clash. Finally it marks the item's status subitem, adds the encoder
 * to encoders and runs the job on a new thread. Cut and split first ask for times in a modal
 * TimeEntryForm.
 */
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using MetroFramework.Forms;
using Microsoft.VisualBasic;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace VideoConverter {
    internal partial class ConverterForm : MetroForm {

        /// <summary>
        /// Starts one thread per usable item in e, all converting to the target o. A null or empty
        /// o returns before any work. o is compared directly with resource strings, and, with a
        /// resource suffix added, looked up in ExtensionsPrimary and AudioFilter. A skipped item
        /// moves on to the next one without stopping the batch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueueConversions(ListViewItem[] e, string o) {
            if (string.IsNullOrEmpty(o))
            {
                return;
            }

            ListViewItem[] listView = e;
            for (int i = 0; i < listView.Length; i++)
            {
                ListViewItem listViewItem = listView[i];
                ConversionJob job = new ConversionJob();
                job.Form = this;
                // Tag holds the path of the source file; the same Tag object later marks the
                // encoder that owns this item.
                FileInfo fileInfo = new FileInfo(listViewItem.Tag.ToString());

                if (!fileInfo.Exists)
                {
                    continue;
                }

                // Audio sources cannot be converted into a video format.
                if (AudioFilter.Contains(fileInfo.Extension.ToUpper() + LookupResource(996)) && ExtensionsPrimary.Contains(o + LookupResource(996)))
                {
                    continue;
                }

                // A match means this item already has a running job, so a second job is not
                // started on it.
                bool flag = false;
                foreach (FFMpegSharp.FFMPEG.FFMpeg fFMpeg in encoders)
                {
                    if (fFMpeg.Tag == listViewItem.Tag)
                    {
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    continue;
                }

                // The progress bar is placed over the status subitem so it covers that column for
                // this row.
                CreateProgressBar(listViewItem.SubItems[1].Bounds, listViewItem.Text, listViewItem.Tag);

                job.encoder = new FFMpegSharp.FFMPEG.FFMpeg();
                // Both handlers are attached before the thread starts, so no progress or finish
                // event from the job is missed.
                job.encoder.OnProgress += new FFMpegSharp.FFMPEG.ConversionHandler(ReportProgress);
                job.encoder.OnFinished += new FFMpegSharp.FFMPEG.FinishedHandler(HandleEncoderEvents);

                job.input = new FFMpegSharp.VideoInfo(fileInfo);
                // Only the trailing extension is swapped, so a name that contains its extension
                // text earlier keeps it there.
                job.output = new FileInfo(outputDirectory + Path.GetFileNameWithoutExtension(job.input.Name) + LookupResource(1002) + o);

                // The output folder is created on demand before the existence probe below runs
                // against it.
                if (!Directory.Exists(outputDirectory.ToString()))
                {
                    Directory.CreateDirectory(outputDirectory.ToString());
                }

                // The counter probes name + separator + 1, then 2, and so on, until a free path is
                // found. The probe keeps the extension of the first candidate. The free path is
                // taken at once, so a later item of the same name probes past it.
                if (job.output.Exists)
                {
                    int index = 0;
                    string basePath = job.output.Directory.ToString() + LookupResource(528) + Path.GetFileNameWithoutExtension(job.output.Name);
                    while (job.output.Exists)
                    {
                        index++;
                        job.output = new FileInfo(basePath + LookupResource(1008) + index.ToString() + job.output.Extension);
                    }
                }
                // Creating an empty file reserves the chosen name, and disposing the stream
                // releases the handle so the encoder thread can write to the file.
                job.output.Create().Dispose();

                job.encoder.Tag = listViewItem.Tag;
                listViewItem.SubItems[1].Text = (string)LookupResource(1028);
                // The encoder joins encoders before its thread starts, so a repeated request for
                // this item is caught by the check above.
                encoders.Add(job.encoder);

                Thread thread = null;

                // Named targets are checked first with exact, case-sensitive string comparison.
                // Then any primary video extension goes through FormatJob and any audio extension
                // through AudioConverter.
                if (o == (string)LookupResource(1052))
                {
                    thread = new Thread(new ThreadStart(job.ConvertToMp4));
                }
                else if (o == (string)LookupResource(1062))
                {
                    thread = new Thread(new ThreadStart(job.ExtractAudio));
                }
                else if (o == (string)LookupResource(1072))
                {
                    thread = new Thread(new ThreadStart(job.ConvertToOgv));
                }
                else if (o == (string)LookupResource(1082))
                {
                    thread = new Thread(new ThreadStart(job.ConvertToTs));
                }
                else if (o == (string)LookupResource(1090))
                {
                    thread = new Thread(new ThreadStart(job.ConvertToWebM));
                }
                else if (o == (string)LookupResource(1102))
                {
                    thread = new Thread(new ThreadStart(job.ConvertToGif));
                }
                else if (ExtensionsPrimary.Contains(o + LookupResource(996)))
                {
                    FormatJob formatJob = new FormatJob();
                    formatJob.Context = job;
                    // Two extensions map to fixed VideoType values; any other o is parsed by name
                    // ignoring case. Enum.Parse throws ArgumentException when o names no VideoType
                    // member.
                    if (o == (string)LookupResource(1112))
                    {
                        formatJob._format = (FFMpegSharp.Enums.VideoType)18;
                    }
                    else if (o == (string)LookupResource(1122))
                    {
                        formatJob._format = (FFMpegSharp.Enums.VideoType)17;
                    }
                    else
                    {
                        formatJob._format = (FFMpegSharp.Enums.VideoType)Enum.Parse(typeof(FFMpegSharp.Enums.VideoType), o, true);
                    }
                    thread = new Thread(new ThreadStart(formatJob.ConvertVideo));
                }
                else if (AudioFilter.Contains(o + LookupResource(996)))
                {
                    AudioConverter audioConverter = new AudioConverter();
                    audioConverter.Context = job;
                    audioConverter._format = (FFMpegSharp.Enums.VideoType)Enum.Parse(typeof(FFMpegSharp.Enums.VideoType), o, true);
                    thread = new Thread(new ThreadStart(audioConverter.ConvertAudio));
                }

                // The method does not wait for the thread; completion is reported only through the
                // encoder events.
                thread.Start();
            }
        }

        /// <summary>
        /// Cuts one item between a start and an end time taken from TimeEntryForm. The form gets
        /// the source duration and false as its last argument. If the dialog returns anything but
        /// OK, the method returns before a progress bar or encoder exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CutItem(ListViewItem e) {
            ConversionState state = new ConversionState();
            state.Form = this;
            FileInfo fileInfo = new FileInfo(e.Tag.ToString());

            if (!fileInfo.Exists)
            {
                return;
            }

            state.input = new FFMpegSharp.VideoInfo(fileInfo);

            using TimeEntryForm timeEntry = new TimeEntryForm(state.input.Duration, GetThemeColor(colorStyle), false);
            timeEntry.StyleManager = base.StyleManager;
            if (timeEntry.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            bool flag = false;
            foreach (FFMpegSharp.FFMPEG.FFMpeg fFMpeg in encoders)
            {
                if (fFMpeg.Tag == e.Tag)
                {
                    flag = true;
                    break;
                }
            }

            if (flag)
            {
                return;
            }

            CreateProgressBar(e.SubItems[1].Bounds, e.Text, e.Tag);

            state.encoder = new FFMpegSharp.FFMPEG.FFMpeg();
            state.encoder.OnProgress += new FFMpegSharp.FFMPEG.ConversionHandler(ReportProgress);
            state.encoder.OnFinished += new FFMpegSharp.FFMPEG.FinishedHandler(HandleEncoderEvents);

            // TimeSpan.Parse throws FormatException on text it cannot read, and nothing here
            // catches it. The exception reaches the caller after the progress bar is created but
            // before the encoder is added to encoders.
            state.start = TimeSpan.Parse(timeEntry.startTimeBox.Text);
            state.end = TimeSpan.Parse(timeEntry.endTimeBox.Text);

            // Unlike QueueConversions, the full input name is kept, extension included, and a
            // resource suffix is appended to it.
            state.output = new FileInfo(outputDirectory + state.input.Name + LookupResource(1134));

            if (!Directory.Exists(outputDirectory.ToString()))
            {
                Directory.CreateDirectory(outputDirectory.ToString());
            }

            // Clashing names are probed with the same counter scheme as in QueueConversions, and
            // the free name is reserved at once with an empty file.
            if (state.output.Exists)
            {
                int index = 0;
                string basePath = state.output.Directory.ToString() + LookupResource(528) + Path.GetFileNameWithoutExtension(state.output.Name);
                while (state.output.Exists)
                {
                    index++;
                    state.output = new FileInfo(basePath + LookupResource(1008) + index.ToString() + state.output.Extension);
                }
            }
            state.output.Create().Dispose();

            state.encoder.Tag = e.Tag;
            e.SubItems[1].Text = (string)LookupResource(1028);
            encoders.Add(state.encoder);

            // CutVideo runs on its own thread and reads input, output, start and end from state.
            new Thread(new ThreadStart(state.CutVideo)).Start();
        }

        /// <summary>
        /// Splits one item into files inside a new folder named after the source without its
        /// extension. TimeEntryForm is opened with true as its last argument, and the dialog and
        /// duplicate checks work as in CutItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitItem(ListViewItem e) {
            DirectoryConversionState state = new DirectoryConversionState();
            state.Form = this;
            FileInfo fileInfo = new FileInfo(e.Tag.ToString());

            if (!fileInfo.Exists)
            {
                return;
            }

            state.input = new FFMpegSharp.VideoInfo(fileInfo);

            using TimeEntryForm timeEntry = new TimeEntryForm(state.input.Duration, GetThemeColor(colorStyle), true);
            timeEntry.StyleManager = base.StyleManager;
            if (timeEntry.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            bool flag = false;
            foreach (FFMpegSharp.FFMPEG.FFMpeg fFMpeg in encoders)
            {
                if (fFMpeg.Tag == e.Tag)
                {
                    flag = true;
                    break;
                }
            }

            if (flag)
            {
                return;
            }

            CreateProgressBar(e.SubItems[1].Bounds, e.Text, e.Tag);

            state.encoder = new FFMpegSharp.FFMPEG.FFMpeg();
            state.encoder.OnProgress += new FFMpegSharp.FFMPEG.ConversionHandler(ReportProgress);
            state.encoder.OnFinished += new FFMpegSharp.FFMPEG.FinishedHandler(HandleEncoderEvents);

            // Only the start time is stored on state. The end box is still parsed, so unreadable
            // end text throws FormatException here too.
            state.start = TimeSpan.Parse(timeEntry.startTimeBox.Text);
            TimeSpan.Parse(timeEntry.endTimeBox.Text);

            // For example, input "talk.mkv" gives the folder outputDirectory + "talk", and the
            // counter below may extend that name.
            state.output = new DirectoryInfo(outputDirectory + Path.GetFileNameWithoutExtension(state.input.Name));

            if (!Directory.Exists(outputDirectory.ToString()))
            {
                Directory.CreateDirectory(outputDirectory.ToString());
            }

            // When the folder already exists, the counter appends the separator and 1, 2 and so on
            // to the base name until an unused folder name is found. The folder is created here,
            // so a later split of a file of the same name does not pick it too.
            if (state.output.Exists)
            {
                int index = 0;
                while (state.output.Exists)
                {
                    index++;
                    state.output = new DirectoryInfo(outputDirectory + Path.GetFileNameWithoutExtension(state.input.Name) + LookupResource(1008) + index.ToString());
                }
            }
            // Creating the folder before the thread starts lets the split write into it at once.
            state.output.Create();

            state.encoder.Tag = e.Tag;
            e.SubItems[1].Text = (string)LookupResource(1028);
            encoders.Add(state.encoder);

            // SplitVideo runs on its own thread and reports back only through the encoder events
            // hooked above.
            new Thread(new ThreadStart(state.SplitVideo)).Start();
        }
    }
}
