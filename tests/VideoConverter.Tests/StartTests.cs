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
            ToolStripMenuItem convertTo = Ui.Get<ToolStripMenuItem>(form, "removeButton");
            Assert.Same(Ui.Get<ToolStripMenuItem>(form, "PendingFlag"), convertTo.DropDownItems[0]);
            Assert.Same(Ui.Get<ToolStripMenuItem>(form, "ReadyFlag"), convertTo.DropDownItems[1]);
            Assert.NotNull(form.StyleManager);
            form.Close();
        }
    }
}
