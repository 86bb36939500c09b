namespace Uni_Launcher_Api;

using XUi.Controls;
using System.Windows;
using System.Windows.Markup;
using System.Text;
using System.IO;

/// <summary>
/// User interface functions and APIs.
/// </summary>
public static class UI
{
    /// <summary>
    /// Return the main window of a <see cref="DependencyObject"/> element.
    /// </summary>
    /// <param name="childElement">[<see cref="DependencyObject"/>] <see cref="FrameworkElement"/> sender.</param>
    /// <returns>[<see cref="XUiWindow"/>] UiX main window.</returns>
    public static XUiWindow? GetMainWindow(object childElement) => Window.GetWindow((FrameworkElement)childElement) as XUiWindow;

    /// <summary>
    /// Load a <see cref="XUiWindow"/> from a string.
    /// </summary>
    /// <param name="xamlWindowText">XAML text.</param>
    /// <returns>Loaded window or null.</returns>
    public static XUiWindow? LoadWindow(string xamlWindowText)
    {
        // The text is encoded as UTF-8 bytes before XamlReader parses it.
        MemoryStream? stream = new MemoryStream(Encoding.UTF8.GetBytes(xamlWindowText));

        // Markup whose root element is not an XUiWindow yields null rather than an exception;
        // malformed markup still throws from XamlReader.Load.
        if (XamlReader.Load(stream) is XUiWindow window)
        {
            stream.Dispose();
            stream.Close();
            return window;
        }
        else
        {
            stream.Dispose();
            stream.Close();
            return null;
        }
    }
}
