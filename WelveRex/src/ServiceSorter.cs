/*
 * Orders ListView items by the text of the selected column for column sorting, reversing the order
 * when sorting is descending.
 */
using BlueCiuccNET;
using System.Collections;
using System.Windows.Forms;

namespace WelveRex
{
	internal class ServiceSorter : AListviewSorter, IComparer
	{
		public ServiceSorter(int Column, bool Ascending) : base(Column, Ascending)
		{
		}

		public ServiceSorter()
		{
		}

		public virtual int Compare(object x, object y)
		{
			int num;
			int colNo = ColNo;
			ListViewItem listViewItem = (ListViewItem)x;
			ListViewItem listViewItem2 = (ListViewItem)y;
			string text = listViewItem.SubItems[colNo].Text;
			string text2 = listViewItem2.SubItems[colNo].Text;
			// Column 3 compares as integers and must hold parseable numbers. For example, "10"
			// versus "9" gives 1, placing 10 after 9, where string comparison would put "10"
			// first.
			num = ((colNo != 3) ? string.Compare(text, text2) : (int.Parse(text) - int.Parse(text2)));
			return isAsc ? num : (-num);
		}

		/// <summary>
		/// Reports four sortable columns, indexed 0 to 3.
		/// </summary>
		protected override int ColCount() => 4;
	}
}
