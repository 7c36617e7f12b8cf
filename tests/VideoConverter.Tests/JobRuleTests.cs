/*
 * Checks the rules that decide whether jobs start and how failures show. Tests fill the list with
 * rows of generated media, answer the dialogs the handlers open, press private handlers through
 * Ui, then look at the status column, the running encoders, the progress bars and the output
 * folder. The last test builds the nested job classes by reflection and calls their conversion
 * methods directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FFMpegSharp;
using FFMpegSharp.Enums;
using FFMpegSharp.FFMPEG;
using MetroFramework.Controls;
using Xunit;

namespace VideoConverter.Tests
{
    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class JobRuleTests
    {
        [Fact]
        public void TimesThatCannotBeReadOrEndNotAfterTheStartAreRefused()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip());
            var warnings = new List<List<Form>>();
            var errors = new List<Exception>();
            var stayedOpen = new List<bool>();
            Ui.Answer(f => f is TimeEntryForm, f =>
            {
                TimeEntryForm times = (TimeEntryForm)f;
                // Without masks the boxes keep the texts exactly as set, the empty start included.
                times.startTimeBox.Mask = "";
                times.endTimeBox.Mask = "";
                // An empty start box, then a start after the end.
                foreach (string start in new[] { "", "00:00:02" })
                {
                    times.startTimeBox.Text = start;
                    times.endTimeBox.Text = "00:00:01";
                    // A new answer list for each attempt, so each press of OK is checked for
                    // exactly one warning of its own.
                    warnings.Add(Ui.Answer(Ui.IsMessageBox, w => w.DialogResult = DialogResult.OK));
                    // Record.Exception gives null when the handler returns normally, so the
                    // expected pair of nulls means neither bad entry throws.
                    errors.Add(Record.Exception(() => Ui.Call(times, "OkButtonClick", times, EventArgs.Empty)));
                    stayedOpen.Add(times.Visible);
                }
                Ui.Call(times, "CancelButtonClick", times, EventArgs.Empty);
            });

            Ui.Click(form, "OnCutClick");

            Assert.Equal(new Exception[] { null, null }, errors);
            Assert.All(warnings, w => Assert.Single(w));
            Assert.Equal(new[] { true, true }, stayedOpen);
            Assert.Empty(Ui.Encoders(form));
            form.Close();
        }

        [Fact]
        public void JoinNeedsTwoInputsAndTakesAFileWithoutExtension()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip());
            var warnings = Ui.Answer(Ui.IsMessageBox, f => f.DialogResult = DialogResult.OK);

            // One input is no join.
            Ui.Click(form, "OnJoinAllClick");
            // A single row starts no join, and the warnings list found empty later shows that it
            // asks nothing either.
            Assert.Empty(Ui.Encoders(form));

            // A file without an extension is neither video nor audio, so it is no mix.
            ListViewItem plain = new ListViewItem("clip") { Tag = Ui.Media("clip", "-f lavfi -i testsrc=duration=1 -f mp4") };
            plain.SubItems.Add("");
            Ui.List(form).Items.Add(plain);
            Ui.Click(form, "OnJoinAllClick");
            Ui.WaitUntilDone(form);

            Assert.Empty(warnings);
            // The extensionless row gets the same status as the rows of a finished join.
            Assert.Equal(ConverterForm.LookupResource(5858), plain.SubItems[1].Text);
            form.Close();
        }

        [Fact]
        public void FilesOfOneNameFromTwoFoldersAreConvertedToTwoOutputs()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip()).Selected = true;
            Ui.AddRow(form, Ui.Clip()).Selected = true;

            // The menu item's text is the one the handler matches to a format; 1052 is the id
            // JobTests probes as mov,mp4.
            Ui.Call(form, "OnFormatMenuClick", new ToolStripMenuItem((string)ConverterForm.LookupResource(1052)), EventArgs.Empty);
            List<FFMpeg> encoders = Ui.Encoders(form).Cast<FFMpeg>().ToList();
            Ui.WaitUntilDone(form);

            // Both inputs would get the same output name, so two distinct paths show that the
            // second run did not write over the first.
            Assert.Equal(2, encoders.Select(e => e.Output.FullName).Distinct().Count());
            foreach (FFMpeg encoder in encoders)
                Assert.Contains("format_name=mov,mp4", Ui.Probe(encoder.Output.FullName));
            form.Close();
        }

        [Fact]
        public void ARunningRowIsNotQueuedTwiceAndAMissingFileNotAtAll()
        {
            ConverterForm form = Ui.Start();
            Ui.AddRow(form, Ui.Clip());
            string gone = Ui.Clip();
            ListViewItem missing = Ui.AddRow(form, gone);
            File.Delete(gone);

            // The second press comes while the first clip still runs and after the missing file is
            // gone.
            Ui.Click(form, "OnMuteAllClick");
            Ui.Click(form, "OnMuteAllClick");

            // One encoder: the running row is not queued again, and the deleted file's row is
            // passed over with its status left empty.
            Assert.Single(Ui.Encoders(form));
            Assert.Equal("", missing.SubItems[1].Text);
            Ui.WaitUntilDone(form);
            Assert.Single(Directory.GetFiles(Ui.OutputFolder(form)));
            form.Close();
        }

        [Fact]
        public void RemoveAnsweredNoKeepsTheRunningRow()
        {
            ConverterForm form = Ui.Start();
            ListViewItem running = Ui.AddRow(form, Ui.Clip());
            running.Checked = true;
            Ui.Click(form, "OnMuteAllClick");
            // Registered after the run has started, so the one message box it answers is the
            // remove question.
            var questions = Ui.Answer(Ui.IsMessageBox, f => f.DialogResult = DialogResult.No);

            Ui.Click(form, "OnRemoveCheckedClick");
            Ui.WaitUntilDone(form);

            Assert.Single(questions);
            // Answering No keeps the row, and its run goes on to completion and writes its one
            // output.
            Assert.Equal("Completed", running.SubItems[1].Text);
            Assert.Single(Directory.GetFiles(Ui.OutputFolder(form)));
            form.Close();
        }

        [Fact]
        public void AFailedRunShowsTheFailedTextAndLeavesNoOutput()
        {
            ConverterForm form = Ui.Start();
            ListViewItem row = Ui.AddRow(form, Ui.Clip());
            row.Selected = true;
            // A file without an audio stream cannot give the video its audio.
            var dialogs = Ui.ChooseFile(Ui.Media("silent.mp4", "-f lavfi -i testsrc=duration=1"));

            // The handler opens the file dialog once and takes the chosen silent file as the audio
            // source.
            Ui.Click(form, "OnReplaceAudioSelectedClick");
            Assert.Single(dialogs);
            Ui.WaitUntilDone(form);

            Assert.Equal("Failed", row.SubItems[1].Text);
            Assert.Empty(Ui.List(form).Controls.OfType<MetroProgressBar>());
            Assert.Empty(Directory.GetFiles(Ui.OutputFolder(form)));
            form.Close();
        }

        /// <summary>
        /// The general video and audio branches of QueueConversions take format names from the
        /// hidden extension lists, so their job classes are started here as it starts them.
        /// </summary>
        [Fact]
        public void GeneralVideoAndAudioJobsWriteTheParsedContainer()
        {
            ConverterForm form = Ui.Start();
            string clip = Ui.Clip();
            var branches = new[]
            {
                Tuple.Create("FormatJob", "ConvertVideo", VideoType.Mkv, "matroska,webm"),
                Tuple.Create("FormatJob", "ConvertVideo", (VideoType)18, "mov,mp4,m4a,3gp,3g2,mj2"),
                Tuple.Create("AudioConverter", "ConvertAudio", VideoType.Wav, "wav")
            };

            foreach (var branch in branches)
            {
                // Each branch gets a fresh nested ConversionJob, encoder and output, set through
                // their non-public fields.
                object job = Activator.CreateInstance(typeof(ConverterForm).GetNestedType("ConversionJob", System.Reflection.BindingFlags.NonPublic));
                FFMpeg encoder = new FFMpeg();
                bool finished = false;
                // OnFinished reports the run's success flag; finished stays false if it never
                // fires or reports failure.
                encoder.OnFinished += (sender, success) => finished = success;
                // The output is named after the format value alone, with no extension, so the
                // probed container can only come from _format.
                string output = Path.Combine(Ui.OutputFolder(form), branch.Item3.ToString());
                Ui.Set(job, "Form", form);
                Ui.Set(job, "encoder", encoder);
                Ui.Set(job, "input", new VideoInfo(new FileInfo(clip)));
                Ui.Set(job, "output", new FileInfo(output));
                object format = Activator.CreateInstance(typeof(ConverterForm).GetNestedType(branch.Item1, System.Reflection.BindingFlags.NonPublic));
                Ui.Set(format, "Context", job);
                Ui.Set(format, "_format", branch.Item3);

                Ui.Call(format, branch.Item2);

                // Checked with no wait, so the conversion has ended by the time the method
                // returns.
                Assert.True(finished);
                Assert.Contains("format_name=" + branch.Item4, Ui.Probe(output));
            }
            form.Close();
        }
    }
}
