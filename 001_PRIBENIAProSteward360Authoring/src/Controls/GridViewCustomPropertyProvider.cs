using System.Collections.Generic;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Persistence;
using Telerik.Windows.Persistence.Services;
using Telerik.Windows.Data;


namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    /// <summary>
    /// Provides Persistence Framework support for setting/getting the RadGridView column attributes.
    /// </summary>
    public class GridViewCustomPropertyProvider : ICustomPropertyProvider
    {
        #region IPersistenceProvider Members

        /// <summary>
        /// Gets the custom properties.
        /// </summary>
        /// <returns>An array containing the custom properties.</returns>
        public CustomPropertyInfo[] GetCustomProperties()
        {
            // The three names here must match the case labels in ProvideValue and RestoreValue
            // exactly; a name returned but not handled there is saved as null and ignored on
            // restore.
            return new CustomPropertyInfo[] {   new CustomPropertyInfo("Columns", typeof(List<ColumnProxy>)),
                                                new CustomPropertyInfo("GroupDescriptors", typeof(List<GroupDescriptorProxy>)),
                                                new CustomPropertyInfo("FrozenColumnCount", typeof(int)),
                                            };
        }

        /// <summary>
        /// Initializes the context object instance.
        /// </summary>
        /// <param name="context">The object that will be provided for property initialization.</param>
        public void InitializeObject(object context)
        {
            RadGridView grid = context as RadGridView;
            if (grid != null)
            {
                // Existing grouping is cleared before restore so saved group descriptors replace,
                // rather than add to, whatever grouping the grid already has.
                grid.GroupDescriptors.Clear();
            }
        }

        /// <summary>
        /// Initializes a values for a custom property
        /// </summary>
        /// <param name="customPropertyInfo">The info for the property.</param>
        /// <param name="context">The context to initialize value for.</param>
        /// <returns>Property value.</returns>
        public object InitializeValue(CustomPropertyInfo customPropertyInfo, object context)
        {
            return null;
        }

        /// <summary>
        /// Provides a value for a custom persistable property
        /// </summary>
        /// <param name="customPropertyInfo">The info for the property.</param>
        /// <param name="context">The context to provide value for.</param>
        /// <returns>Property value.</returns>
        public object ProvideValue(CustomPropertyInfo customPropertyInfo, object context)
        {
            // Every branch dereferences radGrid, so the context is expected to be a RadGridView;
            // any other context fails as soon as a known property name is handled.
            RadGridView radGrid = context as RadGridView;
            switch (customPropertyInfo.Name)
            {
                case "Columns":
                    List<ColumnProxy> columns = new List<ColumnProxy>();
                    foreach (GridViewColumn column in radGrid.Columns)
                    {
                        // Only the unique name, display position and width are saved; the unique
                        // name is the key used to find the column again on restore.
                        columns.Add(new ColumnProxy { UniqueName = column.UniqueName, DisplayOrder = column.DisplayIndex, Width = column.Width });
                    }
                    return columns;
                case "GroupDescriptors":
                    List<GroupDescriptorProxy> groupDescriptors = new List<GroupDescriptorProxy>();
                    foreach (ColumnGroupDescriptor groupDescriptor in radGrid.GroupDescriptors)
                    {
                        // Each descriptor is saved by its column's unique name, so a grid holding
                        // group descriptors of another type fails the cast in this loop.
                        groupDescriptors.Add(new GroupDescriptorProxy { ColumnUniqueName = groupDescriptor.Column.UniqueName, SortDirection = groupDescriptor.SortDirection });
                    }
                    return groupDescriptors;
                case "FrozenColumnCount":
                    return radGrid.FrozenColumnCount;
            }
            return null;
        }

        /// <summary>
        /// Restores a value for a custom property.
        /// </summary>
        /// <param name="customPropertyInfo">The info for the property.</param>
        /// <param name="context">The context to restore value to.</param>
        /// <param name="value">The property value.</param>
        public void RestoreValue(CustomPropertyInfo customPropertyInfo, object context, object value)
        {
            // Restore requires the derived AuthGridView, not just RadGridView, because the
            // frozen-column branch uses its NotifyFrozenColumnCountChanged switch.
            AuthGridView radGrid = context as AuthGridView;
            switch (customPropertyInfo.Name)
            {
                case "Columns":
                    List<ColumnProxy> columns = value as List<ColumnProxy>;
                    GridViewColumn column;
                    foreach (ColumnProxy columnProxy in columns)
                    {
                        // The indexer looks columns up by unique name, so a saved column that has
                        // since been renamed or removed cannot be matched here and is skipped.
                        column = radGrid.Columns[columnProxy.UniqueName];
                        if (column == null) continue;
                        column.DisplayIndex = columnProxy.DisplayOrder;
                        column.Width = columnProxy.Width;
                    }
                    break;
                case "GroupDescriptors":
                    // Notifications are suspended so the grid regroups once on resume instead of
                    // once per added descriptor; the resume call must be reached for grouping to
                    // take effect.
                    radGrid.GroupDescriptors.SuspendNotifications();
                    radGrid.GroupDescriptors.Clear();
                    List<GroupDescriptorProxy> groupDescriptors = value as List<GroupDescriptorProxy>;
                    ColumnGroupDescriptor groupDescriptor;
                    foreach (GroupDescriptorProxy groupDescriptorProxy in groupDescriptors)
                    {
                        column = radGrid.Columns[groupDescriptorProxy.ColumnUniqueName];
                        if (column == null) continue;
                        groupDescriptor = new ColumnGroupDescriptor();
                        groupDescriptor.Column = column;
                        groupDescriptor.SortDirection = groupDescriptorProxy.SortDirection;
                        radGrid.GroupDescriptors.Add(groupDescriptor);                        
                    }
                    radGrid.GroupDescriptors.ResumeNotifications();
                    break;
                case "FrozenColumnCount":
                    // The flag is lowered only around this assignment so a restored count does not
                    // raise the usual frozen-count change handling; it is set back to true
                    // straight after.
                    radGrid.NotifyFrozenColumnCountChanged = false;
                    // The value is parsed from its string form, so a count stored as text or as a
                    // boxed number both restore, e.g. "2" and 2 both give 2.
                    radGrid.FrozenColumnCount = int.Parse(value.ToString());
                    radGrid.NotifyFrozenColumnCountChanged = true;
                    break;
            }
        }

        #endregion
    }
}
