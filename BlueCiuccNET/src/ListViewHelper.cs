/*
 * Reaches native list-view and header features that ListView does not expose, by sending window
 * messages through NativeModule.SendMessageW.
 */
using System;
using System.Windows.Forms;

namespace BlueCiuccNET
{
    public class ListViewHelper
    {
        private const uint LVM_SETCOLUMNWIDTH = 0x101E;
        private const uint LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        private const uint LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
        private const int LVS_EX_DOUBLEBUFFER = 0x10000;
        private const uint LVM_GETHEADER = 0x101F;
        private const uint HDM_GETITEMW = 0x120B;
        private const uint HDM_SETITEMW = 0x120C;
        private const uint HDI_FORMAT = 0x0004;
        private const int HDF_SORTDOWN = 0x0200;
        private const int HDF_SORTUP = 0x0400;

        public static void DoubleBuffer(ListView AListView)
        {
            // A zero wParam makes the set message apply lParam to all extended style bits. So the
            // current style is read first and only the double-buffer bit is added, keeping the
            // rest.
            uint dwStyle = (uint)(NativeModule.SendMessageW(AListView.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0u, 0) | LVS_EX_DOUBLEBUFFER);
            NativeModule.SendMessageW(AListView.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, 0u, (int)dwStyle);
        }

        public static void SetColumnWidth(ListView AListView, int columnIndex, int Width)
        {
            NativeModule.SendMessageW(AListView.Handle, LVM_SETCOLUMNWIDTH, (uint)columnIndex, (ushort)Width);
        }

        /// <summary>
        /// Shows the sort arrow on the sorted column's header and clears it from every other one.
        /// </summary>
        public static unsafe void SetHeaderSortImage(ListView AListView, int columnIndex, bool ascending)
        {
            // Each column's format is read with only HDI_FORMAT in the mask, both arrow flags are
            // cleared, and the chosen arrow is set on the matching column. A columnIndex outside
            // the columns, such as -1, just removes every arrow.
            IntPtr hHeader = (IntPtr)NativeModule.SendMessageW(AListView.Handle, LVM_GETHEADER, 0u, 0);
            for (int i = 0; i < AListView.Columns.Count; i++)
            {
                HDITEM item = new HDITEM();
                item.mask = HDI_FORMAT;
                NativeModule.SendMessageW(hHeader, HDM_GETITEMW, (uint)i, &item);
                item.fmt &= ~(HDF_SORTDOWN | HDF_SORTUP);
                if (i == columnIndex) item.fmt |= ascending ? HDF_SORTUP : HDF_SORTDOWN;
                NativeModule.SendMessageW(hHeader, HDM_SETITEMW, (uint)i, &item);
            }
        }
    }
}
