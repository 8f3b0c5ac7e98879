// Stand-in for Telerik's RadGridView for Silverlight: a grid of columns over ItemsSource whose
// columns make the cell elements and editors for a row's item through DataMemberBinding, with
// group descriptors and a frozen column count. Nothing is drawn; rows exist only as their items.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls.GridView
{
    [Flags]
    public enum GridViewEditTriggers
    {
        None = 0,
        CellClick = 1,
        CurrentCellClick = 2,
        MouseClick = 4
    }

    public class GridViewCell : Control
    {
    }
}

namespace Telerik.Windows.Controls
{
    public enum ActionOnLostFocus
    {
        CommitEdit,
        CancelEdit,
        None
    }

    public struct GridViewLength
    {
        /// <summary>
        /// Only the path of DataMemberBinding reaches the cell, always two-way; its converter and
        /// other settings are not carried over, unlike Telerik, which binds the cell with
        /// DataMemberBinding's own settings.
        /// </summary>
        public GridViewLength(double value)
            : this()
        {
            Value = value;
        }

        public double Value { get; private set; }
    }

    public class RadGridView : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(RadGridView), null);

        public static readonly DependencyProperty FrozenColumnCountProperty =
            DependencyProperty.Register("FrozenColumnCount", typeof(int), typeof(RadGridView),
            new PropertyMetadata(0, (d, e) => ((RadGridView)d).OnFrozenColumnCountChanged(e)));

        public RadGridView()
        {
            Columns = new GridViewColumnCollection(this);
            GroupDescriptors = new GroupDescriptorCollection();
            AutoGenerateColumns = true;
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public int FrozenColumnCount
        {
            get { return (int)GetValue(FrozenColumnCountProperty); }
            set { SetValue(FrozenColumnCountProperty, value); }
        }

        public GridViewColumnCollection Columns { get; private set; }

        public GroupDescriptorCollection GroupDescriptors { get; private set; }

        public bool AutoGenerateColumns { get; set; }

        public ActionOnLostFocus ActionOnLostFocus { get; set; }

        protected virtual void OnFrozenColumnCountChanged(DependencyPropertyChangedEventArgs e)
        {
        }
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        private readonly RadGridView owner;

        internal GridViewColumnCollection(RadGridView owner)
        {
            this.owner = owner;
        }

        public GridViewColumn this[string uniqueName]
        {
            get { return this.FirstOrDefault(c => c.UniqueName == uniqueName); }
        }

        protected override void InsertItem(int index, GridViewColumn item)
        {
            base.InsertItem(index, item);
            item.DataControl = owner;
            item.DisplayIndex = index;
        }
    }

    public class ColumnGroupDescriptor
    {
        public GridViewColumn Column { get; set; }

        public ListSortDirection? SortDirection { get; set; }
    }

    /// <summary>
    /// While notifications are suspended, changes raise nothing; resuming raises one Reset.
    /// </summary>
    public class GroupDescriptorCollection : ObservableCollection<ColumnGroupDescriptor>
    {
        private bool suspended;

        public void SuspendNotifications()
        {
            suspended = true;
        }

        public void ResumeNotifications()
        {
            suspended = false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!suspended) base.OnCollectionChanged(e);
        }
    }

    public abstract class GridViewColumn : DependencyObject
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(GridViewColumn),
            new PropertyMetadata((d, e) => ((GridViewColumn)d).OnPropertyChanged(new PropertyChangedEventArgs("Header"))));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public string UniqueName { get; set; }

        public int DisplayIndex { get; set; }

        public GridViewLength Width { get; set; }

        public Style CellStyle { get; set; }

        public GridViewEditTriggers EditTriggers { get; set; }

        public RadGridView DataControl { get; internal set; }

        public abstract FrameworkElement CreateCellElement(GridViewCell cell, object dataItem);

        public abstract FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem);

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
        }
    }

    /// <summary>
    /// A column bound to one member of the row's item; its UniqueName defaults to the member's path.
    /// </summary>
    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        private Binding dataMemberBinding;

        public Binding DataMemberBinding
        {
            get { return dataMemberBinding; }
            set
            {
                dataMemberBinding = value;
                if (UniqueName == null) UniqueName = value.Path.Path;
            }
        }

        protected FrameworkElement Bind(FrameworkElement element, DependencyProperty property, object dataItem)
        {
            // xUnit facts on lists of CompositionSearchCriteria for AuthObservableList, AuthList
            // and ObjectComparer. Each fact builds fresh items with Criteria, so no state passes
            // between facts. They pin down how a filter moves items between the list and
            // FilteredItems, how sort descriptions reorder a whole list or a range, how removed,
            // replaced and cleared items gather in DeletedItems, which change notifications are
            // raised, and how the comparer treats several descriptions and nulls.
            element.SetValue(property, new Binding(DataMemberBinding.Path.Path) { Source = dataItem, Mode = BindingMode.TwoWay });
            return element;
        }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return Bind(new TextBlock(), TextBlock.TextProperty, dataItem);
        }

        /// <summary>
        /// A DateTime member is edited in a date picker, any other in a text box.
        /// </summary>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            Type type = dataItem.GetType().GetProperty(DataMemberBinding.Path.Path).PropertyType;
            if (type == typeof(DateTime) || type == typeof(DateTime?))
                return Bind(new RadDatePicker(), RadDatePicker.SelectedValueProperty, dataItem);
            return Bind(new TextBox(), TextBox.TextProperty, dataItem);
        }
    }

    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return Bind(new CheckBox(), CheckBox.IsCheckedProperty, dataItem);
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return Bind(new CheckBox(), CheckBox.IsCheckedProperty, dataItem);
        }
    }
}
