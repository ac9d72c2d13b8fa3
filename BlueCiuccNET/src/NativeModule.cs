/*
 * Declares user32 imports for sending window messages and destroying icon handles, plus the
 * header-item record that one SendMessageW overload passes by pointer. The caller owns the record
 * and must keep it alive for the whole call.
 */
using System;
using System.Runtime.InteropServices;

namespace BlueCiuccNET
{
    internal static unsafe class NativeModule
    {
        [DllImport("user32.dll")]
        internal static extern int SendMessageW(IntPtr hWnd, uint Msg, uint wParam, int lParam);

        /// <summary>
        /// Same entry point as the int overload, but lParam is a pointer to a caller-filled HDITEM,
        /// which the callee reads or writes in place.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SendMessageW(IntPtr hWnd, uint Msg, uint wParam, HDITEM* lParam);

        [DllImport("user32.dll")]
        internal static extern int DestroyIcon(IntPtr hIcon);
    }

    /// <summary>
    /// Sequential layout keeps the fields in declared order, so the record matches the native
    /// header item field for field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct HDITEM
    {
        public uint mask;
        public int cxy;
        public IntPtr pszText;
        public IntPtr hbm;
        public int cchTextMax;
        public int fmt;
        public IntPtr lParam;
        public int iImage;
        public int iOrder;
        public uint type;
        public IntPtr pvFilter;
        public uint state;
    }
}
