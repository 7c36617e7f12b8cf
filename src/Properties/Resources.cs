using System.Drawing;
using System.Resources;

namespace Easy_Convert.Properties
{
    /// <summary>
    /// The program's resources: the texts looked up by name, the forms' resources (see
    /// Resources.resx) and the toolbar and background art, which is missing and stands as blank
    /// placeholder images.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("Easy_Convert.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }

        internal static Bitmap CancelAllImage()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap RemoveCheckedImage()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap RemoveAllImage()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap BackgroundImage()
        {
            return new Bitmap(810, 342);
        }
    }
}
