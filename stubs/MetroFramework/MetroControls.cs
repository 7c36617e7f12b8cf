// Stand-in for MetroFramework's controls (the library is not served on NuGet): each is a thin
// subclass of the Windows Forms control it stands for, with only the members the forms use.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Components;

namespace MetroFramework.Controls
{
    public class MetroPanel : Panel
    {
        public bool HorizontalScrollbarBarColor { get; set; }
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; }
    }

    public class MetroLabel : Label
    {
        private MetroLabelSize fontSize;
        private MetroLabelWeight fontWeight;

        public MetroStyleManager StyleManager { get; set; }

        public bool UseCustomForeColor { get; set; }

        public MetroLabelSize FontSize
        {
            get { return fontSize; }
            set { fontSize = value; UpdateFont(); }
        }

        public MetroLabelWeight FontWeight
        {
            get { return fontWeight; }
            set { fontWeight = value; UpdateFont(); }
        }

        private void UpdateFont()
        {
            Font = new Font(Font.FontFamily, fontSize == MetroLabelSize.Tall ? 18f : 14f, fontWeight == MetroLabelWeight.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
        }
    }

    public class MetroComboBox : ComboBox
    {
        public bool UseSelectable { get; set; }
    }

    public class MetroCheckBox : CheckBox
    {
        public bool UseSelectable { get; set; }
    }

    public class MetroContextMenu : ContextMenuStrip
    {
        public MetroContextMenu(IContainer container) : base(container)
        {
        }
    }

    public class MetroProgressBar : ProgressBar
    {
        public MetroStyleManager StyleManager { get; set; }
        /// <summary>
        /// Only stored here: this bar draws no text, unlike MetroFramework's MetroProgressBar,
        /// which paints its progress text unless HideProgressText is set.
        /// </summary>
        public bool HideProgressText { get; set; }
        public ContentAlignment TextAlign { get; set; }
    }

    /// <summary>
    /// A text box with a button inside its right edge; a click on the button raises ButtonClick.
    /// </summary>
    public class MetroTextBox : TextBox
    {
        public delegate void ButClick(object sender, EventArgs e);

        public event ButClick ButtonClick;

        public MetroTextBox()
        {
            CustomButton = new MetroTextButton();
            CustomButton.Visible = false;
            CustomButton.Click += (sender, e) => ButtonClick?.Invoke(this, e);
            Controls.Add(CustomButton);
        }

        public MetroTextButton CustomButton { get; private set; }

        public bool ShowButton
        {
            get { return CustomButton.Visible; }
            set { CustomButton.Visible = value; }
        }

        public bool UseSelectable { get; set; }
        /// <summary>
        /// Only stored here and no watermark is drawn, unlike MetroFramework's MetroTextBox, which
        /// paints its watermark with this colour and font.
        /// </summary>
        public Color WaterMarkColor { get; set; }
        public Font WaterMarkFont { get; set; }

        public class MetroTextButton : Button
        {
            public MetroColorStyle Style { get; set; }
            public MetroThemeStyle Theme { get; set; }
            public bool UseSelectable { get; set; }
        }
    }
}
