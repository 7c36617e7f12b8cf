/*
 * Runs each kind of job from the main window's handlers on generated clips and tones and checks
 * what the probe reports about the results. Most tests add rows, select or check them, press a
 * handler and look at the status or the progress bars while the run is going. They then wait
 * through Ui.WaitUntilDone and probe the files in the output folder, which Outputs and Duration
 * read back for the assertions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FFMpegSharp.FFMPEG;
using Xunit;

namespace VideoConverter.Tests
{
    /// <summary>
    /// Each job run through the main window's own handlers on media made with ffmpeg.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Searches subfolders as well, since a split writes its parts into a folder of their own.
        /// </summary>
        private static string[] Outputs(ConverterForm form)
        {
            return Directory.GetFiles(Ui.OutputFolder(form), "*", SearchOption.AllDirectories);
        }

        private static double Duration(string probe)
        {
            // Takes the probe text's only duration= field and drops its nine-character key, so
            // duration=2.000000 gives 2.0; Single throws if the field is missing or repeated.
            string value = probe.Split('|').Single(p => p.StartsWith("duration=")).Substring(9).Trim();
            // Invariant culture, so the decimal point is read the same under any system locale.
            return double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ConvertToMenuWritesEachFormat()
        {
            ConverterForm form = Ui.Start();
            ListViewItem row = Ui.AddRow(form, Ui.Clip());
            row.Selected = true;
            // Each pair is a menu text id and the container name the probe must report for it.
            var formats = new[] { Tuple.Create(1052, "mov,mp4"), Tuple.Create(1062, "mp3"), Tuple.Create(1072, "ogg"), Tuple.Create(1082, "mpegts"), Tuple.Create(1090, "matroska,webm"), Tuple.Create(1102, "gif") };

            foreach (var format in formats)
            {
                Ui.Call(form, "OnFormatMenuClick", new ToolStripMenuItem((string)ConverterForm.LookupResource(format.Item1)), EventArgs.Empty);
                Assert.Equal("1028", row.SubItems[1].Text);
                Ui.WaitUntilDone(form);
                Assert.Equal("Completed", row.SubItems[1].Text);
                // The output name is clip1002 followed by the id, so 1052 gives clip10021052; the
                // same row is converted again for every format.
                Assert.Contains("format_name=" + format.Item2, Ui.Probe(Path.Combine(Ui.OutputFolder(form), "clip1002" + format.Item1)));
            }
            form.Close();
        }

        [Fact]
        public void StartButtonConvertsEveryRowToTheFormatInItsBox()
        {
            ConverterForm form = Ui.Start();
            ListViewItem row = Ui.AddRow(form, Ui.Clip());
            row.Checked = true;
            Assert.True(Ui.Get<Button>(form, "StartButton").Enabled);

            // The spaces around the format name pass only if the handler trims the box's text
            // before matching it.
            Ui.Get<ComboBox>(form, "formatBox").Text = " " + ConverterForm.LookupResource(1052) + " ";
            Ui.Click(form, "OnConvertAllClick");
            // One progress bar appears over the list for the one checked row while it runs, and
            // all of them are gone after the wait.
            Assert.Single(Ui.List(form).Controls.OfType<MetroFramework.Controls.MetroProgressBar>());
            Ui.WaitUntilDone(form);

            Assert.Empty(Ui.List(form).Controls);
            string probe = Ui.Probe(Outputs(form).Single());
            Assert.Contains("format_name=mov,mp4", probe);
            Assert.Contains("codec_type=video", probe);
            Assert.Contains("codec_type=audio", probe);
            form.Close();
        }

        [Fact]
        public void JoinAllWritesTheInputsOneAfterAnother()
        {
            ConverterForm form = Ui.Start();
            ListViewItem first = Ui.AddRow(form, Ui.Clip());
            // The second clip differs in both length and picture size, so the join has to take
            // inputs that do not match.
            ListViewItem second = Ui.AddRow(form, Ui.Clip(seconds: 3, size: "320x240"));

            Ui.Click(form, "OnJoinAllClick");
            // One progress bar for each of the two joined rows.
            Assert.Equal(2, Ui.List(form).Controls.Count);
            Ui.WaitUntilDone(form);

            Assert.Empty(Ui.List(form).Controls);
            Assert.Equal(ConverterForm.LookupResource(5858), first.SubItems[1].Text);
            Assert.Equal(ConverterForm.LookupResource(5858), second.SubItems[1].Text);

            string joined = Outputs(form).Single();
            Assert.Equal("clip.mp4", Path.GetFileName(joined));
            // About five seconds: the three-second second clip plus the roughly two seconds of the
            // default clip.
            Assert.InRange(Duration(Ui.Probe(joined)), 4.8, 5.3);

            // A second join of the same rows is written beside the first, numbered.
            Ui.Click(form, "OnJoinAllClick");
            Ui.WaitUntilDone(form);
            Assert.Equal(new[] { "clip (1).mp4", "clip.mp4" }, Outputs(form).Select(Path.GetFileName).OrderBy(n => n));
            form.Close();
        }

        [Fact]
        public void MuteSelectedWritesTheVideoWithoutAudio()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip());
            ListViewItem row = Ui.AddRow(form, Ui.Clip());
            row.Selected = true;

            Ui.Click(form, "OnMuteSelectedClick");
            // The status of a running mute is a single space, not an empty text.
            Assert.Equal(" ", row.SubItems[1].Text);
            Ui.WaitUntilDone(form);

            Assert.Equal("Completed", row.SubItems[1].Text);
            // Single also shows that the unselected first row was not converted.
            string probe = Ui.Probe(Outputs(form).Single());
            Assert.Contains("codec_type=video", probe);
            Assert.DoesNotContain("codec_type=audio", probe);
            form.Close();
        }

        [Fact]
        public void ReplaceAudioPutsTheChosenAudioUnderTheVideo()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip());
            string tone = Ui.Tone(seconds: 4);

            var dialogs = Ui.ChooseFile(tone);
            // This is the all-rows handler, so the row is used although it is not selected.
            Ui.Click(form, "OnReplaceAudioClick");
            Assert.Single(dialogs);
            Ui.WaitUntilDone(form);

            string probe = Ui.Probe(Outputs(form).Single());
            Assert.Contains("codec_type=video", probe);
            Assert.Contains("codec_type=audio", probe);
            // The output lasts as long as the four-second tone, not as long as the shorter clip.
            Assert.InRange(Duration(probe), 3.9, 4.2);
            form.Close();
        }

        [Fact]
        public void CutWritesThePartBetweenStartAndEnd()
        {
            ConverterForm form = Ui.Start();
            ListViewItem row = Ui.AddRow(form, Ui.Clip(seconds: 4));
            row.Selected = true;

            var dialogs = Ui.EnterTimes("00:00:01", "00:00:03");
            Ui.Click(form, "OnCutSelectedClick");
            // The times dialog has been disposed by the time the handler returns.
            Assert.True(dialogs.Single().IsDisposed);
            Ui.WaitUntilDone(form);

            string cut = Outputs(form).Single();
            // The cut keeps the input's file name and appends 1134 to it, with no new extension.
            Assert.Equal("clip.mp41134", Path.GetFileName(cut));
            // From 1 s to 3 s gives about two seconds.
            Assert.InRange(Duration(Ui.Probe(cut)), 1.9, 2.2);
            form.Close();
        }

        [Fact]
        public void SplitWritesAFolderOfParts()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip(seconds: 4));

            var dialogs = Ui.EnterTimes("00:00:02", "00:00:04");
            Ui.Click(form, "OnSplitClick");
            Assert.True(dialogs.Single().IsDisposed);
            Ui.WaitUntilDone(form);

            string[] parts = Outputs(form).OrderBy(p => p).ToArray();
            // Times of 2 s and 4 s on a four-second clip give two parts of about two seconds each,
            // numbered from (1), in a folder named after the input without its extension.
            Assert.Equal(new[] { "clip (1).mp4", "clip (2).mp4" }, parts.Select(Path.GetFileName));
            Assert.Equal("clip", Path.GetFileName(Path.GetDirectoryName(parts[0])));
            foreach (string part in parts)
                Assert.InRange(Duration(Ui.Probe(part)), 1.9, 2.2);
            form.Close();
        }

        [Fact]
        public void CancelAllStopsTheRunAndDeletesItsOutput()
        {
            ConverterForm form = Ui.Start();
            ListViewItem row = Ui.AddRow(form, Ui.Clip());
            FFMpeg encoder = null;

            Ui.Click(form, "OnMuteAllClick");
            encoder = (FFMpeg)Ui.Encoders(form).Single();
            Ui.Click(form, "OnCancelAllClick");
            // The progress bars go at once, before the stopped run has ended.
            Assert.Empty(Ui.List(form).Controls);
            Ui.WaitUntilDone(form);

            Assert.Equal("", row.SubItems[1].Text);
            // FileInfo caches whether the file exists, so Refresh is needed before Exists shows
            // the deletion.
            encoder.Output.Refresh();
            Assert.False(encoder.Output.Exists);
            Assert.Empty(Outputs(form));
            form.Close();
        }

        [Fact]
        public void RemoveAskedForARunningRowCancelsItFirst()
        {
            ConverterForm form = Ui.Start();
            ListViewItem running = Ui.AddRow(form, Ui.Clip());
            ListViewItem idle = Ui.AddRow(form, Ui.Clip());
            running.Selected = true;
            // Giving the clip two minutes of audio keeps the run going while the question is
            // open, so the answer always finds it running.
            Ui.ChooseFile(Ui.Tone(seconds: 120));
            Ui.Click(form, "OnReplaceAudioSelectedClick");

            var questions = Ui.Answer(Ui.IsMessageBox, f => f.DialogResult = DialogResult.Yes);
            Ui.Click(form, "OnRemoveAllClick");
            Ui.WaitUntilDone(form);

            // One question covers the whole removal, and Yes stops the running row and deletes its
            // partial output.
            Assert.Single(questions);
            Assert.Empty(Ui.List(form).Items);
            Assert.Empty(Ui.List(form).Controls);
            Assert.Empty(Outputs(form));
            form.Close();
        }

        [Fact]
        public void ClosingWhileConvertingStopsEveryEncoderFirst()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip());
            Ui.AddRow(form, Ui.Clip());
            Ui.Click(form, "OnMuteAllClick");
            Assert.Equal(2, Ui.Encoders(form).Count);

            // Closed with no wait: both encoders have to be stopped and their outputs deleted
            // during the close itself.
            form.Close();

            Assert.Empty(Ui.Encoders(form));
            Assert.True(form.IsDisposed);
            Assert.Empty(Outputs(form));
        }
    }
}
