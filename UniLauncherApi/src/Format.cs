namespace Uni_Launcher_Api;

using Uni_Boot_Updater;
using System;

/// <summary>
/// Format allow you to use tool to format data.
/// </summary>
public class Format
{
    /// <summary>
    /// Parse a file size in bytes into a formated string.
    /// </summary>
    /// <param name="size">File size in bytes.</param>
    /// <returns>Formated string.</returns>
    public static string ParseFileSize(long size)
    {
        // The language is read on every call, so a change to GlobalVars.lang applies to the next
        // result.
        if (GlobalVars.lang == "fr")
        {
            // Sizes under 1 KiB are shown as whole bytes, with the French unit letter O.
            if (size < 1024) return $"{size} O";
            else if (size >= 1024 && size < 1048576) return $"{size / 1024} Ko";
            else if (size >= 1048576 && size < 1073741824) return $"{Math.Round(decimal.Divide(size, 1048576), 1)} Mo";
            else if (size >= 1073741824) return $"{Math.Round(decimal.Divide(size, 1073741824), 2)} Go";
        }
        else
        {
            // Kilobytes use integer division and drop the fraction: 1536 gives "1 KB", while
            // megabytes keep one decimal and gigabytes two.
            if (size < 1024) return $"{size} B";
            else if (size >= 1024 && size < 1048576) return $"{size / 1024} KB";
            else if (size >= 1048576 && size < 1073741824) return $"{Math.Round(decimal.Divide(size, 1048576), 1)} MB";
            else if (size >= 1073741824) return $"{Math.Round(decimal.Divide(size, 1073741824), 2)} GB";
        }

        // Every long falls into one of the branches above, so this line is never reached.
        return "0 O";
    }

    /// <summary>
    /// Parse a file size in bytes into a formated download speed string.
    /// </summary>
    /// <param name="size">File size in bytes.</param>
    /// <returns>Formated string.</returns>
    public static string ParseDownloadSpeed(long size)
    {
        if (GlobalVars.lang == "fr")
        {
            // Same thresholds and rounding as ParseFileSize, with a per-second suffix.
            if (size < 1024) return $"{size} O/s";
            else if (size >= 1024 && size < 1048576) return $"{size / 1024} Ko/s";
            else if (size >= 1048576 && size < 1073741824) return $"{Math.Round(decimal.Divide(size, 1048576), 1)} Mo/s";
            else if (size >= 1073741824) return $"{Math.Round(decimal.Divide(size, 1073741824), 2)} Go/s";
        }
        else
        {
            if (size < 1024) return $"{size} B/s";
            else if (size >= 1024 && size < 1048576) return $"{size / 1024} KB/s";
            else if (size >= 1048576 && size < 1073741824) return $"{Math.Round(decimal.Divide(size, 1048576), 1)} MB/s";
            else if (size >= 1073741824) return $"{Math.Round(decimal.Divide(size, 1073741824), 2)} GB/s";
        }

        // Every long falls into one of the branches above, so this line is never reached.
        return "0 O/s";
    }
}
