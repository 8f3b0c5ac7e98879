/*
 * Holds one filter row: the chosen column, a comparison operator, a value, and the logical
 * operator joining this row to others. Every settable member raises PropertyChanged so the row can
 * be bound. Assigning ColumnIndex looks the index up in the ColumnDescriptors dictionary and
 * copies that column's name, candidate values, member path and type. It then adjusts the operator
 * list so that Contains is offered only for string columns or when no type is known.
 */
namespace PRIBENIA.ProSteward360.Authoring.Controls.Types
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.UI;
    using Telerik.Windows.Data;

    public class FilterCriterion : INotifyPropertyChanged
    {
        /// <summary>
        /// Keyed by column index; only SetColumnProperties reads it, when ColumnIndex changes.
        /// </summary>
        private Dictionary<int, ColumnDescriptor> columnDescriptors;

        /// <summary>
        /// Starts with an empty dictionary. Setting a non-null ColumnIndex needs an entry for that
        /// key, so until ColumnDescriptors is replaced the lookup throws KeyNotFoundException.
        /// </summary>
        public FilterCriterion()
            : this(new Dictionary<int, ColumnDescriptor>())
        {
        }

        public FilterCriterion(Dictionary<int, ColumnDescriptor> columnDescriptors)
        {
            this.columnDescriptors = columnDescriptors;
            // The operator collection is created once, here. Later changes only insert or remove
            // Contains, so bindings keep the same collection instance.
            this.PopulateFilterOperators();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Dictionary<int, ColumnDescriptor> ColumnDescriptors
        {
            get
            {
                return this.columnDescriptors;
            }

            set
            {
                // Replacing the dictionary does not refresh ColumnName or the other derived
                // values; they keep the old column's data until ColumnIndex changes again.
                this.columnDescriptors = value;
            }
        }

        private int? columnIndex;
        public int? ColumnIndex
        {
            get
            {
                return this.columnIndex;
            }

            set
            {
                // A nullable comparison: assigning the same index, or null twice, skips both the
                // notification and the column refresh.
                if (value != this.columnIndex)
                {
                    this.columnIndex = value;
                    this.NotifyPropertyChanged("ColumnIndex");
                    // ColumnIndex is announced before the derived values update. ColumnName,
                    // DataMemberPath and DataMemberType raise no event of their own; only
                    // ColumnValues does, and FilterOperator if it gets reset.
                    this.SetColumnProperties();
                }
            }
        }

        private string columnName;
        public string ColumnName
        {
            get
            {
                return this.columnName;
            }
        }

        private object columnValue;
        public object ColumnValue
        {
            get
            {
                return this.columnValue;
            }

            set
            {
                // With object operands this is a reference comparison, so two separately boxed 5s
                // count as different and each raises ColumnValue.
                if (value != this.columnValue)
                {
                    this.columnValue = value;
                    this.NotifyPropertyChanged("ColumnValue");
                }
            }
        }

        private IEnumerable columnValues;
        public IEnumerable ColumnValues
        {
            get
            {
                return this.columnValues;
            }

            private set
            {
                // Also a reference comparison: an equal but different sequence object still
                // notifies.
                if (value != this.columnValues)
                {
                    this.columnValues = value;
                    this.NotifyPropertyChanged("ColumnValues");
                }
            }
        }

        private string dataMemberPath;
        public string DataMemberPath
        {
            get
            {
                return this.dataMemberPath;
            }
        }

        private System.Type dataMemberType;
        public System.Type DataMemberType
        {
            get
            {
                return this.dataMemberType;
            }
        }

        /// <summary>
        /// IsEqualTo is the starting operator and the fallback, because it is never removed from
        /// the list.
        /// </summary>
        private FilterOperator filterOperator = FilterOperator.IsEqualTo;
        public FilterOperator FilterOperator
        {
            get
            {
                return this.filterOperator;
            }

            set
            {
                if (value != this.filterOperator)
                {
                    this.filterOperator = value;
                    this.NotifyPropertyChanged("FilterOperator");
                }
            }
        }

        private ObservableCollection<FilterOperator> filterOperators;
        public ObservableCollection<FilterOperator> FilterOperators
        {
            get
            {
                return this.filterOperators;
            }
        }

        /// <summary>
        /// Starts at the enum's default (zero) value until a binding sets it.
        /// </summary>
        private FilterCompositionLogicalOperator logicalOperator;
        public FilterCompositionLogicalOperator LogicalOperator
        {
            get
            {
                return this.logicalOperator;
            }

            set
            {
                if (value != this.logicalOperator)
                {
                    this.logicalOperator = value;
                    this.NotifyPropertyChanged("LogicalOperator");
                }
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The order sets where Contains sits: index 5, just before IsNotEqualTo.
        /// SetColumnProperties relies on that position when it inserts Contains again.
        /// </summary>
        private void PopulateFilterOperators()
        {
            this.filterOperators = new ObservableCollection<FilterOperator>();

            this.filterOperators.Add(FilterOperator.IsEqualTo);
            this.filterOperators.Add(FilterOperator.IsGreaterThan);
            this.filterOperators.Add(FilterOperator.IsLessThan);
            this.filterOperators.Add(FilterOperator.IsGreaterThanOrEqualTo);
            this.filterOperators.Add(FilterOperator.IsLessThanOrEqualTo);
            this.filterOperators.Add(FilterOperator.Contains);
            this.filterOperators.Add(FilterOperator.IsNotEqualTo);
        }

        private void SetColumnProperties()
        {
            if (columnIndex.HasValue)
            {
                // Every field is read from the same descriptor. The column name, path and type are
                // written to fields without notification, while ColumnValues goes through its
                // notifying setter.
                this.columnName = this.columnDescriptors[this.columnIndex.Value].ColumnName;
                this.ColumnValues = this.columnDescriptors[this.columnIndex.Value].ColumnValues;
                this.dataMemberPath = this.columnDescriptors[this.columnIndex.Value].DataMemberPath;
                this.dataMemberType = this.columnDescriptors[this.columnIndex.Value].DataMemberType;
            }
            else
            {
                // Clearing the column empties all four values. A null DataMemberType then counts
                // as string-like below.
                this.columnName = null;
                this.ColumnValues = null;
                this.dataMemberPath = null;
                this.dataMemberType = null;
            }

            if (this.DataMemberType == null || this.DataMemberType == typeof(string))
            {
                // The Contains check stops a duplicate entry when a string column follows another
                // string column.
                if (!this.filterOperators.Contains(FilterOperator.Contains))
                {
                    // Only Contains is ever removed, so the list holds six items here, and index 5
                    // puts Contains back between IsLessThanOrEqualTo and IsNotEqualTo.
                    this.filterOperators.Insert(5, FilterOperator.Contains);
                }
            }
            else
            {
                // Remove does nothing if Contains is already gone, as for a second non-string
                // column in a row.
                this.filterOperators.Remove(FilterOperator.Contains);
                // If Contains was selected, it is no longer offered, so the operator falls back to
                // IsEqualTo and raises FilterOperator. The reverse switch to a string column
                // leaves the operator unchanged.
                if (!this.filterOperators.Contains(this.FilterOperator))
                {
                    this.FilterOperator = FilterOperator.IsEqualTo;
                }
            }
        }
    }
}
