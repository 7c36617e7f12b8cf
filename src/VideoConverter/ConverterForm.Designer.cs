using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;
using FFMpegSharp;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic;
using MetroFramework.Components;


namespace VideoConverter
{
    internal partial class ConverterForm : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Builds the main window: a top button bar, a file list that fills the rest, a drop label
        /// and a picture sharing that area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources;
            System.Windows.Forms.ListViewGroup firstGroup;
            System.Windows.Forms.ListViewGroup secondGroup;

            disposableResource = new System.ComponentModel.Container();
            resources = new System.ComponentModel.ComponentResourceManager(ToType(GetTypeHandle(33554436)));
            firstGroup = new System.Windows.Forms.ListViewGroup((string)LookupResource(1620), System.Windows.Forms.HorizontalAlignment.Left);
            secondGroup = new System.Windows.Forms.ListViewGroup((string)LookupResource(1646), System.Windows.Forms.HorizontalAlignment.Left);
            presetBox = new MetroFramework.Controls.MetroPanel();
            helpLink = new System.Windows.Forms.Button();
            codecLabel = new System.Windows.Forms.Button();
            fpsLabel = new System.Windows.Forms.Button();
            sizeLabel2 = new System.Windows.Forms.Button();
            bitrateLabel = new System.Windows.Forms.Button();
            durationLabel2 = new System.Windows.Forms.Button();
            footerLabel = new System.Windows.Forms.Button();
            StartButton = new System.Windows.Forms.Button();
            formatBox = new MetroFramework.Controls.MetroComboBox();
            audioBox = new System.Windows.Forms.Button();
            durationLabel = new System.Windows.Forms.Button();
            outputNameBox = new System.Windows.Forms.Button();
            progressBar = new MetroFramework.Controls.MetroContextMenu(disposableResource);
            openButton = new System.Windows.Forms.ToolStripMenuItem();
            convertButton = new System.Windows.Forms.ToolStripMenuItem();
            frameRateBox = new System.Windows.Forms.ToolStripMenuItem();
            startTimeBox = new System.Windows.Forms.ToolStripMenuItem();
            cancelButton = new System.Windows.Forms.ToolStripSeparator();
            convertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            menuStrip = new System.Windows.Forms.ToolStripMenuItem();
            mainPanel = new System.Windows.Forms.ToolStripMenuItem();
            bitrateBox = new System.Windows.Forms.ToolStripMenuItem();
            tabControl = new System.Windows.Forms.ToolStripMenuItem();
            infoLabel = new System.Windows.Forms.ToolStripMenuItem();
            fileImages = new System.Windows.Forms.ImageList(disposableResource);
            statusLabel = new MetroFramework.Controls.MetroLabel();
            FileDialog = new System.Windows.Forms.OpenFileDialog();
            styleManager = new MetroFramework.Components.MetroStyleManager(disposableResource);
            endTimeBox = new System.Windows.Forms.FolderBrowserDialog();
            styleExtender = new MetroFramework.Components.MetroStyleExtender(disposableResource);
            FileListView = new ResultListView();
            clearButton = new System.Windows.Forms.ColumnHeader();
            browseButton = new System.Windows.Forms.ColumnHeader();
            cancelButton2 = new System.Windows.Forms.PictureBox();
            SuspendControlLayout(presetBox);
            SuspendControlLayout(progressBar);
            BeginComponentInit(styleManager);
            BeginComponentInit(cancelButton2);
            HoldLayout(this);

            AddControl(GetChildControls(presetBox), helpLink);
            AddControl(GetChildControls(presetBox), codecLabel);
            AddControl(GetChildControls(presetBox), fpsLabel);
            AddControl(GetChildControls(presetBox), sizeLabel2);
            AddControl(GetChildControls(presetBox), bitrateLabel);
            AddControl(GetChildControls(presetBox), durationLabel2);
            AddControl(GetChildControls(presetBox), footerLabel);
            AddControl(GetChildControls(presetBox), StartButton);
            AddControl(GetChildControls(presetBox), formatBox);
            AddControl(GetChildControls(presetBox), audioBox);
            AddControl(GetChildControls(presetBox), durationLabel);
            AddControl(GetChildControls(presetBox), outputNameBox);
            SetDock(presetBox, System.Windows.Forms.DockStyle.Top);
            presetBox.HorizontalScrollbarBarColor = true;
            presetBox.HorizontalScrollbarHighlightOnWheel = false;
            presetBox.HorizontalScrollbarSize = 10;
            SetLocation(presetBox, new System.Drawing.Point(20, 60));
            SetControlName(presetBox, LookupResource(1672));
            SetSize(presetBox, new System.Drawing.Size(810, 83));
            SetTabIndex(presetBox, 6);
            presetBox.VerticalScrollbarBarColor = true;
            presetBox.VerticalScrollbarHighlightOnWheel = false;
            presetBox.VerticalScrollbarSize = 10;
            SetVisibility(presetBox, false);

            SetBackColor(helpLink, MakeColor(0, 122, 204));
            SetButtonFlatStyle(helpLink, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(helpLink, GetWhiteColor());
            SetButtonImage(helpLink, (System.Drawing.Image)GetResourceObject(resources, LookupResource(1702)));
            SetLocation(helpLink, new System.Drawing.Point(504, 5));
            SetControlName(helpLink, LookupResource(1740));
            SetSize(helpLink, new System.Drawing.Size(120, 27));
            SetTabIndex(helpLink, 4);
            SetControlText(helpLink, LookupResource(1766));
            SetTextImageRelation(helpLink, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(helpLink, false);
            BindClick(helpLink, new System.EventHandler(ApplySettings));

            SetBackColor(codecLabel, MakeColor(0, 122, 204));
            SetButtonFlatStyle(codecLabel, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(codecLabel, GetWhiteColor());
            SetLocation(codecLabel, new System.Drawing.Point(504, 43));
            SetControlName(codecLabel, LookupResource(1786));
            SetSize(codecLabel, new System.Drawing.Size(120, 27));
            SetTabIndex(codecLabel, 9);
            SetControlText(codecLabel, LookupResource(1806));
            SetTextImageRelation(codecLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(codecLabel, false);
            BindClick(codecLabel, new System.EventHandler(OnSplitClick));

            SetBackColor(fpsLabel, MakeColor(0, 122, 204));
            SetButtonFlatStyle(fpsLabel, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(fpsLabel, GetWhiteColor());
            SetLocation(fpsLabel, new System.Drawing.Point(252, 44));
            SetControlName(fpsLabel, LookupResource(1820));
            SetSize(fpsLabel, new System.Drawing.Size(120, 27));
            SetTabIndex(fpsLabel, 7);
            SetControlText(fpsLabel, LookupResource(1836));
            SetTextImageRelation(fpsLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(fpsLabel, false);
            BindClick(fpsLabel, new System.EventHandler(OnCutClick));

            SetBackColor(sizeLabel2, MakeColor(0, 122, 204));
            SetButtonFlatStyle(sizeLabel2, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(sizeLabel2, GetWhiteColor());
            SetLocation(sizeLabel2, new System.Drawing.Point(126, 44));
            SetControlName(sizeLabel2, LookupResource(1846));
            SetSize(sizeLabel2, new System.Drawing.Size(120, 27));
            SetTabIndex(sizeLabel2, 6);
            SetControlText(sizeLabel2, LookupResource(1870));
            SetTextImageRelation(sizeLabel2, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(sizeLabel2, false);
            BindClick(sizeLabel2, new System.EventHandler(OnReplaceAudioClick));

            SetBackColor(bitrateLabel, MakeColor(0, 122, 204));
            SetButtonFlatStyle(bitrateLabel, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(bitrateLabel, GetWhiteColor());
            SetLocation(bitrateLabel, new System.Drawing.Point(378, 44));
            SetControlName(bitrateLabel, LookupResource(1900));
            SetSize(bitrateLabel, new System.Drawing.Size(120, 27));
            SetTabIndex(bitrateLabel, 8);
            SetControlText(bitrateLabel, LookupResource(1920));
            SetTextImageRelation(bitrateLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(bitrateLabel, false);
            BindClick(bitrateLabel, new System.EventHandler(OnJoinAllClick));

            SetBackColor(durationLabel2, MakeColor(0, 122, 204));
            SetButtonFlatStyle(durationLabel2, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(durationLabel2, GetWhiteColor());
            SetLocation(durationLabel2, new System.Drawing.Point(0, 44));
            SetControlName(durationLabel2, LookupResource(1934));
            SetSize(durationLabel2, new System.Drawing.Size(120, 27));
            SetTabIndex(durationLabel2, 5);
            SetControlText(durationLabel2, LookupResource(1952));
            SetTextImageRelation(durationLabel2, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(durationLabel2, false);
            BindClick(durationLabel2, new System.EventHandler(OnMuteAllClick));

            SetBackColor(footerLabel, MakeColor(0, 122, 204));
            SetButtonFlatStyle(footerLabel, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(footerLabel, GetWhiteColor());
            SetButtonImage(footerLabel, Easy_Convert.Properties.Resources.CancelAllImage());
            SetLocation(footerLabel, new System.Drawing.Point(378, 5));
            SetControlName(footerLabel, LookupResource(1980));
            SetSize(footerLabel, new System.Drawing.Size(120, 27));
            SetTabIndex(footerLabel, 3);
            SetControlText(footerLabel, LookupResource(1998));
            SetTextImageRelation(footerLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(footerLabel, false);
            BindClick(footerLabel, new System.EventHandler(OnCancelAllClick));

            SetBackColor(StartButton, MakeColor(0, 122, 204));
            SetEnabled(StartButton, false);
            SetButtonFlatStyle(StartButton, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(StartButton, GetWhiteColor());
            SetLocation(StartButton, new System.Drawing.Point(630, 44));
            SetControlName(StartButton, LookupResource(2010));
            SetSize(StartButton, new System.Drawing.Size(169, 27));
            SetTabIndex(StartButton, 11);
            SetControlText(StartButton, LookupResource(2034));
            SetTextImageRelation(StartButton, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(StartButton, false);
            BindClick(StartButton, new System.EventHandler(OnConvertAllClick));

            SetDropDownHeight(formatBox, 100);
            SetFormattingEnabled(formatBox, true);
            SetIntegralHeight(formatBox, false);
            SetItemHeight(formatBox, 23);
            SetLocation(formatBox, new System.Drawing.Point(630, 5));
            SetMaxDropDownItems(formatBox, 4);
            SetControlName(formatBox, LookupResource(2052));
            SetSize(formatBox, new System.Drawing.Size(169, 29));
            SetTabIndex(formatBox, 10);
            formatBox.UseSelectable = true;

            SetBackColor(audioBox, MakeColor(0, 122, 204));
            SetButtonFlatStyle(audioBox, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(audioBox, GetWhiteColor());
            SetButtonImage(audioBox, Easy_Convert.Properties.Resources.RemoveCheckedImage());
            SetLocation(audioBox, new System.Drawing.Point(252, 5));
            SetControlName(audioBox, LookupResource(2080));
            SetSize(audioBox, new System.Drawing.Size(120, 27));
            SetTabIndex(audioBox, 2);
            SetControlText(audioBox, LookupResource(2100));
            SetTextImageRelation(audioBox, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(audioBox, false);
            BindClick(audioBox, new System.EventHandler(OnRemoveCheckedClick));

            SetBackColor(durationLabel, MakeColor(0, 122, 204));
            SetButtonFlatStyle(durationLabel, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(durationLabel, GetWhiteColor());
            SetButtonImage(durationLabel, Easy_Convert.Properties.Resources.RemoveAllImage());
            SetLocation(durationLabel, new System.Drawing.Point(126, 5));
            SetControlName(durationLabel, LookupResource(2124));
            SetSize(durationLabel, new System.Drawing.Size(120, 27));
            SetTabIndex(durationLabel, 1);
            SetControlText(durationLabel, LookupResource(2146));
            SetTextImageRelation(durationLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(durationLabel, false);
            BindClick(durationLabel, new System.EventHandler(OnRemoveAllClick));

            SetBackColor(outputNameBox, MakeColor(0, 122, 204));
            SetButtonFlatStyle(outputNameBox, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(outputNameBox, GetWhiteColor());
            SetButtonImage(outputNameBox, (System.Drawing.Image)GetResourceObject(resources, LookupResource(2162)));
            SetLocation(outputNameBox, new System.Drawing.Point(0, 5));
            SetControlName(outputNameBox, LookupResource(2190));
            SetSize(outputNameBox, new System.Drawing.Size(120, 27));
            SetTabIndex(outputNameBox, 0);
            SetControlText(outputNameBox, LookupResource(2206));
            SetTextImageRelation(outputNameBox, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(outputNameBox, false);
            BindClick(outputNameBox, new System.EventHandler(OnBrowseClick));

            SetToolStripBackColor(progressBar, MakeColor(255, 255, 255));
            SetToolStripForeColor(progressBar, MakeColor(0, 0, 0));
            AddToolStripItems(GetToolStripItems(progressBar), new System.Windows.Forms.ToolStripItem[]{
                        openButton,
                        convertButton,
                        frameRateBox,
                        startTimeBox,
                        cancelButton,
                        convertMenuItem,
                        menuStrip,
                        mainPanel,
                        bitrateBox,
                        tabControl,
                        infoLabel});
            SetControlName(progressBar, LookupResource(2224));
            SetSize(progressBar, new System.Drawing.Size(151, 230));

            SetToolStripItemName(openButton, LookupResource(2244));
            SetToolStripItemSize(openButton, new System.Drawing.Size(150, 22));
            SetToolStripItemText(openButton, LookupResource(2262));
            BindToolStripItemClick(openButton, new System.EventHandler(OnBrowseClick));

            SetToolStripItemName(convertButton, LookupResource(2290));
            SetToolStripItemSize(convertButton, new System.Drawing.Size(150, 22));
            SetToolStripItemText(convertButton, LookupResource(2146));
            BindToolStripItemClick(convertButton, new System.EventHandler(OnRemoveSelectedClick));

            SetToolStripItemName(frameRateBox, LookupResource(2314));
            SetToolStripItemSize(frameRateBox, new System.Drawing.Size(150, 22));
            SetToolStripItemText(frameRateBox, LookupResource(2336));
            BindToolStripItemClick(frameRateBox, new System.EventHandler(OnRemoveCheckedClick));

            SetToolStripItemName(startTimeBox, LookupResource(2350));
            SetToolStripItemSize(startTimeBox, new System.Drawing.Size(150, 22));
            SetToolStripItemText(startTimeBox, LookupResource(1998));
            BindToolStripItemClick(startTimeBox, new System.EventHandler(OnCancelSelectedClick));

            SetToolStripItemName(cancelButton, LookupResource(2370));
            SetToolStripItemSize(cancelButton, new System.Drawing.Size(147, 6));

            SetToolStripItemName(convertMenuItem, LookupResource(2394));
            SetToolStripItemSize(convertMenuItem, new System.Drawing.Size(150, 22));
            SetToolStripItemText(convertMenuItem, LookupResource(2420));
            BindDropDownOpening(convertMenuItem, new System.EventHandler(OnConvertMenuOpening));

            SetToolStripItemName(menuStrip, LookupResource(2444));
            SetToolStripItemSize(menuStrip, new System.Drawing.Size(150, 22));
            SetToolStripItemText(menuStrip, LookupResource(2464));
            BindToolStripItemClick(menuStrip, new System.EventHandler(OnMuteSelectedClick));

            SetToolStripItemName(mainPanel, LookupResource(2492));
            SetToolStripItemSize(mainPanel, new System.Drawing.Size(150, 22));
            SetToolStripItemText(mainPanel, LookupResource(1870));
            BindToolStripItemClick(mainPanel, new System.EventHandler(OnReplaceAudioSelectedClick));

            SetToolStripItemName(bitrateBox, LookupResource(2518));
            SetToolStripItemSize(bitrateBox, new System.Drawing.Size(150, 22));
            SetToolStripItemText(bitrateBox, LookupResource(1920));
            BindToolStripItemClick(bitrateBox, new System.EventHandler(OnJoinSelectedClick));

            SetToolStripItemName(tabControl, LookupResource(2540));
            SetToolStripItemSize(tabControl, new System.Drawing.Size(150, 22));
            SetToolStripItemText(tabControl, LookupResource(1806));
            BindToolStripItemClick(tabControl, new System.EventHandler(OnSplitSelectedClick));

            SetToolStripItemName(infoLabel, LookupResource(2562));
            SetToolStripItemSize(infoLabel, new System.Drawing.Size(150, 22));
            SetToolStripItemText(infoLabel, LookupResource(1836));
            BindToolStripItemClick(infoLabel, new System.EventHandler(OnCutSelectedClick));

            SetImageStream(fileImages, (System.Windows.Forms.ImageListStreamer)GetResourceObject(resources, LookupResource(2580)));
            SetImageListTransparentColor(fileImages, GetTransparentColor());
            SetImageKeyName(GetImageListImages(fileImages), 0, LookupResource(2620));
            SetImageKeyName(GetImageListImages(fileImages), 1, LookupResource(2638));
            SetImageKeyName(GetImageListImages(fileImages), 2, LookupResource(2658));
            SetImageKeyName(GetImageListImages(fileImages), 3, LookupResource(2676));
            SetImageKeyName(GetImageListImages(fileImages), 4, LookupResource(2694));
            SetImageKeyName(GetImageListImages(fileImages), 5, LookupResource(2712));
            SetImageKeyName(GetImageListImages(fileImages), 6, LookupResource(2732));
            SetImageKeyName(GetImageListImages(fileImages), 7, LookupResource(2750));
            SetImageKeyName(GetImageListImages(fileImages), 8, LookupResource(2768));
            SetImageKeyName(GetImageListImages(fileImages), 9, LookupResource(2786));
            SetImageKeyName(GetImageListImages(fileImages), 10, LookupResource(2804));
            SetImageKeyName(GetImageListImages(fileImages), 11, LookupResource(2822));
            SetImageKeyName(GetImageListImages(fileImages), 12, LookupResource(2840));
            SetImageKeyName(GetImageListImages(fileImages), 13, LookupResource(2858));
            SetImageKeyName(GetImageListImages(fileImages), 14, LookupResource(2876));
            SetImageKeyName(GetImageListImages(fileImages), 15, LookupResource(2896));
            SetImageKeyName(GetImageListImages(fileImages), 16, LookupResource(2914));
            SetImageKeyName(GetImageListImages(fileImages), 17, LookupResource(2934));
            SetImageKeyName(GetImageListImages(fileImages), 18, LookupResource(2952));
            SetImageKeyName(GetImageListImages(fileImages), 19, LookupResource(2970));
            SetImageKeyName(GetImageListImages(fileImages), 20, LookupResource(2988));
            SetImageKeyName(GetImageListImages(fileImages), 21, LookupResource(3006));
            SetImageKeyName(GetImageListImages(fileImages), 22, LookupResource(3022));
            SetImageKeyName(GetImageListImages(fileImages), 23, LookupResource(3044));
            SetImageKeyName(GetImageListImages(fileImages), 24, LookupResource(3060));
            SetImageKeyName(GetImageListImages(fileImages), 25, LookupResource(3078));
            SetImageKeyName(GetImageListImages(fileImages), 26, LookupResource(3096));
            SetImageKeyName(GetImageListImages(fileImages), 27, LookupResource(3116));

            SetAllowDrop(statusLabel, true);
            SetAnchor(statusLabel, System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            SetContextMenuStrip(statusLabel, progressBar);
            statusLabel.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            SetForeColor(statusLabel, GetGrayColor());
            SetLocation(statusLabel, new System.Drawing.Point(190, 286));
            SetControlName(statusLabel, LookupResource(3134));
            SetSize(statusLabel, new System.Drawing.Size(470, 70));
            SetTabIndex(statusLabel, 3);
            SetControlText(statusLabel, LookupResource(3150));
            SetLabelTextAlign(statusLabel, System.Drawing.ContentAlignment.MiddleCenter);
            statusLabel.UseCustomForeColor = true;
            BindDragDrop(statusLabel, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            BindDragEnter(statusLabel, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            BindDragLeave(statusLabel, new System.EventHandler(ShrinkStatusFont));
            BindDoubleClick(statusLabel, new System.EventHandler(OnBrowseClick));

            SetMultiselect(FileDialog, true);

            styleManager.Owner = this;
            styleManager.Style = MetroFramework.MetroColorStyle.Teal;

            styleExtender.Theme = MetroFramework.MetroThemeStyle.Light;

            SetAllowDrop(FileListView, true);
            styleExtender.SetApplyMetroTheme(FileListView, true);
            SetBackColor(FileListView, MakeColor(255, 255, 255));
            SetListBorderStyle(FileListView, System.Windows.Forms.BorderStyle.None);
            SetCheckBoxes(FileListView, true);
            AddColumnHeaders(GetColumns(FileListView), new System.Windows.Forms.ColumnHeader[]{
                        clearButton,
                        browseButton});
            SetContextMenuStrip(FileListView, progressBar);
            SetDock(FileListView, System.Windows.Forms.DockStyle.Fill);
            SetForeColor(FileListView, MakeColor(0, 0, 0));
            SetFullRowSelect(FileListView, true);
            SetGroupHeader(firstGroup, LookupResource(1620));
            SetGroupName(firstGroup, LookupResource(1398));
            SetGroupHeader(secondGroup, LookupResource(1646));
            SetGroupName(secondGroup, LookupResource(1422));
            AddGroups(GetListGroups(FileListView), new System.Windows.Forms.ListViewGroup[]{
                        firstGroup,
                        secondGroup});
            SetHeaderStyle(FileListView, System.Windows.Forms.ColumnHeaderStyle.None);
            SetLargeImageList(FileListView, fileImages);
            SetLocation(FileListView, new System.Drawing.Point(20, 143));
            SetControlName(FileListView, LookupResource(3212));
            SetSize(FileListView, new System.Drawing.Size(810, 342));
            SetSmallImageList(FileListView, fileImages);
            SetSorting(FileListView, System.Windows.Forms.SortOrder.Ascending);
            SetTabIndex(FileListView, 12);
            SetTileSize(FileListView, new System.Drawing.Size(250, 50));
            SetCompatibleStateImageBehavior(FileListView, false);
            SetView(FileListView, System.Windows.Forms.View.Details);
            SetVisibility(FileListView, false);
            BindItemChecked(FileListView, new System.Windows.Forms.ItemCheckedEventHandler(OnItemChecked));
            BindDragDrop(FileListView, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            BindDragEnter(FileListView, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            BindDragLeave(FileListView, new System.EventHandler(ShrinkStatusFont));

            SetColumnWidth(clearButton, 640);

            SetColumnTextAlign(browseButton, System.Windows.Forms.HorizontalAlignment.Center);
            SetColumnWidth(browseButton, 160);

            SetBackColor(cancelButton2, MakeColor(255, 255, 255));
            SetDock(cancelButton2, System.Windows.Forms.DockStyle.Fill);
            SetForeColor(cancelButton2, MakeColor(0, 0, 0));
            SetPictureImage(cancelButton2, Easy_Convert.Properties.Resources.BackgroundImage());
            SetLocation(cancelButton2, new System.Drawing.Point(20, 143));
            SetControlName(cancelButton2, LookupResource(3230));
            SetSize(cancelButton2, new System.Drawing.Size(810, 342));
            SetPictureSizeMode(cancelButton2, System.Windows.Forms.PictureBoxSizeMode.StretchImage);
            SetPictureTabIndex(cancelButton2, 7);
            SetPictureTabStop(cancelButton2, false);
            BindDragDrop(cancelButton2, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            BindDragEnter(cancelButton2, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            BindDragLeave(cancelButton2, new System.EventHandler(ShrinkStatusFont));
            BindDoubleClick(cancelButton2, new System.EventHandler(OnBrowseClick));

            SetAllowDrop(this, true);
            SetAutoScaleDimensions(this, new System.Drawing.SizeF(6f, 13f));
            SetAutoScaleMode(this, System.Windows.Forms.AutoScaleMode.Font);
            SetClientSize(this, new System.Drawing.Size(850, 505));
            AddControl(GetControls(this), FileListView);
            AddControl(GetControls(this), statusLabel);
            AddControl(GetControls(this), cancelButton2);
            AddControl(GetControls(this), presetBox);
            SetFormIcon(this, (System.Drawing.Icon)GetResourceObject(resources, LookupResource(3260)));
            SetMaximizeBox(this, false);
            SetMinimumSize(this, new System.Drawing.Size(850, 450));
            SetControlName2(this, LookupResource(3284));
            base.Padding = new System.Windows.Forms.Padding(20, 60, 20, 20);
            base.Resizable = false;
            SetSizeGripStyle(this, System.Windows.Forms.SizeGripStyle.Hide);
            base.Style = MetroFramework.MetroColorStyle.Default;
            SetControlText(this, LookupResource(3302));
            base.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            base.Theme = MetroFramework.MetroThemeStyle.Default;
            BindFormClosing(this, new System.Windows.Forms.FormClosingEventHandler(OnFormClosing));
            BindShown(this, new System.EventHandler(OnFormShown));
            BindControlDragDrop(this, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            BindControlDragEnter(this, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            BindControlDragLeave(this, new System.EventHandler(ShrinkStatusFont));
            ResumeControlLayout(presetBox, false);
            ResumeControlLayout(progressBar, false);
            EndComponentInit(styleManager);
            EndComponentInit(cancelButton2);
            ResumeLayoutNow(this, false);
        }
    }
}
