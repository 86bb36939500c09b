using System;
using System.Runtime.InteropServices;

namespace LibX.Win32
{
    /// <summary>
    /// Sequential layout keeps the field order of the Win32 POINT.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }
}
