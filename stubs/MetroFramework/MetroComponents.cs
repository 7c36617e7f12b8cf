// Stand-in for MetroFramework's style components (the library is not served on NuGet). The style
// manager hands itself to the form it is given as Owner, which is where the forms read it back.
using System.ComponentModel;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace MetroFramework.Components
{
    public class MetroStyleManager : Component, ISupportInitialize
    {
        private MetroForm owner;

        public MetroStyleManager(IContainer container)
        {
            container.Add(this);
        }

        public MetroColorStyle Style { get; set; }

        public MetroThemeStyle Theme { get; set; }

        public MetroForm Owner
        {
            get { return owner; }
            set
            {
                owner = value;
                if (owner != null)
                    owner.StyleManager = this;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class MetroStyleExtender : Component
    {
        public MetroStyleExtender(IContainer container)
        {
            container.Add(this);
        }

        public MetroColorStyle Style { get; set; }

        public MetroThemeStyle Theme { get; set; }

        public MetroStyleManager StyleManager { get; set; }

        /// <summary>
        /// A themed control takes the light theme's white background.
        /// </summary>
        public void SetApplyMetroTheme(Control control, bool value)
        {
            if (value)
                control.BackColor = System.Drawing.Color.White;
        }
    }
}
