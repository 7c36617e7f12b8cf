using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VideoConverter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VideoConverter.Tests
{
    /// <summary>
    /// Drives the program's main window the way a user does: its handlers, its modal dialogs
    /// answered by code, and media made with ffmpeg.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<Exception> Errors = new List<Exception>();

        private static readonly List<System.Windows.Forms.Timer> Answerers = new List<System.Windows.Forms.Timer>();

        static Ui()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
        }

        /// <summary>
        /// A new main window as Program starts it, shown, with its output in a fresh folder.
        /// </summary>
        internal static ConverterForm Start()
        {
            // An earlier test's answer that was never needed must not answer this test's dialogs.
            Answerers.ForEach(timer => timer.Dispose());
            Answerers.Clear();
            Errors.Clear();
            ConverterForm form = new ConverterForm();
            try
            {
                form.Show();
            }
            catch (DirectoryNotFoundException)
            {
                // Shown offers the command line to the import, and the test host's own arguments
                // (--port and the like) are no paths: the import throws on them, as it does for
                // any missing path. The window is open by then.
            }
            Pump(200);
            Set(form, "outputDirectory", new DirectoryInfo(NewFolder() + Path.DirectorySeparatorChar));
            return form;
        }

        internal static string OutputFolder(ConverterForm form)
        {
            return Get<DirectoryInfo>(form, "outputDirectory").FullName;
        }

        internal static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Members).GetValue(target);
        }

        internal static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        internal static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethods(Members).Single(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Runs a handler of the form as its control would, with no event data.
        /// </summary>
        internal static void Click(ConverterForm form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        internal static ListView List(ConverterForm form)
        {
            return Get<ListView>(form, "FileListView");
        }

        /// <summary>
        /// Adds a row for the file as ImportFiles does; the program's own filter texts are hidden
        /// (see the README), so no real file passes it.
        /// </summary>
        internal static ListViewItem AddRow(ConverterForm form, string path)
        {
            FileInfo file = new FileInfo(path);
            ListViewItem item = new ListViewItem(Path.GetFileNameWithoutExtension(file.Name));
            item.ImageKey = file.Extension.Remove(0, 1).ToLower();
            item.SubItems.Add("");
            item.Tag = file.FullName;
            List(form).Items.Add(item);
            Get<Control>(form, "statusLabel").Visible = false;
            Get<Control>(form, "cancelButton2").Visible = false;
            Get<Control>(form, "presetBox").Visible = true;
            List(form).Visible = true;
            return item;
        }

        internal static List<object> Encoders(ConverterForm form)
        {
            return Get<System.Collections.IList>(form, "encoders").Cast<object>().ToList();
        }

        /// <summary>
        /// Keeps the window's messages flowing until the condition holds.
        /// </summary>
        internal static void WaitFor(Func<bool> condition, int seconds = 120)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.Empty(Errors);
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Pump(20);
            }
        }

        /// <summary>
        /// Waits until every encoder has reported back and left the list.
        /// </summary>
        internal static void WaitUntilDone(ConverterForm form)
        {
            WaitFor(() => Encoders(form).Count == 0);
        }

        internal static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>
        /// Answers the next modal form that the test of the given kind shows, on the window's own
        /// thread, and records the forms it answered.
        /// </summary>
        internal static List<Form> Answer(Func<Form, bool> kind, Action<Form> answer)
        {
            List<Form> answered = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            Answerers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.Visible && open.Modal && kind(open) && !answered.Contains(open))
                    {
                        answered.Add(open);
                        timer.Stop();
                        answer(open);
                    }
                }
            };
            timer.Start();
            return answered;
        }

        /// <summary>
        /// Answers the next file dialog with the path, as if typed into its file name box.
        /// </summary>
        internal static List<Form> ChooseFile(string path)
        {
            return Answer(f => f.GetType().FullName.Contains("DialogForm"), f =>
            {
                ComboBox name = All(f).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = path;
                All(f).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            });
        }

        /// <summary>
        /// Answers the next TimeEntryForm with the times and OK. The boxes' mask is one of the
        /// hidden texts, so it is cleared first.
        /// </summary>
        internal static List<Form> EnterTimes(string start, string end)
        {
            return Answer(f => f is TimeEntryForm, f =>
            {
                TimeEntryForm times = (TimeEntryForm)f;
                times.startTimeBox.Mask = "";
                times.startTimeBox.Text = start;
                times.endTimeBox.Mask = "";
                times.endTimeBox.Text = end;
                Call(times, "OkButtonClick", times, EventArgs.Empty);
            });
        }

        internal static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child))
                    yield return grandchild;
            }
        }

        internal static bool IsMessageBox(Form form)
        {
            return form.GetType().FullName.Contains("MessageBox");
        }

        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vc-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Makes a media file with ffmpeg's lavfi sources.
        /// </summary>
        internal static string Media(string name, string arguments)
        {
            string path = Path.Combine(NewFolder(), name);
            Run("ffmpeg", "-v error -y " + arguments + " \"" + path + "\"");
            return path;
        }

        internal static string Clip(string name = "clip.mp4", int seconds = 2, string size = "160x120")
        {
            return Media(name, "-f lavfi -i testsrc=size=" + size + ":rate=25:duration=" + seconds + " -f lavfi -i sine=frequency=440:duration=" + seconds + " -c:v libx264 -preset ultrafast -pix_fmt yuv420p -c:a aac");
        }

        internal static string Tone(int seconds = 2)
        {
            return Media("tone.mp3", "-f lavfi -i sine=frequency=880:duration=" + seconds);
        }

        /// <summary>
        /// What ffprobe reads of a file: format name, stream kinds and duration.
        /// </summary>
        internal static string Probe(string path)
        {
            return Run("ffprobe", "-v error -show_entries format=format_name,duration:stream=codec_type -of compact \"" + path + "\"");
        }

        internal static string Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, program + " " + arguments);
                return output;
            }
        }
    }
}
