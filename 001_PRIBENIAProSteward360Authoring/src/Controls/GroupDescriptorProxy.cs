/*
 * Holds a grouped column's unique name and optional sort direction for saving and restoring a
 * grid's grouping.
 */
using System.ComponentModel;
using System.Windows;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    public class GroupDescriptorProxy
    {
        #region Properties

        public string ColumnUniqueName { get; set; }
        public ListSortDirection? SortDirection { get; set; }

        #endregion
    }
}
