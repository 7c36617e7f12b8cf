/*
 * A Windows Forms window that keeps a list of media files and passes menu and toolbar commands on
 * them to helper routines. The constructor lays out the form, sets the default output folder to
 * the user's Videos folder, gives the file list the Explorer style on NT 6 and later, fills the
 * two format submenus and the format box from the extension filters, then loads saved settings.
 * Each command acts on all items, the checked items or the selected items. ApplySettings seeds a
 * dialog from the same fields it later overwrites, then restyles the form and saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using MetroFramework.Forms;
using FFMpegSharp.FFMPEG;
using FFMpegSharp.FFMPEG.Enums;
using App.Dialogs;

namespace VideoConverter
{

    internal partial class ConverterForm : MetroForm
    {
        /// <summary>
        /// Filter string whose non-empty entries become the video submenu items and the choices in
        /// formatBox.
        /// </summary>
        public static readonly String ExtensionsPrimary;
        /// <summary>
        /// Filter string whose entries become the audio submenu items; it also follows "Audio
        /// files|" as the audio dialog's filter.
        /// </summary>
        public static readonly String AudioFilter;
        public static readonly String DirectoryFilter;
        /// <summary>
        /// Holds a DirectoryInfo whose path always ends in a backslash; its ToString text seeds the
        /// settings dialog's path box.
        /// </summary>
        private Object outputDirectory;
        private ToolStripMenuItem videoFormatsMenuItem;
        private ToolStripMenuItem audioFormatsMenuItem;
        /// <summary>
        /// Created empty in the constructor.
        /// </summary>
        private List<FFMpeg> encoders;
        private Boolean CancelRequested;
        private Boolean copyAudioStream;
        /// <summary>
        /// Stored as the index of the settings dialog's speed box, so the enum's order must match
        /// that box's item order.
        /// </summary>
        private Speed conversionSpeed;
        private AudioQuality audioQuality;
        private VideoSize videoSize;
        private MetroColorStyle colorStyle;
        private System.ComponentModel.IContainer disposableResource;
        private MetroLabel statusLabel;
        private OpenFileDialog FileDialog;
        private MetroStyleManager styleManager;
        private ImageList fileImages;
        private ResultListView FileListView;
        private Object progressBar;
        private ToolStripMenuItem openButton;
        private ToolStripMenuItem convertButton;
        private ToolStripSeparator cancelButton;
        private ToolStripMenuItem convertMenuItem;
        private ColumnHeader clearButton;
        private ColumnHeader browseButton;
        private ToolStripMenuItem startTimeBox;
        private Object endTimeBox;
        private Object outputNameBox;
        private MetroPanel presetBox;
        private Object audioBox;
        private Object durationLabel;
        private MetroComboBox formatBox;
        private Button StartButton;
        private Object footerLabel;
        private ToolStripMenuItem frameRateBox;
        private ToolStripMenuItem bitrateBox;
        private Object bitrateLabel;
        private Object durationLabel2;
        private ToolStripMenuItem menuStrip;
        private Object sizeLabel2;
        private ToolStripMenuItem mainPanel;
        private Object fpsLabel;
        private ToolStripMenuItem infoLabel;
        private Object helpLink;
        private Object codecLabel;
        private ToolStripMenuItem tabControl;
        private Object cancelButton2;
        private MetroStyleExtender styleExtender;

        /// <summary>
        /// With ExactSpelling the runtime does not look for an A- or W-suffixed export, and none is
        /// needed here. Passing "explorer" as the sub-app name gives the control the Explorer look.
        /// </summary>
        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern Int32 SetWindowTheme(IntPtr hWnd, String subAppName, String subIdList);

        /// <summary>
        /// InitializeComponent has to run first, because every later step uses controls it creates:
        /// FileListView, convertMenuItem, formatBox and fileImages.
        /// </summary>
        public ConverterForm()
        {
            InitializeComponent();
            encoders = new List<FFMpeg>();
            // The backslash is appended to match the form ApplySettings stores.
            outputDirectory = new DirectoryInfo(GetSpecialFolderPath(Environment.SpecialFolder.MyVideos) + "\\");

            // uxtheme.dll exists on Windows NT 6 and later only.
            if (((OperatingSystem)GetOsVersion()).Platform == PlatformID.Win32NT && IsVersionAtLeast(GetVersionOf(GetOsVersion()), new Version(6, 0)))
                SetWindowTheme(GetControlHandle(FileListView), "explorer", null);

            // The "convert to" menu gets one submenu for video formats and one for audio formats;
            // the video formats are also offered in the box beside the Start button.
            videoFormatsMenuItem = (ToolStripMenuItem)AddMenuItem(GetDropDownItems(convertMenuItem), LookupResource(1620));
            // The video submenu is added before the audio submenu, so the video submenu appears
            // first under the convert menu.
            audioFormatsMenuItem = (ToolStripMenuItem)AddMenuItem(GetDropDownItems(convertMenuItem), LookupResource(1646));
            foreach (ToolStripMenuItem formatsMenuItem in new ToolStripMenuItem[] { videoFormatsMenuItem, audioFormatsMenuItem })
            {
                // The same loop fills both submenus and picks the filter by which submenu it is
                // on.
                foreach (String part in GetFilterEntries(formatsMenuItem == videoFormatsMenuItem ? ExtensionsPrimary : AudioFilter))
                {
                    // Blank entries are skipped, so no item with an empty name is added.
                    if (part.Length == 0)
                        continue;

                    // The displayed name is upper-case. Images are looked up by its lower-case
                    // form, so fileImages keys must be lower-case for an icon to be found.
                    Object name = ToUpperText(RemoveChars(part, 0, 2));
                    // Every format item shares OnFormatMenuClick, which has to tell the formats
                    // apart by the clicked item.
                    AddMenuItemWithImage(GetDropDownItems(formatsMenuItem), name, fileImages.Images[(String)ToLowerText(name)], new EventHandler(OnFormatMenuClick));
                    // Only video formats go into formatBox, so Convert All can only be given a
                    // video format typed or picked there.
                    if (formatsMenuItem == videoFormatsMenuItem)
                        AddComboItem(GetComboItems(formatBox), name);
                }
            }

            // Settings load after the menus are built.
            LoadSettings();
        }

        /// <summary>
        /// The program's resource text of that name.
        /// </summary>
        internal String ett(String name)
        {
            // ResourceManager.GetString returns null when no resource has that name, so callers
            // may get null.
            return Easy_Convert.Properties.Resources.ResourceManager.GetString(name);
        }

        /// <summary>
        /// Each new ItemProgress and JoinedFile is handed here; nothing needs it.
        /// </summary>
        internal static void oj(Object instance)
        {
        }

        internal static void pf(Object instance)
        {
        }

        /// <summary>
        /// Acts on the whole list, not the selection. An empty list returns without a message, and
        /// a list with more than one item shows a warning, so CutItem only ever gets a list's sole
        /// item.
        /// </summary>
        private void OnCutClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;

            if (list.Items.Count <= 0)
                return;

            if (list.Items.Count > 1)
            {
                MessageBox.Show("Please select only 1 file to remove metadata...", "Easy Convert v1.0", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            CutItem(list.Items[0]);
        }

        /// <summary>
        /// Same guards as OnCutClick: nothing happens on an empty list and a warning is shown for
        /// more than one item, so SplitItem only ever receives a single item.
        /// </summary>
        private void OnSplitClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;

            if (list.Items.Count <= 0)
                return;

            if (list.Items.Count > 1)
            {
                MessageBox.Show("Please select only 1 file to change file's date attribute...", "Easy Convert v1.0", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            SplitItem(list.Items[0]);
        }

        /// <summary>
        /// Copies the list into a separate array, so items added to or removed from the list later
        /// do not change what MuteItems walks. An empty list yields a zero-length array, which
        /// MuteItems still receives.
        /// </summary>
        private void OnMuteAllClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.Items.Count];
            list.Items.CopyTo(items, 0);
            MuteItems(items);
        }

        /// <summary>
        /// Takes the list's only item, with the same empty and more-than-one guards as OnCutClick,
        /// and asks for one audio file to add to it.
        /// </summary>
        private void OnReplaceAudioClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;

            if (list.Items.Count <= 0)
                return;

            if (list.Items.Count > 1)
            {
                MessageBox.Show("You can only choose one file to change the thumbnail.\r\nPlease remove if you are using more than 1 file or use add if you want to convert more than 1 video...", "Easy Convert v1.0", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // FileDialog is one shared dialog, so its title, filter, multiselect flag and file
            // name are all reset here; otherwise settings left by another command would carry
            // over.
            OpenFileDialog dialog = (OpenFileDialog)FileDialog;
            dialog.Title = "Please click on me to choose an image";
            dialog.Filter = "Audio files|" + AudioFilter;
            dialog.Multiselect = false;
            // Clearing the name keeps an earlier choice from being offered again or returned.
            dialog.FileName = null;

            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            // Checked even after OK, so AddAudioTrack is never called without a file name.
            if (dialog.FileName == null)
                return;

            AddAudioTrack(list.Items[0], dialog.FileName);
        }

        private void OnJoinAllClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.Items.Count];
            list.Items.CopyTo(items, 0);
            JoinItems(items);
        }

        /// <summary>
        /// Nothing is assigned to the form's fields until the dialog returns OK, so cancelling
        /// leaves every setting unchanged.
        /// </summary>
        private void ApplySettings(Object sender, EventArgs e)
        {
            using FolderSelectionForm settingsForm = new FolderSelectionForm(GetThemeColor(colorStyle), base.StyleManager);
            settingsForm.pathTextBox.Text = outputDirectory.ToString();

            AudioQuality quality = audioQuality;
            // Shows the audio quality as its kbps text: Low 64, Normal 128, Hd 192, Ultra 384. Any
            // other value shows 128.
            switch (quality)
            {
                case AudioQuality.Low:
                    settingsForm.topLeftComboBox.Text = "64";
                    break;

                case AudioQuality.Normal:
                    settingsForm.topLeftComboBox.Text = "128";
                    break;

                case AudioQuality.Hd:
                    settingsForm.topLeftComboBox.Text = "192";
                    break;

                case AudioQuality.Ultra:
                    settingsForm.topLeftComboBox.Text = "384";
                    break;

                default:
                    settingsForm.topLeftComboBox.Text = "128";
                    break;
            }

            VideoSize size = videoSize;
            // The sizes are shown as text in the same box that is read back below. The default
            // text "Size [960x540]" maps back to VideoSize.Original.
            switch (size)
            {
                case VideoSize.Ld:
                    settingsForm.topRightComboBox.Text = "64";
                    break;

                case VideoSize.Ed:
                    settingsForm.topRightComboBox.Text = "Size [480]";
                    break;

                case VideoSize.Hd:
                    settingsForm.topRightComboBox.Text = "192";
                    break;

                case VideoSize.FullHd:
                    settingsForm.topRightComboBox.Text = "Size [1080]";
                    break;

                default:
                    settingsForm.topRightComboBox.Text = "Size [960x540]";
                    break;
            }

            // The cast depends on the Speed enum and the combo box items being in the same order.
            settingsForm.bottomLeftComboBox.SelectedIndex = (Int32)conversionSpeed;
            // The style's enum name is shown as text and parsed back below with Enum.Parse. Text
            // that is not a MetroColorStyle name makes Enum.Parse throw ArgumentException.
            settingsForm.bottomRightComboBox.Text = colorStyle.ToString();
            settingsForm.optionCheckBox.Checked = copyAudioStream;
            settingsForm.StyleManager = base.StyleManager;

            // From here on the dialog's choices overwrite the fields.
            if (settingsForm.ShowDialog(this) != DialogResult.OK)
                return;

            // Adds a trailing backslash when it is missing: "D:\Out" is stored as "D:\Out\", and
            // "D:\Out\" is stored as is.
            String path = settingsForm.pathTextBox.Text;
            if (!path.EndsWith("\\"))
                outputDirectory = new DirectoryInfo(path + "\\");
            else
                outputDirectory = new DirectoryInfo(path);

            // The reverse of the SelectedIndex assignment above.
            conversionSpeed = (Speed)settingsForm.bottomLeftComboBox.SelectedIndex;
            colorStyle = (MetroColorStyle)Enum.Parse(typeof(MetroColorStyle), settingsForm.bottomRightComboBox.Text);
            ((MetroStyleExtender)styleExtender).Style = colorStyle;
            ((MetroStyleManager)styleManager).Style = colorStyle;
            // The style is set on the extender, the form's own manager, the form and the base
            // manager before ApplyThemeColors, so all of them use the new colour.
            base.Style = colorStyle;
            base.StyleManager.Style = colorStyle;
            ApplyThemeColors();
            copyAudioStream = settingsForm.optionCheckBox.Checked;

            // The reverse of the switch above: "128" gives Normal. Text that matches none of the
            // four values leaves audioQuality as it was.
            String audioText = settingsForm.topLeftComboBox.Text;
            if (audioText == "384")
                audioQuality = AudioQuality.Ultra;
            else if (audioText == "192")
                audioQuality = AudioQuality.Hd;
            else if (audioText == "128")
                audioQuality = AudioQuality.Normal;
            else if (audioText == "64")
                audioQuality = AudioQuality.Low;

            String sizeText = settingsForm.topRightComboBox.Text;
            // Matches the texts shown above. "Size [960x540]" gives Original, and any other text
            // keeps the previous videoSize.
            if (sizeText == "192")
                videoSize = VideoSize.Hd;
            else if (sizeText == "Size [1080]")
                videoSize = VideoSize.FullHd;
            else if (sizeText == "Size [480]")
                videoSize = VideoSize.Ed;
            else if (sizeText == "64")
                videoSize = VideoSize.Ld;
            else if (sizeText == "Size [960x540]")
                videoSize = VideoSize.Original;

            // Saved only after every field has been updated from the dialog.
            SaveSettings();
            MessageBox.Show("", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Snapshots every item in the list and hands it to ConfirmAndRemoveItems.
        /// </summary>
        private void OnRemoveAllClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.Items.Count];
            list.Items.CopyTo(items, 0);
            ConfirmAndRemoveItems(items);
        }

        /// <summary>
        /// Uses the checked items rather than the selected ones. If nothing is checked, a
        /// zero-length array is passed on.
        /// </summary>
        private void OnRemoveCheckedClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.CheckedItems.Count];
            list.CheckedItems.CopyTo(items, 0);
            ConfirmAndRemoveItems(items);
        }

        /// <summary>
        /// Takes a snapshot of all items, as the other whole-list commands do, and passes it to
        /// CancelConversions.
        /// </summary>
        private void OnCancelAllClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.Items.Count];
            list.Items.CopyTo(items, 0);
            CancelConversions(items);
        }

        /// <summary>
        /// The snapshot is taken before the format check, but it is only used once a format is
        /// known.
        /// </summary>
        private void OnConvertAllClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.Items.Count];
            list.Items.CopyTo(items, 0);

            // A blank or whitespace-only format does nothing. The trimmed text is what is
            // passed on, so surrounding spaces never reach the path.
            if (String.IsNullOrEmpty(formatBox.Text.Trim()))
                return;

            QueueConversions(items, formatBox.Text.Trim());
        }

        /// <summary>
        /// Same as OnCutClick, but over the selected items. No selection returns silently, and more
        /// than one selected item shows the warning.
        /// </summary>
        private void OnCutSelectedClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;

            if (list.SelectedItems.Count <= 0)
                return;

            if (list.SelectedItems.Count > 1)
            {
                MessageBox.Show("Please select only 1 file to remove metadata...", "Easy Convert v1.0", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            CutItem(list.SelectedItems[0]);
        }

        /// <summary>
        /// Works on the selection, with the same one-item rule as OnSplitClick.
        /// </summary>
        private void OnSplitSelectedClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;

            if (list.SelectedItems.Count <= 0)
                return;

            if (list.SelectedItems.Count > 1)
            {
                MessageBox.Show("Please select only 1 file to change file's date attribute...", "Easy Convert v1.0", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            SplitItem(list.SelectedItems[0]);
        }

        /// <summary>
        /// Snapshots the selected items. With no selection, MuteItems receives an empty array.
        /// </summary>
        private void OnMuteSelectedClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.SelectedItems.Count];
            list.SelectedItems.CopyTo(items, 0);
            MuteItems(items);
        }

        /// <summary>
        /// The selection version of OnReplaceAudioClick. It resets the same shared dialog before
        /// showing it.
        /// </summary>
        private void OnReplaceAudioSelectedClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;

            if (list.SelectedItems.Count <= 0)
                return;

            if (list.SelectedItems.Count > 1)
            {
                MessageBox.Show("You can only choose one file to change the thumbnail.\r\nPlease remove if you are using more than 1 file or use add if you want to convert more than 1 video...", "Easy Convert v1.0", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            OpenFileDialog dialog = (OpenFileDialog)FileDialog;
            dialog.Title = "Please click on me to choose an image";
            dialog.Filter = "Audio files|" + AudioFilter;
            dialog.Multiselect = false;
            dialog.FileName = null;

            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            if (dialog.FileName == null)
                return;

            AddAudioTrack(list.SelectedItems[0], dialog.FileName);
        }

        /// <summary>
        /// Passes a snapshot of the selected items to JoinItems, whatever their count.
        /// </summary>
        private void OnJoinSelectedClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.SelectedItems.Count];
            list.SelectedItems.CopyTo(items, 0);
            JoinItems(items);
        }

        /// <summary>
        /// Snapshots the selected items for ConfirmAndRemoveItems, so removing them does not
        /// disturb the loop over the live selection.
        /// </summary>
        private void OnRemoveSelectedClick(Object sender, EventArgs e)
        {
            ListView list = (ListView)FileListView;
            ListViewItem[] items = new ListViewItem[list.SelectedItems.Count];
            list.SelectedItems.CopyTo(items, 0);
            ConfirmAndRemoveItems(items);
        }
    }
}
