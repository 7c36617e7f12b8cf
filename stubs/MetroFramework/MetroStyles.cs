// Stand-in for the MetroFramework (MetroModernUI) library, which is not served on NuGet: the
// style enumerations and colours that the converter's forms name, nothing more.
using System.Drawing;

namespace MetroFramework
{
    public enum MetroColorStyle
    {
        Default,
        Silver,
        Blue,
        Green,
        Lime,
        Teal,
        Orange,
        Brown,
        Pink,
        Magenta,
        Purple,
        Red,
        Yellow
    }

    /// <summary>
    /// Dark is left out here; MetroFramework's MetroThemeStyle also has it.
    /// </summary>
    public enum MetroThemeStyle
    {
        Default,
        Light
    }

    /// <summary>
    /// Small is left out here; MetroFramework's MetroLabelSize has it ahead of Medium, so Medium's
    /// number differs.
    /// </summary>
    public enum MetroLabelSize
    {
        Medium,
        Tall
    }

    public enum MetroLabelWeight
    {
        Regular,
        Bold
    }

    /// <summary>
    /// The accent colour of each style.
    /// </summary>
    public static class MetroColors
    {
        public static Color Silver { get { return Color.FromArgb(85, 85, 85); } }
        public static Color Blue { get { return Color.FromArgb(0, 122, 204); } }
        public static Color Green { get { return Color.FromArgb(0, 138, 0); } }
        public static Color Lime { get { return Color.FromArgb(96, 169, 23); } }
        public static Color Teal { get { return Color.FromArgb(0, 170, 173); } }
        public static Color Orange { get { return Color.FromArgb(243, 119, 53); } }
        public static Color Brown { get { return Color.FromArgb(130, 90, 44); } }
        public static Color Pink { get { return Color.FromArgb(231, 113, 189); } }
        public static Color Magenta { get { return Color.FromArgb(216, 0, 115); } }
        public static Color Purple { get { return Color.FromArgb(124, 65, 153); } }
        public static Color Red { get { return Color.FromArgb(229, 20, 0); } }
        public static Color Yellow { get { return Color.FromArgb(227, 200, 0); } }
    }
}
