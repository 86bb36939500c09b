/*
 * Saves and restores a window's size, position and show state as an XML string. GetPlacement reads
 * the native placement and serializes it with the shared XmlSerializer. SetPlacement deserializes
 * such a string and applies it to a window. The Window overloads take a WPF window's native handle
 * and call these two.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Xml.Serialization;
using System.Text;
using System.Xml;
using System.IO;

namespace LibX.Win32
{
    public static class WindowManager
    {
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        /// <summary>
        /// Both fields are shared by both directions, so the XML that GetPlacement writes is the
        /// format that SetPlacement reads.
        /// </summary>
        private static Encoding encoding = new UTF8Encoding();
        private static XmlSerializer serializer = new XmlSerializer(typeof(WINDOWPLACEMENT));

        public static void SetPlacement(IntPtr windowHandle, string placementXml)
        {
            if (string.IsNullOrEmpty(placementXml))
            {
                return;
            }

            WINDOWPLACEMENT placement;
            byte[] xmlBytes = encoding.GetBytes(placementXml);

            // A string that is not placement XML makes Deserialize throw
            // InvalidOperationException, and the window is left unchanged.
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(xmlBytes))
                {
                    placement = (WINDOWPLACEMENT)serializer.Deserialize(memoryStream);
                }

                // The length field must hold the struct size for the Win32 call, and flags is
                // cleared, so saved values for either one are never applied.
                placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
                placement.flags = 0;
                // A minimized state is restored as normal: showCmd 2 becomes 1, while other values
                // such as 3 pass through unchanged.
                placement.showCmd = (placement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : placement.showCmd);
                SetWindowPlacement(windowHandle, ref placement);
            }
            catch (InvalidOperationException)
            {
                // Parsing placement XML failed. Fail silently.
            }
        }

        public static string GetPlacement(IntPtr windowHandle)
        {
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
            placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
            // A failed call gives null, which SetPlacement ignores, instead of a zeroed placement.
            if (!GetWindowPlacement(windowHandle, ref placement))
                return null;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    serializer.Serialize(xmlTextWriter, placement);
                    byte[] xmlBytes = memoryStream.ToArray();
                    return encoding.GetString(xmlBytes);
                }
            }
        }

        /// <summary>
        /// WindowInteropHelper.Handle is zero until the window's native window exists, so these
        /// overloads affect a window only after that point.
        /// </summary>
        public static void SetPlacement(this Window window, string placementXml)
        {
            WindowManager.SetPlacement(new WindowInteropHelper(window).Handle, placementXml);
        }

        public static string GetPlacement(this Window window)
        {
            return WindowManager.GetPlacement(new WindowInteropHelper(window).Handle);
        }
    }
}
