/*
 * Gives the converter's main window a set of static one-step wrappers. Each takes and returns
 * plain objects, casts them to the real Windows Forms, file, string, version, thread or web type,
 * and forwards a single framework call. The static constructor runs once, before any member of the
 * class is first used. It runs the bootstrapper, then loads two resource texts by numeric id and
 * joins them into a third, so all three filter texts are ready before any dialog is built. No
 * other member keeps state. A wrong argument type throws InvalidCastException, and a null receiver
 * throws NullReferenceException.
 */
using AppHost;

using FFMpegSharp;
using FFMpegSharp.FFMPEG;

using Localization;

using MetroFramework.Forms;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace VideoConverter
{
    internal partial class ConverterForm : MetroForm
    {
        /// <summary>
        /// Runs once, before the first use of the class, with the bootstrapper call ahead of both
        /// resource lookups. If anything here throws, every later use of the type fails with
        /// TypeInitializationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ConverterForm()
        {
            InitializeAgent();
            // Each id goes straight to the resource lookup, and the text is kept as a string.
            ExtensionsPrimary = (string)LookupResource(3330);
            AudioFilter = (string)LookupResource(3576);
            // Joins the two texts with nothing between them, so "A" and "B" give "AB"; any filter
            // separator must already be in the texts. A null text counts as empty in Concat.
            DirectoryFilter = (string)ConcatStrings(ExtensionsPrimary, AudioFilter);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeAgent()
        {
            Bootstrapper.Initialize();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpecialFolderPath(Environment.SpecialFolder folder)
        {
            // An undefined enum value makes GetFolderPath throw ArgumentException; the path comes
            // back typed as object.
            return Environment.GetFolderPath(folder);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LookupResource(int id)
        {
            return ResourceLookup.GetString(id);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            // Concat treats a null argument as empty, so ConcatStrings(null, "x") gives "x".
            return string.Concat((string)first, (string)second);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetControlHandle(object control)
        {
            // Reading Handle forces the native window to be created if it does not exist yet.
            return ((Control)control).Handle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOsVersion()
        {
            return Environment.OSVersion;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVersionOf(object system)
        {
            // Pairs with GetOsVersion: GetVersionOf(GetOsVersion()) yields the running system's
            // Version, ready for IsVersionAtLeast.
            return ((OperatingSystem)system).Version;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsVersionAtLeast(object version, object minimum)
        {
            // Compares major, minor, build and revision in turn, so 6.1.7601 >= 6.1 is true.
            // Comparing 6.1 with 6.1.0 shows that an unset build counts below zero.
            return (Version)version >= (Version)minimum;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color MakeColor(int red, int green, int blue)
        {
            // Alpha is fixed at 255, so the colour is always opaque; any component outside 0 to
            // 255 throws ArgumentException.
            return Color.FromArgb(red, green, blue);
        }
        /// <summary>
        /// Sets BackColor on any Control; the new colour takes effect on the next paint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object text, object separators)
        {
            // Adjacent separators give empty entries, so "a,,b" split on ',' gives three parts; a
            // null or empty separator array splits on white space.
            return ((string)text).Split((char[])separators);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDropDownItems(object item)
        {
            // Returns the live collection, so items added through AddMenuItem appear in the menu
            // at once.
            return ((ToolStripDropDownItem)item).DropDownItems;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddMenuItem(object items, object text)
        {
            // Returns the ToolStripItem that Add creates, so the caller can set more on it.
            return ((ToolStripItemCollection)items).Add((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveChars(object text, int startIndex, int count)
        {
            // Removes count characters from startIndex, so "abc" with (0, 1) gives "bc"; a range
            // past the end throws ArgumentOutOfRangeException.
            return ((string)text).Remove(startIndex, count);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToUpperText(object text)
        {
            // Uses the current culture's casing rules.
            return ((string)text).ToUpper();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddMenuItemWithImage(object items, object text, object image, object onClick)
        {
            // The handler is attached to the new item's Click event, and the created item is
            // returned.
            return ((ToolStripItemCollection)items).Add((string)text, (Image)image, (EventHandler)onClick);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComboItems(object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddComboItem(object items, object item)
        {
            // Returns the index the item landed at; in a sorted ComboBox that is its sorted place,
            // not the end.
            return ((ComboBox.ObjectCollection)items).Add(item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            // Returns true whatever the state; AlwaysFalse below returns false the same way.
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCheckedItems(object listView)
        {
            // A live view: its contents and count follow the user's check marks as they change.
            return ((ListView)listView).CheckedItems;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCheckedCount(object items)
        {
            return ((ListView.CheckedListViewItemCollection)items).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Blocks until the box closes and returns the button that was pressed.
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCheckedItemAt(object items, int index)
        {
            // The index counts checked items only, so with list items 1 and 3 checked, index 1
            // returns list item 3.
            return ((ListView.CheckedListViewItemCollection)items)[index];
        }
        /// <summary>
        /// The destination must have room for Count items from index on, or CopyTo throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyCheckedItems(object items, object destination, int index)
        {
            ((ListView.CheckedListViewItemCollection)items).CopyTo((Array)destination, index);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogTitle(object dialog, object title)
        {
            ((FileDialog)dialog).Title = (string)title;
        }
        /// <summary>
        /// Filter text must alternate description and pattern with '|', as in "Video|*.mp4"; a
        /// malformed text throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogFilter(object dialog, object filter)
        {
            ((FileDialog)dialog).Filter = (string)filter;
        }
        /// <summary>
        /// Only an OpenFileDialog has Multiselect; a SaveFileDialog passed here fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultiselect(object dialog, bool value)
        {
            ((OpenFileDialog)dialog).Multiselect = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogFileName(object dialog, object fileName)
        {
            ((FileDialog)dialog).FileName = (string)fileName;
        }
        /// <summary>
        /// Shows the dialog modally over owner and returns OK or Cancel once it closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult RunDialog(object dialog, object owner)
        {
            return ((CommonDialog)dialog).ShowDialog((IWin32Window)owner);
        }
        /// <summary>
        /// With Multiselect on this holds every chosen path; otherwise it holds the single
        /// FileName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDialogFileNames(object dialog)
        {
            return ((FileDialog)dialog).FileNames;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDialogFileName(object dialog)
        {
            return ((FileDialog)dialog).FileName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }
        /// <summary>
        /// -1 clears the selection; any other index outside the items throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedIndex(object control, int index)
        {
            ((ListControl)control).SelectedIndex = index;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChecked(object checkBox, bool value)
        {
            ((CheckBox)checkBox).Checked = value;
        }
        /// <summary>
        /// Shows the form modally; a form closed after ShowDialog is hidden, not disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult RunFormDialog(object form, object owner)
        {
            return ((Form)form).ShowDialog((IWin32Window)owner);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }
        /// <summary>
        /// Case-sensitive and culture-aware, so "clip.MP4" does not end with ".mp4"; lowercase both
        /// sides with ToLowerText first for a case-free test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndsWithText(object text, object suffix)
        {
            return ((string)text).EndsWith((string)suffix);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedIndex(object control)
        {
            return ((ListControl)control).SelectedIndex;
        }
        /// <summary>
        /// Passes the int token on and returns the handle it gets; ToType then turns that handle
        /// into a Type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return k.TypeHandleResolver.Resolve(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ToType(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }
        /// <summary>
        /// Matches names case-sensitively and also accepts numeric or comma-joined flag text; no
        /// match throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParseEnum(Type enumType, object value)
        {
            return Enum.Parse(enumType, (string)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsChecked(object checkBox)
        {
            return ((CheckBox)checkBox).Checked;
        }
        /// <summary>
        /// Casts both sides to string, so this is ordinal text equality rather than reference
        /// equality; two nulls compare equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreEqualText(object first, object second)
        {
            return (string)first == (string)second;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageWithDefault(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show((string)text, (string)caption, buttons, icon, defaultButton);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItems(object listView)
        {
            return ((ListView)listView).Items;
        }
        /// <summary>
        /// Counts every item, checked or not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetListItemCount(object items)
        {
            return ((ListView.ListViewItemCollection)items).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyListItems(object items, object destination, int index)
        {
            ((ListView.ListViewItemCollection)items).CopyTo((Array)destination, index);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object text)
        {
            return ((string)text).ToLower();
        }
        /// <summary>
        /// True for null, for empty text and for text of only white space, such as "  ".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsBlankText(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedItems(object listView)
        {
            return ((ListView)listView).SelectedItems;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedItemCount(object items)
        {
            return ((ListView.SelectedListViewItemCollection)items).Count;
        }
        /// <summary>
        /// The index counts selected items only, in the order the collection holds them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedItemAt(object items, int index)
        {
            return ((ListView.SelectedListViewItemCollection)items)[index];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopySelectedItems(object items, object destination, int index)
        {
            ((ListView.SelectedListViewItemCollection)items).CopyTo((Array)destination, index);
        }
        /// <summary>
        /// Pair with MoveNextItem and GetEnumeratorCurrent: MoveNextItem must return true before
        /// Current is first read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedEnumerator(object items)
        {
            return ((ListView.SelectedListViewItemCollection)items).GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }
        /// <summary>
        /// Tag holds whatever object was stored on the item; the caller casts it to the type it
        /// expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemTag(object item)
        {
            return ((ListViewItem)item).Tag;
        }
        /// <summary>
        /// Extension keeps the leading dot, so "clip.mp4" gives ".mp4".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileExtension(object info)
        {
            return ((FileSystemInfo)info).Extension;
        }
        /// <summary>
        /// Ordinal and case-sensitive; a null value throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsText(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemEnabled(object item, bool value)
        {
            ((ToolStripItem)item).Enabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNextItem(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }
        /// <summary>
        /// Used for any IDisposable, such as a web response or reader from the request helpers
        /// further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }
        /// <summary>
        /// Data holds what is being dragged; read it with IsDataPresent and GetDataByFormat.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDragData(object args)
        {
            return ((DragEventArgs)args).Data;
        }
        /// <summary>
        /// With a format such as DataFormats.FileDrop the result is a string array of paths; an
        /// absent format gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataByFormat(object data, object format, bool autoConvert)
        {
            return ((IDataObject)data).GetData((string)format, autoConvert);
        }
        /// <summary>
        /// Checking presence first avoids casting a null result from GetDataByFormat.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDataPresent(object data, object format)
        {
            return ((IDataObject)data).GetDataPresent((string)format);
        }
        /// <summary>
        /// Check the Directory flag to tell a dropped folder from a file; a path that does not
        /// exist can make this throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FileAttributes GetFileAttributes(object info)
        {
            return ((FileSystemInfo)info).Attributes;
        }
        /// <summary>
        /// None refuses the drop and shows the no-drop cursor; Copy shows the copy cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDragEffect(object args, DragDropEffects effect)
        {
            ((DragEventArgs)args).Effect = effect;
        }
        /// <summary>
        /// In a cancellable event such as form closing, true stops the action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancel(object args, bool value)
        {
            ((CancelEventArgs)args).Cancel = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisible(object control, bool value)
        {
            ((Control)control).Visible = value;
        }
        /// <summary>
        /// Handles queued window messages so the window can repaint during long work on the UI
        /// thread; event handlers can run again inside this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessPendingEvents()
        {
            Application.DoEvents();
        }
        /// <summary>
        /// Counts the FFMpeg entries in the list passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEncoderCount(object encoders)
        {
            return ((List<FFMpeg>)encoders).Count;
        }
        /// <summary>
        /// A modeless form is disposed on Close; a modal one is only hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }
        /// <summary>
        /// Element 0 is the program's own path, so user arguments start at index 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandArgs()
        {
            return Environment.GetCommandLineArgs();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetThreadPriority(object thread, ThreadPriority priority)
        {
            ((Thread)thread).Priority = priority;
        }
        /// <summary>
        /// A thread can be started only once; a second Start throws ThreadStateException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object thread)
        {
            ((Thread)thread).Start();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnabled(object control, bool value)
        {
            ((Control)control).Enabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolItemText(object item)
        {
            return ((ToolStripItem)item).Text;
        }
        /// <summary>
        /// Type objects are unique per type, so == here tests for the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreSameType(Type first, Type second)
        {
            return first == second;
        }
        /// <summary>
        /// ControlCollection derives from ArrangedElementCollection, so this result can go straight
        /// into GetLayoutEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChildControls(object control)
        {
            return ((Control)control).Controls;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutEnumerator(object collection)
        {
            return ((ArrangedElementCollection)collection).GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlTag(object control)
        {
            return ((Control)control).Tag;
        }
        /// <summary>
        /// Runs the delegate on the control's UI thread and waits for it, returning its result; the
        /// control's handle must already exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeOnControl(object control, object method)
        {
            return ((Control)control).Invoke((Delegate)method);
        }
        /// <summary>
        /// A FileSystemInfo caches its state, so Exists and Attributes stay stale until Refresh is
        /// called; call it before DoesExist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshInfo(object info)
        {
            ((FileSystemInfo)info).Refresh();
        }
        /// <summary>
        /// Gives false for a missing path instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DoesExist(object info)
        {
            return ((FileSystemInfo)info).Exists;
        }
        /// <summary>
        /// Deleting a missing file does not throw, but deleting a directory that is not empty
        /// throws IOException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteInfo(object info)
        {
            ((FileSystemInfo)info).Delete();
        }
        /// <summary>
        /// True when any interface other than loopback or tunnel is up; that does not prove a
        /// remote server is reachable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNetworkReady()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
        /// <summary>
        /// The request type is chosen by the address scheme; an unknown scheme throws
        /// NotSupportedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateWebRequest(object address)
        {
            return WebRequest.Create((string)address);
        }
        /// <summary>
        /// Blocks until the server answers; an error status throws WebException, and the response
        /// should be disposed after use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWebResponse(object request)
        {
            return ((WebRequest)request).GetResponse();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResponseStreamOf(object response)
        {
            // The stream belongs to the response and closes with it.
            return ((WebResponse)response).GetResponseStream();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            // The shared UTF8 instance, for building a reader over the response stream.
            return Encoding.UTF8;
        }
        /// <summary>
        /// Reads from the current position to the end in one string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadAllText(object reader)
        {
            return ((TextReader)reader).ReadToEnd();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProductVersion()
        {
            return Application.ProductVersion;
        }
        /// <summary>
        /// Strict: equal versions give false. Numeric compare puts 1.10 above 1.9, unlike a text
        /// compare.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsVersionGreater(object version, object other)
        {
            return (Version)version > (Version)other;
        }
        /// <summary>
        /// On .NET Framework this uses the shell, so a web address or document opens in its
        /// associated program; it can return null when no new process is started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartProcess(object fileName)
        {
            return Process.Start((string)fileName);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubItems(object item)
        {
            return ((ListViewItem)item).SubItems;
        }
        /// <summary>
        /// Index 0 is the item's own first column; the other columns follow from 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubItemAt(object subItems, int index)
        {
            return ((ListViewItem.ListViewSubItemCollection)subItems)[index];
        }
        /// <summary>
        /// Bounds are in the ListView's client coordinates; pass them to SetControlBounds to lay a
        /// control over that cell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle GetSubItemBounds(object subItem)
        {
            return ((ListViewItem.ListViewSubItem)subItem).Bounds;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItemText(object item)
        {
            return ((ListViewItem)item).Text;
        }
        /// <summary>
        /// Replaces every match; an empty oldValue throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Each argument goes through ToString, with null as empty, so 3 and "s" give "3s".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object first, object second)
        {
            return string.Concat(first, second);
        }
        /// <summary>
        /// Does nothing if the directory already exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDirectory(object directory)
        {
            ((DirectoryInfo)directory).Create();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParentDirectory(object file)
        {
            return ((FileInfo)file).Directory;
        }
        /// <summary>
        /// Name is the last path segment with its extension, for example "clip.mp4".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInfoName(object info)
        {
            return ((FileSystemInfo)info).Name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubItemText(object subItem, object text)
        {
            ((ListViewItem.ListViewSubItem)subItem).Text = (string)text;
        }
        /// <summary>
        /// With ignoreCase true, "normal" matches a member named Normal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParseEnumIgnoreCase(Type enumType, object value, bool ignoreCase)
        {
            return Enum.Parse(enumType, (string)value, ignoreCase);
        }
        /// <summary>
        /// Reads text like "00:01:30.5" as 90.5 seconds; text it cannot read throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan ParseTimeSpan(object text)
        {
            return TimeSpan.Parse((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjectsThree(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }
        /// <summary>
        /// Null elements count as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatArray(object values)
        {
            return string.Concat((object[])values);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetVideoInfoCount(object videos)
        {
            return ((List<VideoInfo>)videos).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlBounds(object control, Rectangle bounds)
        {
            ((Control)control).Bounds = bounds;
        }
        /// <summary>
        /// Setting Minimum above Maximum raises Maximum to match, and Value is moved back inside
        /// the range; a negative value throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProgressMinimum(object progressBar, int value)
        {
            ((ProgressBar)progressBar).Minimum = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProgressMaximum(object progressBar, int value)
        {
            ((ProgressBar)progressBar).Maximum = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTag(object control, object tag)
        {
            ((Control)control).Tag = tag;
        }
        /// <summary>
        /// Adding a control that already has a parent moves it out of its old collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubItemText(object subItem)
        {
            return ((ListViewItem.ListViewSubItem)subItem).Text;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProductName()
        {
            return Application.ProductName;
        }
        /// <summary>
        /// Removing an item that is not in the list does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveListItem(object items, object item)
        {
            ((ListView.ListViewItemCollection)items).Remove((ListViewItem)item);
        }
        /// <summary>
        /// Remove does not dispose the control; call DisposeComponent afterwards to free it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Remove((Control)control);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object component)
        {
            ((Component)component).Dispose();
        }
        /// <summary>
        /// Has the same effect as SetVisible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisibility(object control, bool value)
        {
            ((Control)control).Visible = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListItemText(object item, object text)
        {
            ((ListViewItem)item).Text = (string)text;
        }
        /// <summary>
        /// The key looks up the ListView's image list; a key it does not hold shows no image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListItemImageKey(object item, object key)
        {
            ((ListViewItem)item).ImageKey = (string)key;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListGroups(object listView)
        {
            return ((ListView)listView).Groups;
        }
        /// <summary>
        /// Looks the group up by key and gives null when no group has that key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListGroupByKey(object groups, object key)
        {
            return ((ListViewGroupCollection)groups)[(string)key];
        }
    }
}
