using System.Windows.Forms;

namespace VideoConverter
{
    /// <summary>
    /// The main window's file list.
    /// </summary>
    internal class ResultListView : ListView
    {
    }
}
