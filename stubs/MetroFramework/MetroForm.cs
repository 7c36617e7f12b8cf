// Stand-in for MetroFramework's MetroForm (the library is not served on NuGet): a plain Windows
// Forms form that keeps the style properties the converter sets and reads.
using System.Windows.Forms;
using MetroFramework.Components;

namespace MetroFramework.Forms
{
    public enum MetroFormTextAlign
    {
        Left,
        Center,
        Right
    }

    public class MetroForm : Form
    {
        public MetroStyleManager StyleManager { get; set; }

        public MetroColorStyle Style { get; set; }

        public MetroThemeStyle Theme { get; set; }

        public MetroFormTextAlign TextAlign { get; set; }

        /// <summary>
        /// A form that is not resizable gets a fixed border.
        /// </summary>
        public bool Resizable
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable; }
            set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }
    }
}
