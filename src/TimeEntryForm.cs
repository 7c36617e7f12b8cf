/*
 * Provides a Metro-styled modal dialog that reads a start and an end time from two masked text
 * boxes. The constructor builds the controls, tints both buttons with the caller's color and
 * pre-fills the end box. On OK, both boxes are rewritten by resource-defined text rules and then
 * parsed as TimeSpan values. The dialog closes with DialogResult.OK only when the start is earlier
 * than the end; otherwise it warns and stays open. The static helpers each wrap one WinForms
 * member access and cast their object-typed arguments back to the real control types.
 */
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;
using MetroFramework.Components;


internal class TimeEntryForm : MetroForm
{
	/// <summary>
	/// Container passed to the style extender and the style manager when they are created, and
	/// disposed in Dispose when it is not null.
	/// </summary>
	private object components;

	private object styleExtender;

	private object startLabel;

	private object endLabel;

	private object okButton;

	private object cancelButton;

	/// <summary>
	/// Protected internal so that code in the same assembly can read the entered text after the
	/// dialog returns.
	/// </summary>
	protected internal MaskedTextBox endTimeBox;

	protected internal MaskedTextBox startTimeBox;

	private object styleManager;

	/// <summary>
	/// The end box shows the duration; for a split (split true) only the start box, the part
	/// length, is read, so the end box is disabled.
	/// </summary>
	public TimeEntryForm(TimeSpan duration, Color color, bool split)
	{
		// Must run first, because it creates the buttons and boxes that the next calls set; before
		// it the fields are null.
		InitializeComponent();
		// Overrides the fixed blue (0, 122, 204) that InitializeComponent gives both buttons.
		SetBackColor(okButton, color);
		SetBackColor(cancelButton, color);
		// The "hh" specifier writes only the hours component (0 to 23), so a duration of
		// 1.02:03:04 shows as 02:03:04 and its day is dropped.
		SetText(endTimeBox, duration.ToString(@"hh\:mm\:ss"));
		if (split)
		{
			SetEnabled(endTimeBox, false);
		}
	}

	private void OkButtonClick(object sender, EventArgs e)
	{
		SetText(startTimeBox, ReplaceText(GetText(startTimeBox), GetResourceString(4630), GetResourceString(4636)));
		if (EndsWithText(GetText(startTimeBox), GetResourceString(4642)))
		{
			SetText(startTimeBox, ConcatText(GetText(startTimeBox), GetResourceString(4648)));
		}
		SetText(endTimeBox, ReplaceText(GetText(endTimeBox), GetResourceString(4630), GetResourceString(4636)));
		if (EndsWithText(GetText(endTimeBox), GetResourceString(4642)))
		{
			SetText(endTimeBox, ConcatText(GetText(endTimeBox), GetResourceString(4648)));
		}
		// Text that TimeSpan cannot read (empty, half-filled or out of range) is refused with the
		// same message as a wrong range. Equal times are rejected as well as reversed ones, so a
		// zero-length range never closes the dialog with OK.
		if (!TryParseTimeSpan(GetText(startTimeBox), out TimeSpan start) || !TryParseTimeSpan(GetText(endTimeBox), out TimeSpan end) || AreTimeSpansEqual(end, start) || IsGreaterThan(start, end))
		{
			// Returning here leaves the dialog open, and both boxes keep their rewritten text.
			ShowMessage(GetResourceString(4656), GetResourceString(4758), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		// The result is set before Close so that a caller of ShowDialog receives OK.
		SetDialogResult(this, DialogResult.OK);
		CloseForm(this);
	}

	private void CancelButtonClick(object sender, EventArgs e)
	{
		// Cancel closes without reading or checking either box.
		SetDialogResult(this, DialogResult.Cancel);
		CloseForm(this);
	}

	private void TimeEntryFormLoad(object sender, EventArgs e)
	{
		((MetroLabel)startLabel).StyleManager = base.StyleManager;
		((MetroLabel)endLabel).StyleManager = base.StyleManager;
		((MetroStyleExtender)styleExtender).StyleManager = base.StyleManager;
		// After this the field holds the form's own style manager, and the one created in
		// InitializeComponent can no longer be reached through it.
		styleManager = base.StyleManager;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			DisposeObject(components);
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates every control and sets its properties between BeginInitialize/SuspendControlLayout
	/// and EndInitialize/ResumeControlLayout. The form is then laid out once by
	/// PerformControlLayout, not after each property change.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources;
		components = new Container();
		resources = new ComponentResourceManager(ToType(GetTypeHandle(33554456)));
		styleExtender = new MetroStyleExtender((IContainer)components);
		startTimeBox = new MaskedTextBox();
		endTimeBox = new MaskedTextBox();
		startLabel = new MetroLabel();
		endLabel = new MetroLabel();
		okButton = new Button();
		cancelButton = new Button();
		styleManager = new MetroStyleManager((IContainer)components);
		BeginInitialize(styleManager);
		SuspendControlLayout(this);
		((MetroStyleExtender)styleExtender).SetApplyMetroTheme((Control)startTimeBox, true);
		SetFont(startTimeBox, new Font((string)GetResourceString(4450), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0));
		SetLocation(startTimeBox, new Point(24, 86));
		SetMask(startTimeBox, GetResourceString(4804));
		SetControlName(startTimeBox, GetResourceString(4824));
		SetSize(startTimeBox, new Size(200, 22));
		SetTabIndex(startTimeBox, 0);
		((MetroStyleExtender)styleExtender).SetApplyMetroTheme((Control)endTimeBox, true);
		SetFont(endTimeBox, new Font((string)GetResourceString(4450), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0));
		SetLocation(endTimeBox, new Point(315, 86));
		SetMask(endTimeBox, GetResourceString(4804));
		SetControlName(endTimeBox, GetResourceString(4844));
		SetSize(endTimeBox, new Size(200, 22));
		SetTabIndex(endTimeBox, 1);
		SetAutoSize(startLabel, true);
		SetLocation(startLabel, new Point(14, 64));
		SetControlName(startLabel, GetResourceString(4860));
		SetSize(startLabel, new Size(37, 19));
		SetTabIndex(startLabel, 1);
		SetText(startLabel, GetResourceString(4880));
		SetAutoSize(endLabel, true);
		SetLocation(endLabel, new Point(304, 64));
		SetControlName(endLabel, GetResourceString(4894));
		SetSize(endLabel, new Size(31, 19));
		SetTabIndex(endLabel, 3);
		SetText(endLabel, GetResourceString(4910));
		SetBackColor(okButton, ColorFromRgb(0, 122, 204));
		SetFlatStyle(okButton, FlatStyle.Flat);
		SetForeColor(okButton, DefaultForeColor());
		SetLocation(okButton, new Point(427, 150));
		SetControlName(okButton, GetResourceString(4920));
		SetSize(okButton, new Size(90, 27));
		SetTabIndex(okButton, 3);
		SetText(okButton, GetResourceString(4934));
		SetTextImageRelation(okButton, TextImageRelation.TextBeforeImage);
		SetUseVisualStyleBackColor(okButton, false);
		AddClickHandler(okButton, new EventHandler(OkButtonClick));
		SetBackColor(cancelButton, ColorFromRgb(0, 122, 204));
		SetFlatStyle(cancelButton, FlatStyle.Flat);
		SetForeColor(cancelButton, DefaultForeColor());
		SetLocation(cancelButton, new Point(317, 150));
		SetControlName(cancelButton, GetResourceString(4522));
		SetSize(cancelButton, new Size(90, 27));
		SetTabIndex(cancelButton, 2);
		SetText(cancelButton, GetResourceString(4544));
		SetTextImageRelation(cancelButton, TextImageRelation.TextBeforeImage);
		SetUseVisualStyleBackColor(cancelButton, false);
		AddClickHandler(cancelButton, new EventHandler(CancelButtonClick));
		((MetroStyleManager)styleManager).Owner = this;
		((MetroStyleManager)styleManager).Style = MetroColorStyle.Teal;
		SetAutoScaleDimensions(this, new SizeF(6f, 13f));
		SetAutoScaleMode(this, AutoScaleMode.Font);
		SetClientSize(this, new Size(545, 200));
		AddControl(GetControls(this), endTimeBox);
		AddControl(GetControls(this), startTimeBox);
		AddControl(GetControls(this), cancelButton);
		AddControl(GetControls(this), okButton);
		AddControl(GetControls(this), endLabel);
		AddControl(GetControls(this), startLabel);
		SetIcon(this, (Icon)GetResourceObject(resources, GetResourceString(3260)));
		SetMaximizeBox(this, false);
		SetMinimizeBox(this, false);
		SetFormName(this, GetResourceString(4942));
		base.Resizable = false;
		SetText(this, GetResourceString(4960));
		base.TextAlign = MetroFormTextAlign.Center;
		base.Theme = MetroThemeStyle.Default;
		AddLoadHandler(this, new EventHandler(TimeEntryFormLoad));
		EndInitialize(styleManager);
		ResumeControlLayout(this, false);
		PerformControlLayout(this);
	}

	internal static void Bootstrap()
	{
		// Forwards straight to AppHost.Bootstrapper.Initialize.
		AppHost.Bootstrapper.Initialize();
	}

	internal static void SetBackColor(object control, Color color)
	{
		((Control)control).BackColor = color;
	}

	internal static object GetResourceString(int id)
	{
		// Returns object; each caller casts the result to string where it needs it.
		return Localization.ResourceLookup.GetString(id);
	}

	internal static void SetText(object control, object text)
	{
		((Control)control).Text = (string)text;
	}

	internal static void SetEnabled(object control, bool enabled)
	{
		((Control)control).Enabled = enabled;
	}

	internal static object GetText(object control)
	{
		return ((Control)control).Text;
	}

	internal static object ReplaceText(object text, object oldValue, object newValue)
	{
		return ((string)text).Replace((string)oldValue, (string)newValue);
	}

	internal static bool EndsWithText(object text, object value)
	{
		return ((string)text).EndsWith((string)value);
	}

	internal static object ConcatText(object first, object second)
	{
		// Plain string concatenation: a null operand adds nothing.
		return (string)first + (string)second;
	}

	internal static bool TryParseTimeSpan(object text, out TimeSpan value)
	{
		// Uses the current culture; empty text or text the mask left half-filled returns false.
		// For example, "12:30:00" gives 12 hours 30 minutes.
		return TimeSpan.TryParse((string)text, out value);
	}

	internal static bool AreTimeSpansEqual(TimeSpan left, TimeSpan right)
	{
		return left == right;
	}

	internal static bool IsGreaterThan(TimeSpan left, TimeSpan right)
	{
		// Strict comparison, so equal spans return false; OkButtonClick tests equality on its own.
		return left > right;
	}

	internal static DialogResult ShowMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
	{
		return MessageBox.Show((string)text, (string)caption, buttons, icon);
	}

	internal static void SetDialogResult(object form, DialogResult result)
	{
		((Form)form).DialogResult = result;
	}

	internal static void CloseForm(object form)
	{
		((Form)form).Close();
	}

	internal static void DisposeObject(object disposable)
	{
		((IDisposable)disposable).Dispose();
	}

	internal static RuntimeTypeHandle GetTypeHandle(int token)
	{
		return k.TypeHandleResolver.Resolve(token);
	}

	internal static Type ToType(RuntimeTypeHandle handle)
	{
		// Gives the Type that ComponentResourceManager uses to find this form's resources,
		// including the window icon.
		return Type.GetTypeFromHandle(handle);
	}

	internal static void BeginInitialize(object component)
	{
		((ISupportInitialize)component).BeginInit();
	}

	internal static void SuspendControlLayout(object control)
	{
		((Control)control).SuspendLayout();
	}

	internal static void SetFont(object control, object font)
	{
		((Control)control).Font = (Font)font;
	}

	internal static void SetLocation(object control, Point location)
	{
		((Control)control).Location = location;
	}

	internal static void SetMask(object textBox, object mask)
	{
		((MaskedTextBox)textBox).Mask = (string)mask;
	}

	internal static void SetControlName(object control, object name)
	{
		((Control)control).Name = (string)name;
	}

	internal static void SetSize(object control, Size size)
	{
		((Control)control).Size = size;
	}

	internal static void SetTabIndex(object control, int tabIndex)
	{
		((Control)control).TabIndex = tabIndex;
	}

	internal static void SetAutoSize(object control, bool autoSize)
	{
		((Control)control).AutoSize = autoSize;
	}

	internal static Color ColorFromRgb(int red, int green, int blue)
	{
		return Color.FromArgb(red, green, blue);
	}

	internal static void SetFlatStyle(object button, FlatStyle flatStyle)
	{
		((ButtonBase)button).FlatStyle = flatStyle;
	}

	internal static Color DefaultForeColor()
	{
		// Always white; InitializeComponent uses it as the text color of both buttons.
		return Color.White;
	}

	internal static void SetForeColor(object control, Color color)
	{
		((Control)control).ForeColor = color;
	}

	internal static void SetTextImageRelation(object button, TextImageRelation relation)
	{
		((ButtonBase)button).TextImageRelation = relation;
	}

	internal static void SetUseVisualStyleBackColor(object button, bool value)
	{
		((ButtonBase)button).UseVisualStyleBackColor = value;
	}

	internal static void AddClickHandler(object control, object handler)
	{
		((Control)control).Click += (EventHandler)handler;
	}

	internal static void SetAutoScaleDimensions(object control, SizeF dimensions)
	{
		((ContainerControl)control).AutoScaleDimensions = dimensions;
	}

	internal static void SetAutoScaleMode(object control, AutoScaleMode mode)
	{
		((ContainerControl)control).AutoScaleMode = mode;
	}

	internal static void SetClientSize(object form, Size size)
	{
		((Form)form).ClientSize = size;
	}

	internal static object GetControls(object control)
	{
		return ((Control)control).Controls;
	}

	internal static void AddControl(object controls, object control)
	{
		((Control.ControlCollection)controls).Add((Control)control);
	}

	internal static object GetResourceObject(object resources, object name)
	{
		return ((System.Resources.ResourceManager)resources).GetObject((string)name);
	}

	internal static void SetIcon(object form, object icon)
	{
		((Form)form).Icon = (Icon)icon;
	}

	internal static void SetMaximizeBox(object form, bool value)
	{
		((Form)form).MaximizeBox = value;
	}

	internal static void SetMinimizeBox(object form, bool value)
	{
		((Form)form).MinimizeBox = value;
	}

	internal static void SetFormName(object control, object name)
	{
		((Control)control).Name = (string)name;
	}

	internal static void AddLoadHandler(object form, object handler)
	{
		((Form)form).Load += (EventHandler)handler;
	}

	internal static void EndInitialize(object component)
	{
		((ISupportInitialize)component).EndInit();
	}

	internal static void ResumeControlLayout(object control, bool performLayout)
	{
		((Control)control).ResumeLayout(performLayout);
	}

	internal static void PerformControlLayout(object control)
	{
		((Control)control).PerformLayout();
	}
}
