/*
 * Gets the shell icon for a path as a WPF image. GetFileIcon asks shell32 for an icon handle
 * through the SHFILEINFO struct, makes a BitmapSource from that handle and then frees it. The
 * SHGFI flags choose what the shell fills in and which icon size it returns.
 */
using System;
using System.Runtime.InteropServices;

namespace LibX.Win32
{
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class FileInformation
    {
        /// <summary>
        /// Lengths of the two fixed character arrays in SHFILEINFO. They must match the native
        /// structure, because Marshal.SizeOf and the field offsets depend on them.
        /// </summary>
        private const int MAX_PATH = 260;
        private const int MAX_TYPE = 80;

        /// <summary>
        /// Bit flags combined into uFlags. LargeIcon is 0, so an icon request without SmallIcon
        /// gets the large size.
        /// </summary>
        [Flags]
        public enum SHGFI
        {
            /// <summary>get icon</summary>
            Icon = 0x000000100,
            /// <summary>get display name</summary>
            DisplayName = 0x000000200,
            /// <summary>get type name</summary>
            TypeName = 0x000000400,
            /// <summary>get attributes</summary>
            Attributes = 0x000000800,
            /// <summary>get icon location</summary>
            IconLocation = 0x000001000,
            /// <summary>return exe type</summary>
            ExeType = 0x000002000,
            /// <summary>get system icon index</summary>
            SysIconIndex = 0x000004000,
            /// <summary>put a link overlay on icon</summary>
            LinkOverlay = 0x000008000,
            /// <summary>show icon in selected state</summary>
            Selected = 0x000010000,
            /// <summary>get only specified attributes</summary>
            Attr_Specified = 0x000020000,
            /// <summary>get large icon</summary>
            LargeIcon = 0x000000000,
            /// <summary>get small icon</summary>
            SmallIcon = 0x000000001,
            /// <summary>get open icon</summary>
            OpenIcon = 0x000000002,
            /// <summary>get shell size icon</summary>
            ShellIconSize = 0x000000004,
            /// <summary>pszPath is a pidl</summary>
            PIDL = 0x000000008,
            /// <summary>use passed dwFileAttribute</summary>
            UseFileAttributes = 0x000000010,
            /// <summary>apply the appropriate overlays</summary>
            AddOverlays = 0x000000020,
            /// <summary>Get the index of the overlay</summary>
            OverlayIndex = 0x000000040,
        }

        /// <summary>
        /// The field order and the sequential layout mirror the native structure that the shell
        /// writes into. CharSet.Auto matches the string form that SHGetFileInfo binds to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            /// <summary>
            /// The argument is ignored; this constructor only gives a zeroed struct with empty
            /// strings.
            /// </summary>
            public SHFILEINFO(IntPtr zero)
            {
                hIcon = IntPtr.Zero;
                iIcon = 0;
                dwAttributes = 0;
                szDisplayName = "";
                szTypeName = "";
            }
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_TYPE)]
            public string szTypeName;
        };

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern int SHGetFileInfo(

            string pszPath,
            int dwFileAttributes,
            out SHFILEINFO psfi,
            uint cbfileInfo,
            SHGFI uFlags
        );

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static ImageSource GetFileIcon(string strPath, bool bSmall = false) 
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            Int32 shinfoSize = Marshal.SizeOf(shinfo);

            // With UseFileAttributes the shell picks the icon from the path and the passed
            // attributes without reading the file, so the path does not have to exist.
            if (bSmall)
                SHGetFileInfo(strPath, 256, out shinfo, (uint)shinfoSize, SHGFI.Icon | SHGFI.SmallIcon | SHGFI.UseFileAttributes);
            else
                SHGetFileInfo(strPath, 256, out shinfo, (uint)shinfoSize, SHGFI.Icon | SHGFI.UseFileAttributes);

            IntPtr myFileIcon = shinfo.hIcon;
            BitmapSource ret = Imaging.CreateBitmapSourceFromHIcon(
                        myFileIcon,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());

            // The icon handle belongs to the caller, so it is freed here, after the bitmap has
            // been made from it and not before.
            DestroyIcon(myFileIcon);

            return ret;
        }
    }
}
