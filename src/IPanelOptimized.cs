using System.Windows.Forms;

namespace TorvoTro
{
    /// <summary>
    /// Base of the main window's panels. MainForm keeps whichever panel is shown as a Panel.
    /// </summary>
    public class IPanelOptimized : Panel
    {
    }
}

namespace Utility
{
    /// <summary>
    /// Marks the main window; it has no members.
    /// </summary>
    public interface IFormOptimized
    {
    }
}
