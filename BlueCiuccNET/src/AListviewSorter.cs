using System.Collections;
using System.Windows.Forms;

namespace BlueCiuccNET
{
    /// <summary>
    /// Base of the list view sorters: the sorted column and its order. Sorting the same column
    /// again flips the order, a new column sorts ascending. Items compare by the text of the
    /// sorted column.
    /// </summary>
    public abstract class AListviewSorter : IComparer
    {
        private int col;
        private bool asc;

        protected AListviewSorter(int Column, bool Ascending)
        {
            col = Column;
            asc = Ascending;
        }

        protected AListviewSorter() : this(0, true)
        {
        }

        public int ColNo
        {
            get { return col; }
        }

        public bool isAsc
        {
            get { return asc; }
        }

        /// <summary>
        /// A column outside the list view's ColCount columns is ignored.
        /// </summary>
        public void SortColumn(int Column)
        {
            if (Column < 0 || Column >= ColCount()) return;
            if (Column == col)
            {
                asc = !asc;
            }
            else
            {
                col = Column;
                asc = true;
            }
        }

        protected abstract int ColCount();

        public int Compare(object x, object y)
        {
            int num = string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            return asc ? num : -num;
        }
    }
}
