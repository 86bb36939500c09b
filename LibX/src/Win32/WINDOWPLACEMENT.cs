/*
 * Keeps three integers and three position values in declared order, so marshaling to native code
 * matches this field order.
 */
using System;
using System.Runtime.InteropServices;

namespace LibX.Win32
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}
