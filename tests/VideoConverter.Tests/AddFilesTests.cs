/*
 * Checks how the main window takes in files: the browse button, drag entry, folder import and the
 * duplicate test. Each test starts a ConverterForm through Ui, reaches its private handlers by
 * name with Ui.Call or Ui.Click, and reads back the file list and the labels.
 */
using System.IO;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using Xunit;

namespace VideoConverter.Tests
{
    public class AddFilesTests
    {
        [Fact]
        public void BrowseOffersTheChosenFileToTheImport()
        {
            ConverterForm form = Ui.Start();
            // Set to Tall first, so the Medium checked at the end shows that the browse handler
            // put the label back, not that it kept its starting size.
            Ui.Get<MetroLabel>(form, "statusLabel").FontSize = MetroLabelSize.Tall;
            var dialogs = Ui.ChooseFile(Ui.Clip());

            Ui.Click(form, "OnBrowseClick");

            Assert.Single(dialogs);
            // The supported extensions are hidden texts (see the README): the clip does not pass
            // the import's filter, so the list stays hidden and the drop label shrinks back.
            Assert.Empty(Ui.List(form).Items);
            Assert.False(Ui.List(form).Visible);
            Assert.Equal(MetroLabelSize.Medium, Ui.Get<MetroLabel>(form, "statusLabel").FontSize);
            form.Close();
        }

        private static DragDropEffects DragEnter(ConverterForm form, string format, object data)
        {
            // The drag starts with effect Copy and allows All, so a None read back means the
            // handler cleared the effect and an All means it raised it.
            DragEventArgs drag = new DragEventArgs(new DataObject(format, data), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
            Ui.Call(form, "OnFileDragEnter", form, drag);
            return drag.Effect;
        }

        [Fact]
        public void DragEnterAcceptsFoldersAndRefusesOtherDrops()
        {
            ConverterForm form = Ui.Start();

            // A file list that holds a folder is taken; text, and a list of the clip alone, are
            // refused.
            Assert.Equal(DragDropEffects.All, DragEnter(form, DataFormats.FileDrop, new[] { Ui.Clip(), Ui.NewFolder() }));
            Assert.Equal(DragDropEffects.None, DragEnter(form, DataFormats.Text, "clip.mp4"));
            Assert.Equal(DragDropEffects.None, DragEnter(form, DataFormats.FileDrop, new[] { Ui.Clip() }));
            form.Close();
        }

        [Fact]
        public void FilesWithoutExtensionArePassedOver()
        {
            ConverterForm form = Ui.Start();
            string folder = Ui.NewFolder();
            string readme = Path.Combine(folder, "sub", "README");
            Directory.CreateDirectory(Path.GetDirectoryName(readme));
            File.WriteAllText(readme, "");

            form.ImportFiles(new[] { folder, readme });

            Assert.Empty(Ui.List(form).Items);
            form.Close();
        }

        [Fact]
        public void AFileAlreadyListedIsADuplicate()
        {
            ConverterForm form = Ui.Start();
            string clip = Ui.Clip();
            Ui.AddRow(form, clip);

            // Tags hold full paths: the same path is a duplicate and the upper-cased one is not,
            // so the match is case-sensitive.
            Assert.True((bool)Ui.Call(form, "IsDuplicateItem", new ListViewItem { Tag = new FileInfo(clip).FullName }));
            Assert.False((bool)Ui.Call(form, "IsDuplicateItem", new ListViewItem { Tag = new FileInfo(clip).FullName.ToUpper() }));
            form.Close();
        }
    }
}
