/*
 * Builds a fixed-size dialog in which the user picks a folder through the button on a read-only
 * path box, chooses values in four combo boxes, and sets a checkbox. OK or Cancel then records the
 * matching DialogResult and closes the form. Controls are held in object-typed fields and
 * configured only through the static helpers at the end, each of which casts its argument to the
 * WinForms type it needs. The combo boxes, path box and checkbox are protected internal so the
 * caller can read the user's choices after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace App.Dialogs
{
    class FolderSelectionForm : MetroForm
    {
        object components;

        object styleManager;

        object styleExtender;

        object okButton;

        object bottomRightLabel;

        object topRightLabel;

        object topLeftLabel;

        object bottomLeftLabel;

        object pathLabel;

        object cancelButton;

        object folderBrowserDialog;

        protected internal MetroComboBox bottomRightComboBox;

        protected internal MetroComboBox topRightComboBox;

        protected internal MetroComboBox topLeftComboBox;

        protected internal MetroComboBox bottomLeftComboBox;

        protected internal MetroTextBox pathTextBox;

        protected internal MetroCheckBox optionCheckBox;

        /// <summary>
        /// The buttons take the caller's theme colour, and the dialog its style manager.
        /// </summary>
        public FolderSelectionForm(Color color, MetroFramework.Components.MetroStyleManager manager)
        {
            // This must run first: the buttons stay null until InitializeComponent creates them,
            // and the SetBackColor calls that follow would throw on a null target.
            InitializeComponent();
            SetBackColor(okButton, color);
            SetBackColor(cancelButton, color);
            // This runs after InitializeComponent, so the caller's manager is assigned last, after
            // the Teal one built there.
            StyleManager = manager;
        }

        void PathTextBox_ButtonClick(object sender, System.EventArgs args)
        {
            // Only an OK result replaces the text, so cancelling the folder browser keeps the
            // earlier path. The box is read-only, so this button is how the user fills it.
            if (ShowFolderDialog(folderBrowserDialog) == System.Windows.Forms.DialogResult.OK)
            {
                SetText(pathTextBox, GetSelectedPath(folderBrowserDialog));
            }
        }

        void OkButton_Click(object sender, System.EventArgs args)
        {
            // The result is set before closing so that the code that showed the dialog reads OK
            // rather than the default value.
            SetDialogResult(this, System.Windows.Forms.DialogResult.OK);
            CloseForm(this);
        }

        void CancelButton_Click(object sender, System.EventArgs args)
        {
            SetDialogResult(this, System.Windows.Forms.DialogResult.Cancel);
            CloseForm(this);
        }

        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran. Disposing the container
            // also disposes the style manager and style extender registered with it.
            if (disposing && components != null)
            {
                DisposeObject(components);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, then sets it up between StartInit/PauseLayout and
        /// EndInitialize/ResumeLayoutOf, so layout runs once at the end. Tab order runs path box 0,
        /// top-left, top-right, bottom-left and bottom-right combos 1 to 4, checkbox 5, Cancel 6,
        /// OK 7. The combo boxes get 4, 5, 9 and 12 items, and some resource ids appear in more
        /// than one of them. No item is preselected, so a caller must handle a combo box with no
        /// selection.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(ToRuntimeType(ResolveTypeHandle(33554455)));
            styleManager = new MetroFramework.Components.MetroStyleManager((System.ComponentModel.IContainer)components);
            styleExtender = new MetroFramework.Components.MetroStyleExtender((System.ComponentModel.IContainer)components);
            okButton = new System.Windows.Forms.Button();
            bottomRightLabel = new MetroFramework.Controls.MetroLabel();
            bottomRightComboBox = new MetroFramework.Controls.MetroComboBox();
            optionCheckBox = new MetroFramework.Controls.MetroCheckBox();
            topRightLabel = new MetroFramework.Controls.MetroLabel();
            topRightComboBox = new MetroFramework.Controls.MetroComboBox();
            topLeftLabel = new MetroFramework.Controls.MetroLabel();
            topLeftComboBox = new MetroFramework.Controls.MetroComboBox();
            bottomLeftLabel = new MetroFramework.Controls.MetroLabel();
            bottomLeftComboBox = new MetroFramework.Controls.MetroComboBox();
            pathTextBox = new MetroFramework.Controls.MetroTextBox();
            pathLabel = new MetroFramework.Controls.MetroLabel();
            cancelButton = new System.Windows.Forms.Button();
            folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            StartInit(styleManager);
            PauseLayout(this);
            ((MetroFramework.Components.MetroStyleManager)styleManager).Owner = this;
            ((MetroFramework.Components.MetroStyleManager)styleManager).Style = MetroFramework.MetroColorStyle.Teal;

            SetBackColor(okButton, MakeColor(0, 122, 204));
            SetFlatStyle(okButton, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(okButton, WhiteColor());
            SetLocation(okButton, new System.Drawing.Point(602, 278));
            SetControlName(okButton, GetResourceString(3702));
            SetSize(okButton, new System.Drawing.Size(90, 27));
            SetTabIndex(okButton, 7);
            SetText(okButton, GetResourceString(3720));
            SetTextImageRelation(okButton, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(okButton, false);
            AddClickHandler(okButton, new System.EventHandler(OkButton_Click));

            SetAutoSize(bottomRightLabel, true);
            SetLocation(bottomRightLabel, new System.Drawing.Point(358, 187));
            SetControlName(bottomRightLabel, GetResourceString(3732));
            SetSize(bottomRightLabel, new System.Drawing.Size(78, 19));
            SetTabIndex(bottomRightLabel, 25);
            SetText(bottomRightLabel, GetResourceString(3752));

            SetFormattingEnabled(bottomRightComboBox, true);
            SetItemHeight(bottomRightComboBox, 23);
            AddItems(GetItems(bottomRightComboBox), new object[] { GetResourceString(3778),
                GetResourceString(3794), GetResourceString(3806), GetResourceString(3820), GetResourceString(3832), GetResourceString(3844), GetResourceString(3860), GetResourceString(3874), GetResourceString(3886), GetResourceString(3904), GetResourceString(3920), GetResourceString(3930) });
            SetLocation(bottomRightComboBox, new System.Drawing.Point(371, 209));
            SetControlName(bottomRightComboBox, GetResourceString(3946));
            SetSize(bottomRightComboBox, new System.Drawing.Size(321, 29));
            SetTabIndex(bottomRightComboBox, 4);
            ((MetroComboBox)bottomRightComboBox).UseSelectable = true;

            SetAutoSize(optionCheckBox, true);
            SetLocation(optionCheckBox, new System.Drawing.Point(31, 264));
            SetControlName(optionCheckBox, GetResourceString(3970));
            SetSize(optionCheckBox, new System.Drawing.Size(105, 15));
            SetTabIndex(optionCheckBox, 5);
            SetText(optionCheckBox, GetResourceString(3998));
            ((MetroCheckBox)optionCheckBox).UseSelectable = true;

            SetAutoSize(topRightLabel, true);
            SetLocation(topRightLabel, new System.Drawing.Point(358, 127));
            SetControlName(topRightLabel, GetResourceString(4032));
            SetSize(topRightLabel, new System.Drawing.Size(85, 19));
            SetTabIndex(topRightLabel, 22);
            SetText(topRightLabel, GetResourceString(4066));

            SetFormattingEnabled(topRightComboBox, true);
            SetItemHeight(topRightComboBox, 23);
            AddItems(GetItems(topRightComboBox), new object[] { GetResourceString(508), GetResourceString(464), GetResourceString(492), GetResourceString(440), GetResourceString(474) });
            SetLocation(topRightComboBox, new System.Drawing.Point(371, 149));
            SetControlName(topRightComboBox, GetResourceString(4096));
            SetSize(topRightComboBox, new System.Drawing.Size(321, 29));
            SetTabIndex(topRightComboBox, 2);
            ((MetroComboBox)topRightComboBox).UseSelectable = true;

            SetAutoSize(topLeftLabel, true);
            SetLocation(topLeftLabel, new System.Drawing.Point(18, 127));
            SetControlName(topLeftLabel, GetResourceString(4114));
            SetSize(topLeftLabel, new System.Drawing.Size(86, 19));
            SetTabIndex(topLeftLabel, 20);
            SetText(topLeftLabel, GetResourceString(4148));

            SetFormattingEnabled(topLeftComboBox, true);
            SetItemHeight(topLeftComboBox, 23);
            AddItems(GetItems(topLeftComboBox), new object[] { GetResourceString(464), GetResourceString(448), GetResourceString(440), GetResourceString(426) });
            SetLocation(topLeftComboBox, new System.Drawing.Point(31, 149));
            SetControlName(topLeftComboBox, GetResourceString(4178));
            SetSize(topLeftComboBox, new System.Drawing.Size(321, 29));
            SetTabIndex(topLeftComboBox, 1);
            ((MetroComboBox)topLeftComboBox).UseSelectable = true;

            SetAutoSize(bottomLeftLabel, true);
            SetLocation(bottomLeftLabel, new System.Drawing.Point(18, 187));
            SetControlName(bottomLeftLabel, GetResourceString(4196));
            SetSize(bottomLeftLabel, new System.Drawing.Size(113, 19));
            SetTabIndex(bottomLeftLabel, 18);
            SetText(bottomLeftLabel, GetResourceString(4216));

            SetFormattingEnabled(bottomLeftComboBox, true);
            SetItemHeight(bottomLeftComboBox, 23);
            AddItems(GetItems(bottomLeftComboBox), new object[] { GetResourceString(4252), GetResourceString(4272), GetResourceString(4288), GetResourceString(492), GetResourceString(4300), GetResourceString(4312), GetResourceString(4328), GetResourceString(4348), GetResourceString(4370) });
            SetLocation(bottomLeftComboBox, new System.Drawing.Point(31, 209));
            SetControlName(bottomLeftComboBox, GetResourceString(4392));
            SetSize(bottomLeftComboBox, new System.Drawing.Size(321, 29));
            SetTabIndex(bottomLeftComboBox, 3);
            ((MetroComboBox)bottomLeftComboBox).UseSelectable = true;

            ((MetroTextBox)pathTextBox).CustomButton.Image = null;
            SetLocation(((MetroTextBox)pathTextBox).CustomButton, new System.Drawing.Point(639, 1));
            SetControlName(((MetroTextBox)pathTextBox).CustomButton, "");
            SetSize(((MetroTextBox)pathTextBox).CustomButton, new System.Drawing.Size(21, 21));
            ((MetroTextBox)pathTextBox).CustomButton.Style = MetroFramework.MetroColorStyle.Teal;
            SetTabIndex(((MetroTextBox)pathTextBox).CustomButton, 1);
            SetText(((MetroTextBox)pathTextBox).CustomButton, GetResourceString(4416));
            ((MetroTextBox)pathTextBox).CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            ((MetroTextBox)pathTextBox).CustomButton.UseSelectable = true;
            ((MetroTextBox)pathTextBox).Lines = new System.String[0];
            SetLocation(pathTextBox, new System.Drawing.Point(31, 90));
            ((MetroTextBox)pathTextBox).MaxLength = 32767;
            SetControlName(pathTextBox, GetResourceString(4428));
            ((MetroTextBox)pathTextBox).PasswordChar = '\0';
            ((MetroTextBox)pathTextBox).ReadOnly = true;
            ((MetroTextBox)pathTextBox).ScrollBars = System.Windows.Forms.ScrollBars.None;
            ((MetroTextBox)pathTextBox).SelectedText = "";
            ((MetroTextBox)pathTextBox).SelectionLength = 0;
            ((MetroTextBox)pathTextBox).SelectionStart = 0;
            ((MetroTextBox)pathTextBox).ShortcutsEnabled = true;
            ((MetroTextBox)pathTextBox).ShowButton = true;
            SetSize(pathTextBox, new System.Drawing.Size(661, 23));
            SetTabIndex(pathTextBox, 0);
            ((MetroTextBox)pathTextBox).UseSelectable = true;
            ((MetroTextBox)pathTextBox).WaterMarkColor = MakeColor(109, 109, 109);
            ((MetroTextBox)pathTextBox).WaterMarkFont = new System.Drawing.Font((System.String)GetResourceString(4450), 12F,
                System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            ((MetroTextBox)pathTextBox).ButtonClick += new MetroFramework.Controls.MetroTextBox.ButClick(PathTextBox_ButtonClick);

            SetAutoSize(pathLabel, true);
            SetLocation(pathLabel, new System.Drawing.Point(18, 68));
            SetControlName(pathLabel, GetResourceString(4470));
            SetSize(pathLabel, new System.Drawing.Size(89, 19));
            SetTabIndex(pathLabel, 15);
            SetText(pathLabel, GetResourceString(4492));

            SetBackColor(cancelButton, MakeColor(0, 122, 204));
            SetFlatStyle(cancelButton, System.Windows.Forms.FlatStyle.Flat);
            SetForeColor(cancelButton, WhiteColor());
            SetLocation(cancelButton, new System.Drawing.Point(506, 278));
            SetControlName(cancelButton, GetResourceString(4522));
            SetSize(cancelButton, new System.Drawing.Size(90, 27));
            SetTabIndex(cancelButton, 6);
            SetText(cancelButton, GetResourceString(4544));
            SetTextImageRelation(cancelButton, System.Windows.Forms.TextImageRelation.TextBeforeImage);
            SetUseVisualStyleBackColor(cancelButton, false);
            AddClickHandler(cancelButton, new System.EventHandler(CancelButton_Click));

            SetAutoScaleDimensions(this, new System.Drawing.SizeF(6F, 13F));
            SetAutoScaleMode(this, System.Windows.Forms.AutoScaleMode.Font);
            SetClientSize(this, new System.Drawing.Size(709, 338));
            AddControl(GetControls(this), cancelButton);
            AddControl(GetControls(this), okButton);
            AddControl(GetControls(this), bottomRightLabel);
            AddControl(GetControls(this), bottomRightComboBox);
            AddControl(GetControls(this), optionCheckBox);
            AddControl(GetControls(this), topRightLabel);
            AddControl(GetControls(this), topRightComboBox);
            AddControl(GetControls(this), topLeftLabel);
            AddControl(GetControls(this), topLeftComboBox);
            AddControl(GetControls(this), bottomLeftLabel);
            AddControl(GetControls(this), bottomLeftComboBox);
            AddControl(GetControls(this), pathTextBox);
            AddControl(GetControls(this), pathLabel);
            SetIcon(this, GetResourceObject(resources, GetResourceString(3260)));
            SetMaximizeBox(this, false);
            SetMinimizeBox(this, false);
            SetFormName(this, GetResourceString(4560));
            base.Resizable = false;
            SetText(this, GetResourceString(1766));
            base.Theme = MetroFramework.MetroThemeStyle.Default;
            EndInitialize(styleManager);
            ResumeLayoutOf(this, false);
            PerformControlLayout(this);
        }

        /// <summary>
        /// Static hook run at startup; it only forwards to AppHost.Bootstrapper.Initialize.
        /// </summary>
        internal static void RunStartup()
        {
            AppHost.Bootstrapper.Initialize();
        }

        /// <summary>
        /// Every helper below casts its object argument; passing a control of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetBackColor(object target, System.Drawing.Color value)
        {
            ((System.Windows.Forms.Control)target).BackColor = value;
        }

        internal static System.Windows.Forms.DialogResult ShowFolderDialog(object dialog)
        {
            return ((System.Windows.Forms.CommonDialog)dialog).ShowDialog();
        }

        /// <summary>
        /// The path comes back as object; it is read only after the folder browser returns OK.
        /// </summary>
        internal static object GetSelectedPath(object dialog)
        {
            return ((System.Windows.Forms.FolderBrowserDialog)dialog).SelectedPath;
        }

        /// <summary>
        /// value is cast to string, so a non-string argument throws.
        /// </summary>
        internal static void SetText(object target, object value)
        {
            ((System.Windows.Forms.Control)target).Text = (string)value;
        }

        internal static void SetDialogResult(object form, System.Windows.Forms.DialogResult value)
        {
            ((System.Windows.Forms.Form)form).DialogResult = value;
        }

        internal static void CloseForm(object form)
        {
            ((System.Windows.Forms.Form)form).Close();
        }

        internal static void DisposeObject(object target)
        {
            ((System.IDisposable)target).Dispose();
        }

        /// <summary>
        /// The int token is forwarded unchanged to k.TypeHandleResolver.Resolve.
        /// InitializeComponent turns the handle into a Type to build the ComponentResourceManager
        /// from which the form icon is read.
        /// </summary>
        internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return k.TypeHandleResolver.Resolve(token);
        }

        internal static System.Type ToRuntimeType(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }

        internal static void StartInit(object target)
        {
            ((System.ComponentModel.ISupportInitialize)target).BeginInit();
        }

        internal static void PauseLayout(object target)
        {
            ((System.Windows.Forms.Control)target).SuspendLayout();
        }

        /// <summary>
        /// Alpha is always 255. For example, (0, 122, 204) gives the opaque button colour, and any
        /// component outside 0 to 255 throws ArgumentException.
        /// </summary>
        internal static System.Drawing.Color MakeColor(int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        internal static void SetFlatStyle(object target, System.Windows.Forms.FlatStyle value)
        {
            ((System.Windows.Forms.ButtonBase)target).FlatStyle = value;
        }

        internal static System.Drawing.Color WhiteColor()
        {
            return System.Drawing.Color.White;
        }

        internal static void SetForeColor(object target, System.Drawing.Color value)
        {
            ((System.Windows.Forms.Control)target).ForeColor = value;
        }

        internal static void SetLocation(object target, System.Drawing.Point value)
        {
            ((System.Windows.Forms.Control)target).Location = value;
        }

        /// <summary>
        /// Every control name, caption, combo item and the watermark font family reach the form
        /// through this lookup by numeric id, which is why callers cast the result.
        /// </summary>
        internal static object GetResourceString(int id)
        {
            return Localization.ResourceLookup.GetString(id);
        }

        internal static void SetControlName(object target, object value)
        {
            ((System.Windows.Forms.Control)target).Name = (string)value;
        }

        internal static void SetSize(object target, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Control)target).Size = value;
        }

        internal static void SetTabIndex(object target, int value)
        {
            ((System.Windows.Forms.Control)target).TabIndex = value;
        }

        internal static void SetTextImageRelation(object target, System.Windows.Forms.TextImageRelation value)
        {
            ((System.Windows.Forms.ButtonBase)target).TextImageRelation = value;
        }

        internal static void SetUseVisualStyleBackColor(object target, bool value)
        {
            ((System.Windows.Forms.ButtonBase)target).UseVisualStyleBackColor = value;
        }

        internal static void AddClickHandler(object target, object handler)
        {
            ((System.Windows.Forms.Control)target).Click += (System.EventHandler)handler;
        }

        internal static void SetAutoSize(object target, bool value)
        {
            ((System.Windows.Forms.Control)target).AutoSize = value;
        }

        internal static void SetFormattingEnabled(object target, bool value)
        {
            ((System.Windows.Forms.ListControl)target).FormattingEnabled = value;
        }

        internal static void SetItemHeight(object target, int value)
        {
            ((System.Windows.Forms.ComboBox)target).ItemHeight = value;
        }

        internal static object GetItems(object target)
        {
            return ((System.Windows.Forms.ComboBox)target).Items;
        }

        /// <summary>
        /// AddRange keeps array order, so the order of ids in InitializeComponent is the order
        /// shown in the drop-down.
        /// </summary>
        internal static void AddItems(object items, object values)
        {
            ((System.Windows.Forms.ComboBox.ObjectCollection)items).AddRange((object[])values);
        }

        internal static void SetAutoScaleDimensions(object target, System.Drawing.SizeF value)
        {
            ((System.Windows.Forms.ContainerControl)target).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object target, System.Windows.Forms.AutoScaleMode value)
        {
            ((System.Windows.Forms.ContainerControl)target).AutoScaleMode = value;
        }

        internal static void SetClientSize(object form, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Form)form).ClientSize = value;
        }

        internal static object GetControls(object target)
        {
            return ((System.Windows.Forms.Control)target).Controls;
        }

        internal static void AddControl(object controls, object control)
        {
            ((System.Windows.Forms.Control.ControlCollection)controls).Add((System.Windows.Forms.Control)control);
        }

        /// <summary>
        /// ResourceManager.GetObject returns null for a missing name, and SetIcon then assigns a
        /// null icon instead of throwing.
        /// </summary>
        internal static object GetResourceObject(object resources, object name)
        {
            return ((System.Resources.ResourceManager)resources).GetObject((string)name);
        }

        internal static void SetIcon(object form, object icon)
        {
            ((System.Windows.Forms.Form)form).Icon = (System.Drawing.Icon)icon;
        }

        internal static void SetMaximizeBox(object form, bool value)
        {
            ((System.Windows.Forms.Form)form).MaximizeBox = value;
        }

        internal static void SetMinimizeBox(object form, bool value)
        {
            ((System.Windows.Forms.Form)form).MinimizeBox = value;
        }

        internal static void SetFormName(object target, object value)
        {
            ((System.Windows.Forms.Control)target).Name = (string)value;
        }

        internal static void EndInitialize(object target)
        {
            ((System.ComponentModel.ISupportInitialize)target).EndInit();
        }

        /// <summary>
        /// With false, no layout happens here; PerformControlLayout then runs the single pass once
        /// all controls are in place.
        /// </summary>
        internal static void ResumeLayoutOf(object target, bool performLayout)
        {
            ((System.Windows.Forms.Control)target).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object target)
        {
            ((System.Windows.Forms.Control)target).PerformLayout();
        }
    }
}
