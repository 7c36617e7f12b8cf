using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VideoConverter.Tests
{
    /// <summary>
    /// Each job run through the main window's own handlers on media made with ffmpeg.
    /// </summary>
    public class JobTests
    {
        private static string OutputFolder(ConverterForm form)
        {
            return Ui.Get<DirectoryInfo>(form, "outputDirectory").FullName;
        }

        private static string[] Outputs(ConverterForm form)
        {
            return Directory.GetFiles(OutputFolder(form), "*", SearchOption.AllDirectories);
        }

        [Fact]
        public void MuteAllWritesTheVideoWithoutAudio()
        {
            ConverterForm form = Ui.Start();
            ListViewItem row = Ui.AddRow(form, Ui.Clip());

            Ui.Click(form, "OnSelectionCopy");
            Assert.Equal(" ", row.SubItems[1].Text);
            Ui.WaitFor(() => Ui.Encoders(form).Count == 0);

            Assert.Equal("Completed", row.SubItems[1].Text);
            string probe = Ui.Probe(Outputs(form).Single());
            Assert.Contains("codec_type=video", probe);
            Assert.DoesNotContain("codec_type=audio", probe);
            form.Close();
        }
    }
}
