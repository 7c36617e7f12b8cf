/*
 * Checks the settings dialog and the update check of the main window. The settings tests answer
 * FolderSelectionForm by filling its boxes and pressing OK or Cancel, then read the form's private
 * fields, with a fresh ConverterForm showing what was saved. The update test sends the check's web
 * requests to a local HttpListener that replies with a chosen version, and counts the message
 * boxes the check raises.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Dialogs;
using Easy_Convert.Properties;
using FFMpegSharp.FFMPEG.Enums;
using MetroFramework;
using Xunit;

namespace VideoConverter.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsOkKeepsAndSavesTheChoicesForTheNextStart()
        {
            ConverterForm form = Ui.Start();
            string folder = Ui.NewFolder();
            string shownAudio = null;
            var dialogs = Ui.Answer(f => f is FolderSelectionForm, f =>
            {
                FolderSelectionForm settings = (FolderSelectionForm)f;
                // Read before any change, so it records the audio quality the dialog shows first.
                shownAudio = settings.topLeftComboBox.Text;
                settings.pathTextBox.Text = folder;
                settings.topLeftComboBox.Text = "192";
                settings.topRightComboBox.Text = "Size [1080]";
                settings.bottomLeftComboBox.SelectedIndex = 2;
                settings.bottomRightComboBox.Text = "Green";
                settings.optionCheckBox.Checked = true;
                Ui.Call(settings, "OkButton_Click", settings, EventArgs.Empty);
            });
            var done = Ui.Answer(Ui.IsMessageBox, f => f.DialogResult = DialogResult.OK);

            try
            {
                Ui.Click(form, "ApplySettings");
                Assert.True(dialogs.Single().IsDisposed);
                Assert.Single(done);
                Assert.Equal("128", shownAudio);
                form.Close();

                // A new form reads the saved settings, so each field below checks that one choice
                // survived: 192 as Hd, Size [1080] as FullHd, the third speed entry as VeryFast.
                ConverterForm next = new ConverterForm();
                // The folder comes back with a trailing backslash, since DirectoryInfo.ToString
                // returns the path it was built from.
                Assert.Equal(folder + "\\", Ui.Get<DirectoryInfo>(next, "outputDirectory").ToString());
                Assert.Equal(AudioQuality.Hd, Ui.Get<AudioQuality>(next, "audioQuality"));
                Assert.Equal(VideoSize.FullHd, Ui.Get<VideoSize>(next, "videoSize"));
                Assert.Equal(Speed.VeryFast, Ui.Get<Speed>(next, "conversionSpeed"));
                Assert.Equal(MetroColorStyle.Green, Ui.Get<MetroColorStyle>(next, "colorStyle"));
                Assert.True(Ui.Get<bool>(next, "copyAudioStream"));
                next.Dispose();
            }
            finally
            {
                // Restores the default settings so the saved choices do not carry over into other
                // tests.
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void SettingsCancelChangesNothing()
        {
            ConverterForm form = Ui.Start();
            DirectoryInfo before = Ui.Get<DirectoryInfo>(form, "outputDirectory");
            var dialogs = Ui.Answer(f => f is FolderSelectionForm, f =>
            {
                FolderSelectionForm settings = (FolderSelectionForm)f;
                settings.pathTextBox.Text = Ui.NewFolder();
                settings.topLeftComboBox.Text = "64";
                Ui.Call(settings, "CancelButton_Click", settings, EventArgs.Empty);
            });

            Ui.Click(form, "ApplySettings");

            Assert.True(dialogs.Single().IsDisposed);
            // Same instance: cancelling leaves the field untouched rather than rebuilding it from
            // the unchanged path.
            Assert.Same(before, Ui.Get<DirectoryInfo>(form, "outputDirectory"));
            Assert.Equal(AudioQuality.Normal, Ui.Get<AudioQuality>(form, "audioQuality"));
            form.Close();
        }

        /// <summary>
        /// Sends the update check's requests to a server on this machine.
        /// </summary>
        private sealed class LocalUpdates : IWebRequestCreate
        {
            internal int Port;

            public WebRequest Create(Uri uri)
            {
                // Keeps only the path of the requested address and sends it to the local port of
                // the current check.
                return WebRequest.CreateDefault(new Uri("http://127.0.0.1:" + Port + uri.AbsolutePath));
            }
        }

        private static readonly LocalUpdates Updates = new LocalUpdates();

        static SettingsTests()
        {
            // Every WebRequest.Create for an address under this prefix is handed to Updates, for
            // all tests of the class.
            WebRequest.RegisterPrefix("https://updates.example/", Updates);
        }

        private static int Check(ConverterForm form, string serverVersion)
        {
            HttpListener server = new HttpListener();
            // Random.Next's upper bound is exclusive, so the port lies between 20000 and 59999.
            Updates.Port = new Random().Next(20000, 60000);
            server.Prefixes.Add("http://127.0.0.1:" + Updates.Port + "/");
            server.Start();
            // The server answers one request, with the version text as the whole body.
            Task.Run(() =>
            {
                HttpListenerContext context = server.GetContext();
                byte[] body = System.Text.Encoding.UTF8.GetBytes(serverVersion);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            // Every message box the check raises is cancelled and collected, so the count returned
            // is how many times it asked.
            var questions = Ui.Answer(Ui.IsMessageBox, f => f.DialogResult = DialogResult.Cancel);
            // The check runs on its own thread, and this thread waits until it has ended before
            // stopping the server.
            Thread check = new Thread(() => Ui.Call(form, "CheckForUpdates"));
            check.Start();
            Ui.WaitFor(() => !check.IsAlive);
            server.Stop();
            return questions.Count;
        }

        [Fact]
        public void UpdateCheckAsksOnlyWhenTheServerHasANewerVersion()
        {
            ConverterForm form = Ui.Start();

            // A higher version asks once; the running version and an unreadable reply ask nothing.
            Assert.Equal(1, Check(form, "99.0"));
            Assert.Equal(0, Check(form, Application.ProductVersion));
            Assert.Equal(0, Check(form, "not a version"));
            form.Close();
        }
    }
}
