/*
 * Lays out the main window and updates its file list through dozens of small static helpers. Each
 * helper casts its object arguments to one concrete Windows Forms, file-system or settings type
 * and then sets one property, makes one call or adds one event subscription. The layout helpers
 * come in pairs (SuspendLayout/ResumeLayout and BeginInit/EndInit) that must enclose the property
 * assignments between them. For each file, a JoinedFile instance carries the VideoInfo and a
 * shared ConversionState2, which holds the form and a success flag. An ItemProgress instance pairs
 * that context with a progress bar. When UpdateMatchingItemStatus runs, it detaches the bar, finds
 * the first row whose Tag text equals the video's full path, writes a status text into that row's
 * second column, then hides and disposes the bar.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FFMpegSharp;
using MetroFramework.Forms;

namespace VideoConverter
{
    internal partial class ConverterForm : MetroForm
    {
        /// <summary>
        /// All parameters are typed object and cast inside, so a wrong type fails only at run time
        /// with InvalidCastException. A null target throws NullReferenceException. Here a null
        /// group is accepted and takes the item out of any group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemGroup(object item, object group)
        {
            ((ListViewItem)item).Group = (ListViewGroup)group;
        }

        /// <summary>
        /// Subitem 0 is the item's own text, so the first subitem added to a fresh item lands at
        /// index 1, the slot UpdateMatchingItemStatus later overwrites. Returns the new
        /// ListViewSubItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSubItem(object subItems, object text)
        {
            return ((ListViewItem.ListViewSubItemCollection)subItems).Add((string)text);
        }

        /// <summary>
        /// Returns the absolute path. UpdateMatchingItemStatus finds a row by comparing its Tag's
        /// ToString() with a full path, so a tag holding this exact string is what lets a row be
        /// matched later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFullName(object info)
        {
            return ((FileSystemInfo)info).FullName;
        }

        /// <summary>
        /// Tag accepts any object. The status update skips rows whose tag is null and calls
        /// ToString() on the rest, so an untagged row never receives a conversion result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemTag(object item, object tag)
        {
            ((ListViewItem)item).Tag = tag;
        }

        /// <summary>
        /// Returns the same ListViewItem instance that was passed in. Adding an item that already
        /// belongs to a ListView throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddListItem(object items, object item)
        {
            return ((ListView.ListViewItemCollection)items).Add((ListViewItem)item);
        }

        /// <summary>
        /// Returns a FileInfo[] typed as object, which is empty rather than null when nothing
        /// matches. With SearchOption.AllDirectories it descends into every subfolder. A missing
        /// directory throws DirectoryNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindFiles(object directory, object pattern, SearchOption option)
        {
            return ((DirectoryInfo)directory).GetFiles((string)pattern, option);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlVisible(object control)
        {
            return ((Control)control).Visible;
        }

        /// <summary>
        /// Returns a plain IEnumerator that callers drive with MoveNext and Current, as
        /// UpdateMatchingItemStatus does through its own copy of this helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemEnumerator(object items)
        {
            return ((ListView.ListViewItemCollection)items).GetEnumerator();
        }

        /// <summary>
        /// The key must name a property defined on the settings class, otherwise SettingsBase
        /// throws SettingsPropertyNotFoundException. The new value stays in memory only until
        /// SaveSettings persists it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSetting(object settings, object key, object value)
        {
            ((SettingsBase)settings)[(string)key] = value;
        }

        /// <summary>
        /// Writes all current setting values at once, so a value set with SetSetting is not
        /// persisted unless this runs afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveSettings(object settings)
        {
            ((SettingsBase)settings).Save();
        }

        /// <summary>
        /// Returns the stored value typed as object; callers must cast it, for example to string
        /// before passing it to ParseBool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSetting(object settings, object key)
        {
            return ((SettingsBase)settings)[(string)key];
        }

        /// <summary>
        /// Accepts only "True" or "False" in any letter case, ignoring surrounding white space.
        /// "1", "yes" or an empty string throws FormatException, and null throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ParseBool(object text)
        {
            return bool.Parse((string)text);
        }

        /// <summary>
        /// Each SuspendLayout must be balanced by a ResumeLayout on the same control. Until then,
        /// changes to Dock, Location or Size do not trigger layout passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        /// <summary>
        /// BeginInit defers the component's own setup until EndComponentInit calls EndInit, so the
        /// two calls must enclose its property assignments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginComponentInit(object component)
        {
            ((ISupportInitialize)component).BeginInit();
        }

        /// <summary>
        /// Suspensions nest on a counter. Two SuspendLayout calls need two ResumeLayout calls
        /// before layout runs again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void HoldLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        /// <summary>
        /// Docking and anchoring exclude each other, so setting Dock resets Anchor. Fill makes the
        /// control take whatever space its docked siblings leave.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDock(object control, DockStyle value)
        {
            ((Control)control).Dock = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLocation(object control, Point value)
        {
            ((Control)control).Location = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSize(object control, Size value)
        {
            ((Control)control).Size = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object control, int value)
        {
            ((Control)control).TabIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonFlatStyle(object button, FlatStyle value)
        {
            ((ButtonBase)button).FlatStyle = value;
        }

        /// <summary>
        /// Returns a fixed color for the layout code to hand to SetForeColor or the tool-strip
        /// color setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object control, Color value)
        {
            ((Control)control).ForeColor = value;
        }

        /// <summary>
        /// GetObject returns null when no resource has that name, so a setter such as
        /// SetButtonImage would receive no image rather than an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object resources, object name)
        {
            return ((ResourceManager)resources).GetObject((string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonImage(object button, object image)
        {
            ((ButtonBase)button).Image = (Image)image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextImageRelation(object button, TextImageRelation value)
        {
            ((ButtonBase)button).TextImageRelation = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object button, bool value)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }

        /// <summary>
        /// Every call adds another subscription, so binding the same handler twice makes it run
        /// twice per click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindClick(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownHeight(object comboBox, int value)
        {
            ((ComboBox)comboBox).DropDownHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(object listControl, bool value)
        {
            ((ListControl)listControl).FormattingEnabled = value;
        }

        /// <summary>
        /// With IntegralHeight true, the list part is sized to a whole number of items so that no
        /// row is cut off part-way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIntegralHeight(object comboBox, bool value)
        {
            ((ComboBox)comboBox).IntegralHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemHeight(object comboBox, int value)
        {
            ((ComboBox)comboBox).ItemHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxDropDownItems(object comboBox, int value)
        {
            ((ComboBox)comboBox).MaxDropDownItems = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripBackColor(object toolStrip, Color value)
        {
            ((ToolStrip)toolStrip).BackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripForeColor(object toolStrip, Color value)
        {
            ((ToolStrip)toolStrip).ForeColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolStripItems(object toolStrip)
        {
            return ((ToolStrip)toolStrip).Items;
        }

        /// <summary>
        /// Adds the items in array order, and that order is how they appear on the strip; a null
        /// array throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItems(object items, object range)
        {
            ((ToolStripItemCollection)items).AddRange((ToolStripItem[])range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object item, object name)
        {
            ((ToolStripItem)item).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemSize(object item, Size value)
        {
            ((ToolStripItem)item).Size = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemText(object item, object text)
        {
            ((ToolStripItem)item).Text = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindToolStripItemClick(object item, object handler)
        {
            ((ToolStripItem)item).Click += (EventHandler)handler;
        }

        /// <summary>
        /// DropDownOpening fires just before the submenu appears, so the handler can rebuild the
        /// submenu's items on every opening.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDropDownOpening(object item, object handler)
        {
            ((ToolStripDropDownItem)item).DropDownOpening += (EventHandler)handler;
        }

        /// <summary>
        /// Assigning ImageStream replaces the list's whole image set. SetImageKeyName indexes into
        /// those images, so it has to run after this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageStream(object imageList, object stream)
        {
            ((ImageList)imageList).ImageStream = (ImageListStreamer)stream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageListTransparentColor(object imageList, Color value)
        {
            ((ImageList)imageList).TransparentColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetImageListImages(object imageList)
        {
            return ((ImageList)imageList).Images;
        }

        /// <summary>
        /// The index must refer to an image already loaded from the stream. The key name then lets
        /// items refer to that image by name instead of by position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageKeyName(object images, int index, object name)
        {
            ((ImageList.ImageCollection)images).SetKeyName(index, (string)name);
        }

        /// <summary>
        /// AllowDrop must be true, or the DragEnter and DragDrop handlers bound here never fire.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowDrop(object control, bool value)
        {
            ((Control)control).AllowDrop = value;
        }

        /// <summary>
        /// Anchoring to two opposite edges makes the control stretch as the form resizes. Setting
        /// Anchor resets Dock to None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnchor(object control, AnchorStyles value)
        {
            ((Control)control).Anchor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContextMenuStrip(object control, object menu)
        {
            ((Control)control).ContextMenuStrip = (ContextMenuStrip)menu;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetGrayColor()
        {
            return Color.Gray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelTextAlign(object label, ContentAlignment value)
        {
            ((Label)label).TextAlign = value;
        }

        /// <summary>
        /// Drop events only occur if the DragEnter handler sets a drag effect other than None;
        /// otherwise the cursor shows no-drop and this handler is never reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDragDrop(object control, object handler)
        {
            ((Control)control).DragDrop += (DragEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDragEnter(object control, object handler)
        {
            ((Control)control).DragEnter += (DragEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDragLeave(object control, object handler)
        {
            ((Control)control).DragLeave += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDoubleClick(object control, object handler)
        {
            ((Control)control).DoubleClick += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListBorderStyle(object listView, BorderStyle value)
        {
            ((ListView)listView).BorderStyle = value;
        }

        /// <summary>
        /// With CheckBoxes on, each row gets a check box and toggling it raises the ItemChecked
        /// event bound in BindItemChecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCheckBoxes(object listView, bool value)
        {
            ((ListView)listView).CheckBoxes = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumns(object listView)
        {
            return ((ListView)listView).Columns;
        }

        /// <summary>
        /// Columns are added in array order. The first column shows the item text and the second
        /// shows subitem 1, the cell the status update writes into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnHeaders(object columns, object range)
        {
            ((ListView.ColumnHeaderCollection)columns).AddRange((ColumnHeader[])range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFullRowSelect(object listView, bool value)
        {
            ((ListView)listView).FullRowSelect = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupHeader(object group, object header)
        {
            ((ListViewGroup)group).Header = (string)header;
        }

        /// <summary>
        /// Name is the key for finding the group in the Groups collection, while Header is only the
        /// text shown above the group's rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupName(object group, object name)
        {
            ((ListViewGroup)group).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddGroups(object groups, object range)
        {
            ((ListViewGroupCollection)groups).AddRange((ListViewGroup[])range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHeaderStyle(object listView, ColumnHeaderStyle value)
        {
            ((ListView)listView).HeaderStyle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLargeImageList(object listView, object imageList)
        {
            ((ListView)listView).LargeImageList = (ImageList)imageList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSmallImageList(object listView, object imageList)
        {
            ((ListView)listView).SmallImageList = (ImageList)imageList;
        }

        /// <summary>
        /// Any value other than None orders rows by their item text, so row order may differ from
        /// the order in which files were added. This is one reason the status update finds rows by
        /// Tag rather than by position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSorting(object listView, SortOrder value)
        {
            ((ListView)listView).Sorting = value;
        }

        /// <summary>
        /// TileSize only takes effect while View is Tile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTileSize(object listView, Size value)
        {
            ((ListView)listView).TileSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCompatibleStateImageBehavior(object listView, bool value)
        {
            ((ListView)listView).UseCompatibleStateImageBehavior = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetView(object listView, View value)
        {
            ((ListView)listView).View = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindItemChecked(object listView, object handler)
        {
            ((ListView)listView).ItemChecked += (ItemCheckedEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnWidth(object column, int value)
        {
            ((ColumnHeader)column).Width = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnTextAlign(object column, HorizontalAlignment value)
        {
            ((ColumnHeader)column).TextAlign = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPictureImage(object pictureBox, object image)
        {
            ((PictureBox)pictureBox).Image = (Image)image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPictureSizeMode(object pictureBox, PictureBoxSizeMode value)
        {
            ((PictureBox)pictureBox).SizeMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPictureTabIndex(object pictureBox, int value)
        {
            ((PictureBox)pictureBox).TabIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPictureTabStop(object pictureBox, bool value)
        {
            ((PictureBox)pictureBox).TabStop = value;
        }

        /// <summary>
        /// At run time the form scales by the ratio of the current font or DPI to these design
        /// values. For example, with Font mode and 6x13 here, a 9x20 font scales widths by 1.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object container, SizeF value)
        {
            ((ContainerControl)container).AutoScaleDimensions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object container, AutoScaleMode value)
        {
            ((ContainerControl)container).AutoScaleMode = value;
        }

        /// <summary>
        /// ClientSize excludes the borders and the title bar, so the outer window ends up larger
        /// than this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormIcon(object form, object icon)
        {
            ((Form)form).Icon = (Icon)icon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaximizeBox(object form, bool value)
        {
            ((Form)form).MaximizeBox = value;
        }

        /// <summary>
        /// MinimumSize stops the user from shrinking the window below this size, which keeps
        /// anchored children from collapsing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimumSize(object control, Size value)
        {
            ((Control)control).MinimumSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName2(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSizeGripStyle(object form, SizeGripStyle value)
        {
            ((Form)form).SizeGripStyle = value;
        }

        /// <summary>
        /// The handler can set e.Cancel to true to keep the form open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindFormClosing(object form, object handler)
        {
            ((Form)form).FormClosing += (FormClosingEventHandler)handler;
        }

        /// <summary>
        /// Shown fires only once, the first time the form is displayed, and after Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindShown(object form, object handler)
        {
            ((Form)form).Shown += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindControlDragDrop(object control, object handler)
        {
            ((Control)control).DragDrop += (DragEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindControlDragEnter(object control, object handler)
        {
            ((Control)control).DragEnter += (DragEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindControlDragLeave(object control, object handler)
        {
            ((Control)control).DragLeave += (EventHandler)handler;
        }

        /// <summary>
        /// Passing true runs any pending layout immediately. Passing false only lifts this
        /// suspension and leaves the layout until the next pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndComponentInit(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeLayoutNow(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Ties one file's progress bar to its conversion context so that, once the conversion
        /// ends, the bar can be taken off the list and the file's row updated.
        /// </summary>
        private sealed class ItemProgress
        {
            /// <summary>
            /// The bar is placed inside the file list's own Controls collection;
            /// UpdateMatchingItemStatus removes, hides and disposes it, so it cannot be reused
            /// afterwards.
            /// </summary>
            public MetroFramework.Controls.MetroProgressBar progress;
            /// <summary>
            /// Gives access to the converted file's VideoInfo and to the shared state that holds
            /// the form and the success flag. It must be assigned before UpdateMatchingItemStatus
            /// runs, or that method throws NullReferenceException.
            /// </summary>
            public ConverterForm.JoinedFile Context;

            /// <summary>
            /// EnsureInitialized runs before oj receives the new instance. Both fields stay null
            /// until a caller assigns them.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ItemProgress()
            {
                EnsureInitialized();
                oj(this);
            }

            /// <summary>
            /// Expects Context, its State, State.Form and video all to be set. If no row matches,
            /// no text changes, but the bar is still removed and disposed. If several rows carry
            /// the same path, only the first is updated.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void UpdateMatchingItemStatus()
            {
                // The bar is detached first, so it leaves the list even when no row matches.
                RemoveChildControl(GetChildControls(this.Context.State.Form.FileListView), (object)this.progress);
                // A hand-written foreach: the items are walked by index order and the enumerator
                // is released in the finally block below.
                IEnumerator enumerator = (IEnumerator)GetItemsEnumerator(GetListItems(this.Context.State.Form.FileListView));
                try
                {
                    while (MoveNextItem(enumerator))
                    {
                        ListViewItem listViewItem = (ListViewItem)GetCurrent(enumerator);
                        // Rows without a tag cannot be matched, and skipping them avoids calling
                        // ToString() on null.
                        if (GetItemTag(listViewItem) == null)
                            continue;
                        // Matching is an exact, case-sensitive comparison, so "C:\Clip.mp4" and
                        // "c:\clip.mp4" count as different files.
                        if (!IsSameText(GetItemTag(listViewItem).ToString(), this.Context.video.FullName))
                            continue;
                        // Index 1 is the second column. The text shown comes from id 5858 when the
                        // shared success flag is true and from id 5842 otherwise.
                        SetSubItemText(GetSubItemAt(GetSubItems(listViewItem), 1), this.Context.State.success ? GetLocalizedText(5858) : GetLocalizedText(5842));
                        // Stops at the first match, so a duplicate row with the same path keeps
                        // its old text.
                        break;
                    }
                }
                finally
                {
                    // Disposes the enumerator only when it implements IDisposable, which is what a
                    // compiled foreach does.
                    IDisposable disposable = (object)enumerator as IDisposable;
                    if (disposable != null)
                    {
                        DisposeEnumerator(disposable);
                    }
                }
                // Hidden before disposal so that the bar does not stay visible during teardown.
                SetControlVisible(this.progress, false);
                DisposeComponent(this.progress);
            }

            /// <summary>
            /// Both nested classes call this as the first step of their constructors.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void EnsureInitialized()
            {
                AppHost.Bootstrapper.Initialize();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetChildControls(object control)
            {
                return ((Control)control).Controls;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RemoveChildControl(object controls, object control)
            {
                ((Control.ControlCollection)controls).Remove((Control)control);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetListItems(object listView)
            {
                return ((ListView)listView).Items;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetItemsEnumerator(object items)
            {
                return ((ListView.ListViewItemCollection)items).GetEnumerator();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetCurrent(object enumerator)
            {
                return ((IEnumerator)enumerator).Current;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetItemTag(object item)
            {
                return ((ListViewItem)item).Tag;
            }

            /// <summary>
            /// String == compares ordinally and is case-sensitive; two nulls count as equal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsSameText(object first, object second)
            {
                return (string)first == (string)second;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetSubItems(object item)
            {
                return ((ListViewItem)item).SubItems;
            }

            /// <summary>
            /// Throws ArgumentOutOfRangeException when the row has fewer than index + 1 subitems,
            /// for instance when index is 1 and the row has only its own text.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetSubItemAt(object subItems, int index)
            {
                return ((ListViewItem.ListViewSubItemCollection)subItems)[index];
            }

            /// <summary>
            /// Returns the text for a numeric id as object; UpdateMatchingItemStatus passes 5858 or
            /// 5842.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetLocalizedText(int id)
            {
                return Localization.ResourceLookup.GetString(id);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetSubItemText(object subItem, object text)
            {
                ((ListViewItem.ListViewSubItem)subItem).Text = (string)text;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MoveNextItem(object enumerator)
            {
                return ((IEnumerator)enumerator).MoveNext();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DisposeEnumerator(object disposable)
            {
                ((IDisposable)disposable).Dispose();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetControlVisible(object control, bool visible)
            {
                ((Control)control).Visible = visible;
            }

            /// <summary>
            /// Releases the bar's window handle. After this the bar cannot be shown again.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DisposeComponent(object component)
            {
                ((Component)component).Dispose();
            }
        }

        private sealed partial class JoinedFile
        {
            /// <summary>
            /// The converted file. Its FullName is the key used to find the file's row in the list.
            /// </summary>
            public VideoInfo video;
            /// <summary>
            /// Shared between the ItemProgress instances that point to this context. It supplies
            /// the form whose list is updated and the success flag that picks the status text.
            /// </summary>
            public ConversionState2 State;

            /// <summary>
            /// EnsureInitialized runs before pf receives the new instance. video and State stay
            /// null until a caller assigns them.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public JoinedFile()
            {
                EnsureInitialized();
                pf(this);
            }

            /// <summary>
            /// Same bootstrap call as ItemProgress.EnsureInitialized, kept separate so that each
            /// class can run it before its own setup.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void EnsureInitialized()
            {
                AppHost.Bootstrapper.Initialize();
            }
        }
    }
}
