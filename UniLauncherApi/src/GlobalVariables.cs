namespace Uni_Launcher_Api;

using Uni_Boot_Updater;
using System.Windows;

/// <summary>
/// Global variables for the launcher api.
/// </summary>
public class GlobalVariables
{
    /// <summary>
    /// Holds an instance used only inside this assembly.
    /// </summary>
    internal RoutedEventArgs presentationCore = new RoutedEventArgs();

    /// <summary>
    /// [<see cref="string"/>] Current launcher language.
    /// </summary>
    public static string lang { get => GlobalVars.lang; set => GlobalVars.lang = value; }
}
