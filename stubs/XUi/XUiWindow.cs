// Stand-in for the XUi controls library, which no registry serves: its window type, a plain WPF
// Window, so that UI.GetMainWindow and UI.LoadWindow build and run against it.
namespace XUi.Controls
{
    public class XUiWindow : System.Windows.Window
    {
    }
}
