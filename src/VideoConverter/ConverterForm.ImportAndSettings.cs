/*
 * Cancels running conversions, adds files and folders to the file list, and stores and restores
 * user settings. ImportFiles walks folders with GetReadableFiles and keeps files that pass
 * IsListedExtension, which matches against the entries GetFilterEntries splits from
 * DirectoryFilter. Each accepted file becomes a row whose Tag is its full path, and
 * IsDuplicateItem compares that Tag to skip paths already listed. CancelConversions matches a
 * running row to its encoders and progress bars through their shared Tag. LoadSettings reads the
 * keys SaveSettings writes and ends by repainting the labels through ApplyThemeColors and
 * GetThemeColor.
 */
using Easy_Convert.Properties;
using FFMpegSharp.FFMPEG;
using FFMpegSharp.FFMPEG.Enums;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace VideoConverter
{
	internal partial class ConverterForm : MetroForm
	{
		/// <summary>
		/// A running row is matched to encoders and progress bars whose Tag is the same object as
		/// the row's Tag; since both sides are typed object, == compares references, not string
		/// contents.
		/// </summary>
		private void CancelConversions(ListViewItem[] items)
		{
			foreach (ListViewItem item in items)
			{
				// Only rows that the queue methods marked as running (" ") are candidates for
				// cancelling.
				if (item.SubItems[1].Text == " ")
				{
					// Matches are gathered here and only stopped once the scan of this.encoders
					// has finished; each gathered encoder gets Stop and then Kill.
					List<FFMpeg> stopped = new List<FFMpeg>();
					foreach (FFMpeg ffmpeg in this.encoders)
					{
						if (item.Tag != null && (object)ffmpeg.Tag != null && item.Tag == (object)ffmpeg.Tag)
						{
							stopped.Add(ffmpeg);
							item.SubItems[1].Text = "";
							// foreach casts every child control of the list view to
							// MetroProgressBar, so the list view is expected to hold only progress
							// bars as child controls.
							foreach (MetroProgressBar metroProgressBar in ((ListView)this.FileListView).Controls)
							{
								if (metroProgressBar.Tag != null && item.Tag == metroProgressBar.Tag)
								{
									metroProgressBar.Visible = false;
									((ListView)this.FileListView).Controls.Remove(metroProgressBar);
									metroProgressBar.Dispose();
								}
							}
						}
					}
					foreach (FFMpeg ffmpeg2 in stopped)
					{
						ffmpeg2.Stop();
						ffmpeg2.Kill();
					}
				}
			}
		}

		internal void ImportFiles(string[] paths)
		{
			// Set as soon as any file passes the filter, even if it is then dropped as a
			// duplicate, so the status view is still swapped for the list.
			bool flag = false;
			string[] array = paths;
			for (int i = 0; i < array.Length; i++)
			{
				FileInfo fileInfo = new FileInfo(array[i]);
				if ((fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
				{
					// Folders are searched recursively, past the subfolders that may not be read;
					// only files whose lower-cased extension is an entry of DirectoryFilter are kept.
					IEnumerable<FileInfo> enumerable = from f in ConverterForm.GetReadableFiles(new DirectoryInfo(fileInfo.FullName))
					where ConverterForm.IsListedExtension(ConverterForm.DirectoryFilter, f.Extension.ToLower())
					select f;
					foreach (FileInfo fileInfo2 in enumerable)
					{
						if (!ConverterForm.IsListedExtension(ConverterForm.DirectoryFilter, fileInfo2.Extension.ToLower()))
						{
							continue;
						}
						flag = true;
						ListViewItem listViewItem2 = new ListViewItem();
						// Removes only the trailing extension from the name.
						listViewItem2.Text = Path.GetFileNameWithoutExtension(fileInfo2.Name);
						// The image key is the extension without its dot and lower-cased, e.g.
						// ".MP4" gives "mp4".
						listViewItem2.ImageKey = fileInfo2.Extension.Remove(0, 1).ToLower() + "";
						// ExtensionsPrimary is tested first, so an extension found in both lists
						// takes this branch; one found in neither leaves the row without a group.
						if (ConverterForm.ExtensionsPrimary.Contains(fileInfo2.Extension.ToLower()))
						{
							listViewItem2.Group = ((ListView)this.FileListView).Groups[""];
						}
						else if (ConverterForm.AudioFilter.Contains(fileInfo2.Extension.ToLower()))
						{
							listViewItem2.Group = ((ListView)this.FileListView).Groups[""];
						}
						listViewItem2.SubItems.Add("");
						// The full path is the row's identity: IsDuplicateItem compares it, and
						// CancelConversions matches encoders and progress bars against it.
						listViewItem2.Tag = fileInfo2.FullName;
						if (!this.IsDuplicateItem(listViewItem2))
						{
							((ListView)this.FileListView).Items.Add(listViewItem2);
						}
					}
				}
				else if (ConverterForm.IsListedExtension(ConverterForm.DirectoryFilter, fileInfo.Extension.ToLower()))
				{
					flag = true;
					ListViewItem listViewItem = new ListViewItem();
					listViewItem.Text = Path.GetFileNameWithoutExtension(fileInfo.Name);
					listViewItem.ImageKey = fileInfo.Extension.Remove(0, 1).ToLower() + "";
					if (ConverterForm.ExtensionsPrimary.Contains(fileInfo.Extension.ToLower()))
					{
						listViewItem.Group = ((ListView)this.FileListView).Groups[""];
					}
					else if (ConverterForm.AudioFilter.Contains(fileInfo.Extension.ToLower()))
					{
						listViewItem.Group = ((ListView)this.FileListView).Groups[""];
					}
					listViewItem.SubItems.Add("");
					listViewItem.Tag = fileInfo.FullName;
					if (!this.IsDuplicateItem(listViewItem))
					{
						((ListView)this.FileListView).Items.Add(listViewItem);
					}
				}
			}
			// When no file passed the filter, the list stays hidden and only the status label's
			// font size changes.
			if (!flag)
			{
				((MetroLabel)this.statusLabel).FontSize = MetroLabelSize.Medium;
				return;
			}
			// Only the first import that finds a file swaps the status label and cancel button for
			// the preset box and list; later imports find the label hidden and leave the layout as
			// it is.
			if (((Control)this.statusLabel).Visible)
			{
				((Control)this.statusLabel).Visible = false;
				((Control)this.cancelButton2).Visible = false;
				((Control)this.presetBox).Visible = true;
				((Control)this.FileListView).Visible = true;
			}
		}

		/// <summary>
		/// A linear scan of every row comparing Tag text, so the match is case-sensitive:
		/// "C:\a.mp4" and "c:\A.mp4" count as different files.
		/// </summary>
		private bool IsDuplicateItem(ListViewItem item)
		{
			foreach (object obj in ((ListView)this.FileListView).Items)
			{
				ListViewItem listViewItem = (ListViewItem)obj;
				if (listViewItem.Tag != null && item.Tag != null && listViewItem.Tag.ToString() == item.Tag.ToString())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether the extension is a whole entry of the filter text ("*" and the extension), so an
		/// empty extension, or a part of another entry's extension, is not.
		/// </summary>
		private static bool IsListedExtension(string filter, string extension)
		{
			// Whole-element equality: if the entries were "*.mp4" and "*.mkv", ".mp4" matches
			// while ".mp" does not, though it is a prefix of an entry.
			return Array.IndexOf(ConverterForm.GetFilterEntries(filter), "*" + extension) >= 0;
		}

		/// <summary>
		/// The entries of a filter text, "*" and an extension each, split on the separator that
		/// the text lookup gives id 996; the format menus are built from the same entries.
		/// </summary>
		private static string[] GetFilterEntries(string filter)
		{
			// SplitText returns object, so the result is cast to string[]; each character of the
			// looked-up text acts as a separator.
			return (string[])ConverterForm.SplitText(filter, ((string)ConverterForm.LookupResource(996)).ToCharArray());
		}

		/// <summary>
		/// The files of the folder and of every subfolder below it; a folder that may not be read
		/// is passed over with what lies below it.
		/// </summary>
		private static IEnumerable<FileInfo> GetReadableFiles(DirectoryInfo folder)
		{
			try
			{
				// ToList forces the whole walk of this level to run inside the try, so a denied
				// folder throws here and is dropped with its subtree, instead of failing later
				// while the caller enumerates; each subfolder's own denial is caught in its
				// recursive call, and exceptions of other types propagate.
				return folder.GetFiles("*.*").Concat(folder.GetDirectories().SelectMany(ConverterForm.GetReadableFiles)).ToList();
			}
			catch (UnauthorizedAccessException)
			{
				return new FileInfo[0];
			}
		}

		private void SaveSettings()
		{
			// Enums are stored as their numeric values; LoadSettings turns them back with
			// Enum.Parse, which accepts numeric text as well as names.
			Settings.Default["ForeColor"] = (byte)this.colorStyle;
			Settings.Default["VideoSize"] = (int)this.videoSize;
			Settings.Default["Speed"] = (byte)this.conversionSpeed;
			Settings.Default["OutputDirLast"] = this.outputDirectory.ToString();
			Settings.Default["Alower"] = this.copyAudioStream;
			Settings.Default["AudioQuality"] = (int)this.audioQuality;
			Settings.Default.Save();
		}

		private void LoadSettings()
		{
			// Enum.Parse reads the numbers SaveSettings stored, e.g. "2" becomes the member whose
			// value is 2; a number without a member still parses to that value.
			this.conversionSpeed = (Speed)Enum.Parse(typeof(Speed), Settings.Default["Speed"].ToString());
			this.audioQuality = (AudioQuality)Enum.Parse(typeof(AudioQuality), Settings.Default["AudioQuality"].ToString());
			this.videoSize = (VideoSize)Enum.Parse(typeof(VideoSize), Settings.Default["VideoSize"].ToString());
			this.copyAudioStream = bool.Parse(Settings.Default["Alower"].ToString());
			this.colorStyle = (MetroColorStyle)Enum.Parse(typeof(MetroColorStyle), Settings.Default["ForeColor"].ToString());
			// An empty stored path keeps the current output directory.
			if (!string.IsNullOrEmpty(Settings.Default["OutputDirLast"].ToString()))
			{
				this.outputDirectory = new DirectoryInfo(Settings.Default["OutputDirLast"].ToString());
			}
			// Must follow the assignment of colorStyle, since the colours come from the style just
			// loaded.
			this.ApplyThemeColors();
		}

		private void ApplyThemeColors()
		{
			Color color = this.GetThemeColor(this.colorStyle);
			((Control)this.footerLabel).ForeColor = color;
			((Control)this.StartButton).ForeColor = color;
			((Control)this.bitrateLabel).ForeColor = color;
			((Control)this.durationLabel2).ForeColor = color;
			((Control)this.sizeLabel2).ForeColor = color;
			((Control)this.outputNameBox).ForeColor = color;
			((Control)this.audioBox).ForeColor = color;
			((Control)this.durationLabel).ForeColor = color;
			((Control)this.codecLabel).ForeColor = color;
			((Control)this.fpsLabel).ForeColor = color;
			((Control)this.helpLink).ForeColor = color;
		}

		private Color GetThemeColor(MetroColorStyle style)
		{
			// Any style without a case below falls through to Teal.
			Color color = MetroColors.Teal;
			switch (style)
			{
			case MetroColorStyle.Silver:
				color = MetroColors.Silver;
				break;
			case MetroColorStyle.Blue:
				color = MetroColors.Blue;
				break;
			case MetroColorStyle.Green:
				color = MetroColors.Green;
				break;
			case MetroColorStyle.Lime:
				color = MetroColors.Lime;
				break;
			case MetroColorStyle.Teal:
				color = MetroColors.Teal;
				break;
			case MetroColorStyle.Orange:
				color = MetroColors.Orange;
				break;
			case MetroColorStyle.Brown:
				color = MetroColors.Brown;
				break;
			case MetroColorStyle.Pink:
				color = MetroColors.Pink;
				break;
			case MetroColorStyle.Magenta:
				color = MetroColors.Magenta;
				break;
			case MetroColorStyle.Purple:
				color = MetroColors.Purple;
				break;
			case MetroColorStyle.Red:
				color = MetroColors.Red;
				break;
			case MetroColorStyle.Yellow:
				color = MetroColors.Yellow;
				break;
			default:
				color = MetroColors.Teal;
				break;
			}
			return color;
		}

		protected override void Dispose(bool disposing)
		{
			// The extra resource is released only on an explicit Dispose, not from a finalizer
			// path; base.Dispose runs in both cases.
			if (disposing && this.disposableResource != null)
			{
				((IDisposable)this.disposableResource).Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
