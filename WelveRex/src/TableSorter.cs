/*
 * Two list-view sorters built on AListviewSorter that differ only in the column count each
 * reports: four for LocalSorter, seven for RemoteSorter.
 */
using BlueCiuccNET;

namespace WelveRex
{
    class LocalSorter : AListviewSorter, System.Collections.IComparer
    {
        public LocalSorter(int Column, bool Ascending) : base(Column, Ascending)
        {
        }

        /// <summary>
        /// Column and direction are left to whatever the base parameterless constructor sets.
        /// </summary>
        public LocalSorter()
        {

        }

        protected override int ColCount()
        {
            return 4;
        }
    }

    class RemoteSorter : AListviewSorter, System.Collections.IComparer
    {
        public RemoteSorter(int Column, bool Ascending) : base(Column, Ascending)
        {
        }

        public RemoteSorter()
        {

        }

        protected override int ColCount()
        {
            return 7;
        }
    }
}
