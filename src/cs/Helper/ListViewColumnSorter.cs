/*
 * Sorts ListView rows by the text of one column, set through SortColumn and Order before the list
 * sorts again. Compare reads both rows' cell texts, compares them as numbers when both parse as
 * double and case-insensitively as text otherwise, and flips the sign for descending order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace cs
{
    /// <summary>
    /// Sortiert die Einträge einer ListView nach der angeklickten Spalte;
    /// Zahlen (z.B. die Entfernung) werden als Zahlen verglichen
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private int sortColumn = 0;
        private SortOrder order = SortOrder.None;
        private CaseInsensitiveComparer textCompare = new CaseInsensitiveComparer();

        public int SortColumn
        {
            get { return sortColumn; }
            set { sortColumn = value; }
        }

        public SortOrder Order
        {
            get { return order; }
            set { order = value; }
        }

        public int Compare(object x, object y)
        {
            // With no order set, every pair counts as equal, so the rows keep their order.
            if (order == SortOrder.None)
                return 0;
            string sx = ColumnText((ListViewItem)x);
            string sy = ColumnText((ListViewItem)y);
            int result;
            double dx, dy;
            // Numbers compare by value. "10.5" sorts after "9" here, whereas as text it would sort
            // before it. Both sides must parse, so a number against an empty cell falls back to
            // text.
            if (Double.TryParse(sx, out dx) && Double.TryParse(sy, out dy))
                result = dx.CompareTo(dy);
            else
                result = textCompare.Compare(sx, sy);
            return order == SortOrder.Ascending ? result : -result;
        }

        private string ColumnText(ListViewItem lvi)
        {
            // Rows with fewer cells than SortColumn compare as an empty string.
            if (sortColumn < lvi.SubItems.Count)
                return lvi.SubItems[sortColumn].Text;
            return "";
        }
    }
}
