using System.Windows.Forms;

namespace BlueCiuccNET
{
    public class ListViewHelper
    {
        private const uint LVM_SETCOLUMNWIDTH = 0x101E;
        private const uint LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        private const uint LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
        private const int LVS_EX_DOUBLEBUFFER = 0x10000;

        public static void DoubleBuffer(ListView AListView)
        {
            // Reads the current extended style and ORs in the double-buffer bit, so the other
            // extended styles stay set. Reading Handle creates the window handle if it does not
            // exist yet.
            uint dwStyle = (uint)(Module1.SendMessageW(AListView.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0u, 0) | LVS_EX_DOUBLEBUFFER);
            Module1.SendMessageW(AListView.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, 0u, (int)dwStyle);
        }

        public static void SetColumnWidth(ListView AListView, int columnIndex, int Width)
        {
            Module1.SendMessageW(AListView.Handle, LVM_SETCOLUMNWIDTH, (uint)columnIndex, (ushort)Width);
        }
    }
}
