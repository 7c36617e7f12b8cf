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
            resources = new System.ComponentModel.ComponentResourceManager(he(hd(33554436)));
            firstGroup = new System.Windows.Forms.ListViewGroup(fs(1620), System.Windows.Forms.HorizontalAlignment.Left);
            secondGroup = new System.Windows.Forms.ListViewGroup(fs(1646), System.Windows.Forms.HorizontalAlignment.Left);
            presetBox = new MetroFramework.Controls.MetroPanel();
            helpLink = new System.Windows.Forms.Button();
            codecLabel = new System.Windows.Forms.Button();
            fpsLabel = new System.Windows.Forms.Button();
            sizeLabel2 = new System.Windows.Forms.Button();
            bitrateLabel = new System.Windows.Forms.Button();
            durationLabel2 = new System.Windows.Forms.Button();
            footerLabel = new System.Windows.Forms.Button();
            StartButton = new System.Windows.Forms.Button();
            outputPathBox = new MetroFramework.Controls.MetroComboBox();
            audioBox = new System.Windows.Forms.Button();
            durationLabel = new System.Windows.Forms.Button();
            outputNameBox = new System.Windows.Forms.Button();
            progressBar = new MetroFramework.Controls.MetroContextMenu(disposableResource);
            openButton = new System.Windows.Forms.ToolStripMenuItem();
            convertButton = new System.Windows.Forms.ToolStripMenuItem();
            frameRateBox = new System.Windows.Forms.ToolStripMenuItem();
            startTimeBox = new System.Windows.Forms.ToolStripMenuItem();
            cancelButton = new System.Windows.Forms.ToolStripSeparator();
            removeButton = new System.Windows.Forms.ToolStripMenuItem();
            menuStrip = new System.Windows.Forms.ToolStripMenuItem();
            mainPanel = new System.Windows.Forms.ToolStripMenuItem();
            bitrateBox = new System.Windows.Forms.ToolStripMenuItem();
            tabControl = new System.Windows.Forms.ToolStripMenuItem();
            infoLabel = new System.Windows.Forms.ToolStripMenuItem();
            sizeLabel = new System.Windows.Forms.ImageList(disposableResource);
            statusLabel = new MetroFramework.Controls.MetroLabel();
            FileDialog = new System.Windows.Forms.OpenFileDialog();
            styleManager = new MetroFramework.Components.MetroStyleManager(disposableResource);
            endTimeBox = new System.Windows.Forms.FolderBrowserDialog();
            styleExtender = new MetroFramework.Components.MetroStyleExtender(disposableResource);
            FileListView = new ResultListView();
            clearButton = new System.Windows.Forms.ColumnHeader();
            browseButton = new System.Windows.Forms.ColumnHeader();
            cancelButton2 = new System.Windows.Forms.PictureBox();
            lc(presetBox);
            lc(progressBar);
            ld(styleManager);
            ld(cancelButton2);
            le(this);

            kf(iu(presetBox), helpLink);
            kf(iu(presetBox), codecLabel);
            kf(iu(presetBox), fpsLabel);
            kf(iu(presetBox), sizeLabel2);
            kf(iu(presetBox), bitrateLabel);
            kf(iu(presetBox), durationLabel2);
            kf(iu(presetBox), footerLabel);
            kf(iu(presetBox), StartButton);
            kf(iu(presetBox), outputPathBox);
            kf(iu(presetBox), audioBox);
            kf(iu(presetBox), durationLabel);
            kf(iu(presetBox), outputNameBox);
            lf(presetBox, System.Windows.Forms.DockStyle.Top);
            presetBox.HorizontalScrollbarBarColor = true;
            presetBox.HorizontalScrollbarHighlightOnWheel = false;
            presetBox.HorizontalScrollbarSize = 10;
            lg(presetBox, new System.Drawing.Point(20, 60));
            kd(presetBox, fs(1672));
            lh(presetBox, new System.Drawing.Size(810, 83));
            li(presetBox, 6);
            presetBox.VerticalScrollbarBarColor = true;
            presetBox.VerticalScrollbarHighlightOnWheel = false;
            presetBox.VerticalScrollbarSize = 10;
            kl(presetBox, false);

            fz(helpLink, fy(0, 122, 204));
            lj(helpLink, System.Windows.Forms.FlatStyle.Flat);
            ll(helpLink, lk());
            ln(helpLink, (System.Drawing.Image)lm(resources, fs(1702)));
            lg(helpLink, new System.Drawing.Point(504, 5));
            kd(helpLink, fs(1740));
            lh(helpLink, new System.Drawing.Size(120, 27));
            li(helpLink, 4);
            gw(helpLink, fs(1766));
            lo(helpLink, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(helpLink, false);
            lq(helpLink, new System.EventHandler(ApplySettings));

            fz(codecLabel, fy(0, 122, 204));
            lj(codecLabel, System.Windows.Forms.FlatStyle.Flat);
            ll(codecLabel, lk());
            lg(codecLabel, new System.Drawing.Point(504, 43));
            kd(codecLabel, fs(1786));
            lh(codecLabel, new System.Drawing.Size(120, 27));
            li(codecLabel, 9);
            gw(codecLabel, fs(1806));
            lo(codecLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(codecLabel, false);
            lq(codecLabel, new System.EventHandler(OnDeleteClick));

            fz(fpsLabel, fy(0, 122, 204));
            lj(fpsLabel, System.Windows.Forms.FlatStyle.Flat);
            ll(fpsLabel, lk());
            lg(fpsLabel, new System.Drawing.Point(252, 44));
            kd(fpsLabel, fs(1820));
            lh(fpsLabel, new System.Drawing.Size(120, 27));
            li(fpsLabel, 7);
            gw(fpsLabel, fs(1836));
            lo(fpsLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(fpsLabel, false);
            lq(fpsLabel, new System.EventHandler(OnPropertiesClick));

            fz(sizeLabel2, fy(0, 122, 204));
            lj(sizeLabel2, System.Windows.Forms.FlatStyle.Flat);
            ll(sizeLabel2, lk());
            lg(sizeLabel2, new System.Drawing.Point(126, 44));
            kd(sizeLabel2, fs(1846));
            lh(sizeLabel2, new System.Drawing.Size(120, 27));
            li(sizeLabel2, 6);
            gw(sizeLabel2, fs(1870));
            lo(sizeLabel2, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(sizeLabel2, false);
            lq(sizeLabel2, new System.EventHandler(OnBrowseOutputClick));

            fz(bitrateLabel, fy(0, 122, 204));
            lj(bitrateLabel, System.Windows.Forms.FlatStyle.Flat);
            ll(bitrateLabel, lk());
            lg(bitrateLabel, new System.Drawing.Point(378, 44));
            kd(bitrateLabel, fs(1900));
            lh(bitrateLabel, new System.Drawing.Size(120, 27));
            li(bitrateLabel, 8);
            gw(bitrateLabel, fs(1920));
            lo(bitrateLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(bitrateLabel, false);
            lq(bitrateLabel, new System.EventHandler(OnSaveListClick));

            fz(durationLabel2, fy(0, 122, 204));
            lj(durationLabel2, System.Windows.Forms.FlatStyle.Flat);
            ll(durationLabel2, lk());
            lg(durationLabel2, new System.Drawing.Point(0, 44));
            kd(durationLabel2, fs(1934));
            lh(durationLabel2, new System.Drawing.Size(120, 27));
            li(durationLabel2, 5);
            gw(durationLabel2, fs(1952));
            lo(durationLabel2, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(durationLabel2, false);
            lq(durationLabel2, new System.EventHandler(OnSelectionCopy));

            fz(footerLabel, fy(0, 122, 204));
            lj(footerLabel, System.Windows.Forms.FlatStyle.Flat);
            ll(footerLabel, lk());
            ln(footerLabel, Easy_Convert.Properties.Resources.abs());
            lg(footerLabel, new System.Drawing.Point(378, 5));
            kd(footerLabel, fs(1980));
            lh(footerLabel, new System.Drawing.Size(120, 27));
            li(footerLabel, 3);
            gw(footerLabel, fs(1998));
            lo(footerLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(footerLabel, false);
            lq(footerLabel, new System.EventHandler(OnCutClick));

            fz(StartButton, fy(0, 122, 204));
            iq(StartButton, false);
            lj(StartButton, System.Windows.Forms.FlatStyle.Flat);
            ll(StartButton, lk());
            lg(StartButton, new System.Drawing.Point(630, 44));
            kd(StartButton, fs(2010));
            lh(StartButton, new System.Drawing.Size(169, 27));
            li(StartButton, 11);
            gw(StartButton, fs(2034));
            lo(StartButton, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(StartButton, false);
            lq(StartButton, new System.EventHandler(OnSetOutputPathClick));

            lr(outputPathBox, 100);
            ls(outputPathBox, true);
            lt(outputPathBox, false);
            lu(outputPathBox, 23);
            lg(outputPathBox, new System.Drawing.Point(630, 5));
            lv(outputPathBox, 4);
            kd(outputPathBox, fs(2052));
            lh(outputPathBox, new System.Drawing.Size(169, 29));
            li(outputPathBox, 10);
            outputPathBox.UseSelectable = true;

            fz(audioBox, fy(0, 122, 204));
            lj(audioBox, System.Windows.Forms.FlatStyle.Flat);
            ll(audioBox, lk());
            ln(audioBox, Easy_Convert.Properties.Resources.abo());
            lg(audioBox, new System.Drawing.Point(252, 5));
            kd(audioBox, fs(2080));
            lh(audioBox, new System.Drawing.Size(120, 27));
            li(audioBox, 2);
            gw(audioBox, fs(2100));
            lo(audioBox, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(audioBox, false);
            lq(audioBox, new System.EventHandler(OnExportClick));

            fz(durationLabel, fy(0, 122, 204));
            lj(durationLabel, System.Windows.Forms.FlatStyle.Flat);
            ll(durationLabel, lk());
            ln(durationLabel, Easy_Convert.Properties.Resources.abq());
            lg(durationLabel, new System.Drawing.Point(126, 5));
            kd(durationLabel, fs(2124));
            lh(durationLabel, new System.Drawing.Size(120, 27));
            li(durationLabel, 1);
            gw(durationLabel, fs(2146));
            lo(durationLabel, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(durationLabel, false);
            lq(durationLabel, new System.EventHandler(OnMoveDownClick));

            fz(outputNameBox, fy(0, 122, 204));
            lj(outputNameBox, System.Windows.Forms.FlatStyle.Flat);
            ll(outputNameBox, lk());
            ln(outputNameBox, (System.Drawing.Image)lm(resources, fs(2162)));
            lg(outputNameBox, new System.Drawing.Point(0, 5));
            kd(outputNameBox, fs(2190));
            lh(outputNameBox, new System.Drawing.Size(120, 27));
            li(outputNameBox, 0);
            gw(outputNameBox, fs(2206));
            lo(outputNameBox, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            lp(outputNameBox, false);
            lq(outputNameBox, new System.EventHandler(OnBrowseClick));

            lw(progressBar, fy(255, 255, 255));
            lx(progressBar, fy(0, 0, 0));
            lz(ly(progressBar), new System.Windows.Forms.ToolStripItem[]{
                        openButton,
                        convertButton,
                        frameRateBox,
                        startTimeBox,
                        cancelButton,
                        removeButton,
                        menuStrip,
                        mainPanel,
                        bitrateBox,
                        tabControl,
                        infoLabel});
            kd(progressBar, fs(2224));
            lh(progressBar, new System.Drawing.Size(151, 230));

            ma(openButton, fs(2244));
            mb(openButton, new System.Drawing.Size(150, 22));
            mc(openButton, fs(2262));
            md(openButton, new System.EventHandler(OnBrowseClick));

            ma(convertButton, fs(2290));
            mb(convertButton, new System.Drawing.Size(150, 22));
            mc(convertButton, fs(2146));
            md(convertButton, new System.EventHandler(OnRefreshClick));

            ma(frameRateBox, fs(2314));
            mb(frameRateBox, new System.Drawing.Size(150, 22));
            mc(frameRateBox, fs(2336));
            md(frameRateBox, new System.EventHandler(OnExportClick));

            ma(startTimeBox, fs(2350));
            mb(startTimeBox, new System.Drawing.Size(150, 22));
            mc(startTimeBox, fs(1998));
            md(startTimeBox, new System.EventHandler(CopyItemsToArray));

            ma(cancelButton, fs(2370));
            mb(cancelButton, new System.Drawing.Size(147, 6));

            ma(removeButton, fs(2394));
            mb(removeButton, new System.Drawing.Size(150, 22));
            mc(removeButton, fs(2420));
            me(removeButton, new System.EventHandler(OnSelectionChanged));

            ma(menuStrip, fs(2444));
            mb(menuStrip, new System.Drawing.Size(150, 22));
            mc(menuStrip, fs(2464));
            md(menuStrip, new System.EventHandler(OnClearClick));

            ma(mainPanel, fs(2492));
            mb(mainPanel, new System.Drawing.Size(150, 22));
            mc(mainPanel, fs(1870));
            md(mainPanel, new System.EventHandler(OnConvertClick));

            ma(bitrateBox, fs(2518));
            mb(bitrateBox, new System.Drawing.Size(150, 22));
            mc(bitrateBox, fs(1920));
            md(bitrateBox, new System.EventHandler(OnSelectAllClick));

            ma(tabControl, fs(2540));
            mb(tabControl, new System.Drawing.Size(150, 22));
            mc(tabControl, fs(1806));
            md(tabControl, new System.EventHandler(OnTrimClick));

            ma(infoLabel, fs(2562));
            mb(infoLabel, new System.Drawing.Size(150, 22));
            mc(infoLabel, fs(1836));
            md(infoLabel, new System.EventHandler(OnRemoveClick));

            mf(sizeLabel, (System.Windows.Forms.ImageListStreamer)lm(resources, fs(2580)));
            mh(sizeLabel, mg());
            mj(mi(sizeLabel), 0, fs(2620));
            mj(mi(sizeLabel), 1, fs(2638));
            mj(mi(sizeLabel), 2, fs(2658));
            mj(mi(sizeLabel), 3, fs(2676));
            mj(mi(sizeLabel), 4, fs(2694));
            mj(mi(sizeLabel), 5, fs(2712));
            mj(mi(sizeLabel), 6, fs(2732));
            mj(mi(sizeLabel), 7, fs(2750));
            mj(mi(sizeLabel), 8, fs(2768));
            mj(mi(sizeLabel), 9, fs(2786));
            mj(mi(sizeLabel), 10, fs(2804));
            mj(mi(sizeLabel), 11, fs(2822));
            mj(mi(sizeLabel), 12, fs(2840));
            mj(mi(sizeLabel), 13, fs(2858));
            mj(mi(sizeLabel), 14, fs(2876));
            mj(mi(sizeLabel), 15, fs(2896));
            mj(mi(sizeLabel), 16, fs(2914));
            mj(mi(sizeLabel), 17, fs(2934));
            mj(mi(sizeLabel), 18, fs(2952));
            mj(mi(sizeLabel), 19, fs(2970));
            mj(mi(sizeLabel), 20, fs(2988));
            mj(mi(sizeLabel), 21, fs(3006));
            mj(mi(sizeLabel), 22, fs(3022));
            mj(mi(sizeLabel), 23, fs(3044));
            mj(mi(sizeLabel), 24, fs(3060));
            mj(mi(sizeLabel), 25, fs(3078));
            mj(mi(sizeLabel), 26, fs(3096));
            mj(mi(sizeLabel), 27, fs(3116));

            mk(statusLabel, true);
            ml(statusLabel, System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            mm(statusLabel, progressBar);
            statusLabel.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            ll(statusLabel, mn());
            lg(statusLabel, new System.Drawing.Point(190, 286));
            kd(statusLabel, fs(3134));
            lh(statusLabel, new System.Drawing.Size(470, 70));
            li(statusLabel, 3);
            gw(statusLabel, fs(3150));
            mo(statusLabel, System.Drawing.ContentAlignment.MiddleCenter);
            statusLabel.UseCustomForeColor = true;
            mp(statusLabel, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            mq(statusLabel, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            mr(statusLabel, new System.EventHandler(ShrinkStatusFont));
            ms(statusLabel, new System.EventHandler(OnBrowseClick));

            gr(FileDialog, true);

            styleManager.Owner = this;
            styleManager.Style = MetroFramework.MetroColorStyle.Teal;

            styleExtender.Theme = MetroFramework.MetroThemeStyle.Light;

            mk(FileListView, true);
            styleExtender.SetApplyMetroTheme(FileListView, true);
            fz(FileListView, fy(255, 255, 255));
            mt(FileListView, System.Windows.Forms.BorderStyle.None);
            mu(FileListView, true);
            mw(mv(FileListView), new System.Windows.Forms.ColumnHeader[]{
                        clearButton,
                        browseButton});
            mm(FileListView, progressBar);
            lf(FileListView, System.Windows.Forms.DockStyle.Fill);
            ll(FileListView, fy(0, 0, 0));
            mx(FileListView, true);
            my(firstGroup, fs(1620));
            mz(firstGroup, fs(1398));
            my(secondGroup, fs(1646));
            mz(secondGroup, fs(1422));
            na(ko(FileListView), new System.Windows.Forms.ListViewGroup[]{
                        firstGroup,
                        secondGroup});
            nb(FileListView, System.Windows.Forms.ColumnHeaderStyle.None);
            nc(FileListView, sizeLabel);
            lg(FileListView, new System.Drawing.Point(20, 143));
            kd(FileListView, fs(3212));
            lh(FileListView, new System.Drawing.Size(810, 342));
            nd(FileListView, sizeLabel);
            ne(FileListView, System.Windows.Forms.SortOrder.Ascending);
            li(FileListView, 12);
            nf(FileListView, new System.Drawing.Size(250, 50));
            ng(FileListView, false);
            nh(FileListView, System.Windows.Forms.View.Details);
            kl(FileListView, false);
            ni(FileListView, new System.Windows.Forms.ItemCheckedEventHandler(OnItemChecked));
            mp(FileListView, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            mq(FileListView, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            mr(FileListView, new System.EventHandler(ShrinkStatusFont));

            nj(clearButton, 640);

            nk(browseButton, System.Windows.Forms.HorizontalAlignment.Center);
            nj(browseButton, 160);

            fz(cancelButton2, fy(255, 255, 255));
            lf(cancelButton2, System.Windows.Forms.DockStyle.Fill);
            ll(cancelButton2, fy(0, 0, 0));
            nl(cancelButton2, Easy_Convert.Properties.Resources.abn());
            lg(cancelButton2, new System.Drawing.Point(20, 143));
            kd(cancelButton2, fs(3230));
            lh(cancelButton2, new System.Drawing.Size(810, 342));
            nm(cancelButton2, System.Windows.Forms.PictureBoxSizeMode.StretchImage);
            nn(cancelButton2, 7);
            no(cancelButton2, false);
            mp(cancelButton2, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            mq(cancelButton2, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            mr(cancelButton2, new System.EventHandler(ShrinkStatusFont));
            ms(cancelButton2, new System.EventHandler(OnBrowseClick));

            mk(this, true);
            np(this, new System.Drawing.SizeF(6f, 13f));
            nq(this, System.Windows.Forms.AutoScaleMode.Font);
            nr(this, new System.Drawing.Size(850, 505));
            kf(ns(this), FileListView);
            kf(ns(this), statusLabel);
            kf(ns(this), cancelButton2);
            kf(ns(this), presetBox);
            nt(this, (System.Drawing.Icon)lm(resources, fs(3260)));
            nu(this, false);
            nv(this, new System.Drawing.Size(850, 450));
            nw(this, fs(3284));
            base.Padding = new System.Windows.Forms.Padding(20, 60, 20, 20);
            base.Resizable = false;
            nx(this, System.Windows.Forms.SizeGripStyle.Hide);
            base.Style = MetroFramework.MetroColorStyle.Default;
            gw(this, fs(3302));
            base.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            base.Theme = MetroFramework.MetroThemeStyle.Default;
            ny(this, new System.Windows.Forms.FormClosingEventHandler(OnFormClosing));
            nz(this, new System.EventHandler(OnStartClick));
            oa(this, new System.Windows.Forms.DragEventHandler(OnFileDragDrop));
            ob(this, new System.Windows.Forms.DragEventHandler(OnFileDragEnter));
            oc(this, new System.EventHandler(ShrinkStatusFont));
            od(presetBox, false);
            od(progressBar, false);
            oe(styleManager);
            oe(cancelButton2);
            of(this, false);
        }
    }
}
