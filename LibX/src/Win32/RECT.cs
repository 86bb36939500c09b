using System;
using System.Runtime.InteropServices;

namespace LibX.Win32
{
    /// <summary>
    /// Sequential layout keeps the field order of the Win32 RECT.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
