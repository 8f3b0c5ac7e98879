// Stand-in for Telerik's controls for Silverlight that the project uses: the button, the date
// picker with its watermark text box, the context menu, the template selector and the search of an
// element's children by type.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public enum SelectionOnFocus
    {
        SelectAll,
        Unchanged
    }

    public class RadButton : Button
    {
    }

    public class RadWatermarkTextBox : TextBox
    {
    }

    public class RadDatePicker : Control
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(DateTime?), typeof(RadDatePicker), new PropertyMetadata(OnSelectedValueChanged));

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        public SelectionOnFocus SelectionOnFocus { get; set; }

        public event SelectionChangedEventHandler SelectionChanged;

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadDatePicker picker = (RadDatePicker)d;
            // RadMenuItem is a plain FrameworkElement here with no sub-items, whereas Telerik's
            // derives from HeaderedItemsControl.
            if (picker.SelectionChanged != null) picker.SelectionChanged(picker, new SelectionChangedEventArgs { OriginalSource = picker });
        }
    }

    /// <summary>
    /// isCaseSensitive and memberType are dropped here, while Telerik's descriptor keeps them as
    /// IsCaseSensitive and MemberType.
    /// </summary>
    public class RadMenuItem : FrameworkElement
    {
        public object Header { get; set; }

        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs { OriginalSource = this });
        }
    }

    /// <summary>
    /// Opened and Closed are raised when IsOpen changes.
    /// </summary>
    public class RadContextMenu : FrameworkElement
    {
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), null);

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadContextMenu), new PropertyMetadata(OnIsOpenChanged));

        public RadContextMenu()
        {
            Items = new Collection<object>();
        }

        public Collection<object> Items { get; private set; }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public event RoutedEventHandler Opened;

        public event RoutedEventHandler Closed;

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadContextMenu menu = (RadContextMenu)d;
            RoutedEventHandler handler = (bool)e.NewValue ? menu.Opened : menu.Closed;
            if (handler != null) handler(menu, new RoutedEventArgs { OriginalSource = menu });
        }
    }

    public class DataTemplateSelector
    {
        public virtual DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return null;
        }
    }

    public static class ChildrenExtensions
    {
        /// <summary>
        /// The first element of type T below the element, depth first.
        /// </summary>
        public static T FindChildByType<T>(this DependencyObject element) where T : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                T found = child as T ?? child.FindChildByType<T>();
                if (found != null) return found;
            }
            return null;
        }
    }
}
