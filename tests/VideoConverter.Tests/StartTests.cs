/*
 * Two xUnit tests start the main window through Ui, read its private menu fields by reflection and
 * run the Convert To opening handler directly; each test closes its window.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VideoConverter.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheMainWindowOpensWithItsConvertMenus()
        {
            ConverterForm form = Ui.Start();

            Assert.True(form.Visible);
            ToolStripMenuItem convertTo = Ui.Get<ToolStripMenuItem>(form, "convertMenuItem");
            // Assert.Same checks identity: video must be the first drop-down entry, audio the
            // second.
            Assert.Same(Ui.Get<ToolStripMenuItem>(form, "videoFormatsMenuItem"), convertTo.DropDownItems[0]);
            Assert.Same(Ui.Get<ToolStripMenuItem>(form, "audioFormatsMenuItem"), convertTo.DropDownItems[1]);
            Assert.NotNull(form.StyleManager);
            form.Close();
        }

        [Fact]
        public void OpeningConvertToEnablesTheSubmenusByTheSelectedFiles()
        {
            ConverterForm form = Ui.Start();
            ToolStripMenuItem video = Ui.Get<ToolStripMenuItem>(form, "videoFormatsMenuItem");
            ToolStripMenuItem audio = Ui.Get<ToolStripMenuItem>(form, "audioFormatsMenuItem");
            // Both start disabled, so the asserts below pass only if the handler enables them.
            video.Enabled = audio.Enabled = false;
            // A file without an extension matches both hidden extension lists; the first list,
            // video, wins.
            ListViewItem row = new ListViewItem("clip") { Tag = Ui.Media("clip", "-f lavfi -i testsrc=duration=1 -f mp4") };
            Ui.List(form).Items.Add(row);
            // Left visible as Ui.AddRow leaves it after an import.
            Ui.List(form).Visible = true;
            row.Selected = true;

            // Runs with the form as sender and empty event data.
            Ui.Click(form, "OnConvertMenuOpening");

            Assert.True(video.Enabled);
            Assert.True(audio.Enabled);
            form.Close();
        }
    }
}
