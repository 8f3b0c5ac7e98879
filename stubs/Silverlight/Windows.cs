// Stand-in for Silverlight's System.Windows: elements with a parent, inherited DataContext,
// styles whose setters apply when Style is set, routed mouse handlers, the application and its
// resources, and an in-process clipboard. Nothing is drawn or laid out.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum TextWrapping
    {
        NoWrap,
        Wrap
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }

    [Flags]
    public enum DragDropEffects
    {
        None = 0,
        Copy = 1,
        Move = 2,
        Link = 4
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TemplatePartAttribute : Attribute
    {
        public string Name { get; set; }

        public Type Type { get; set; }
    }

    public sealed class RoutedEvent
    {
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class UIElement : DependencyObject
    {
        public static readonly RoutedEvent MouseLeftButtonDownEvent = new RoutedEvent();

        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), null);

        private readonly List<Tuple<RoutedEvent, Delegate, bool>> handlers = new List<Tuple<RoutedEvent, Delegate, bool>>();

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public void AddHandler(RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            handlers.Add(Tuple.Create(routedEvent, handler, handledEventsToo));
        }

        /// <summary>
        /// Once a handler marks the press handled, only handlers added with handledEventsToo hear it.
        /// </summary>
        internal void RaiseMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The press reaches only this element's own handlers and does not bubble up to Parent,
            // unlike Silverlight, where MouseLeftButtonDown bubbles.
            foreach (Tuple<RoutedEvent, Delegate, bool> handler in handlers)
                if (handler.Item1 == MouseLeftButtonDownEvent && (!e.Handled || handler.Item3)) ((MouseButtonEventHandler)handler.Item2)(this, e);
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), null);

        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.Register("Style", typeof(Style), typeof(FrameworkElement), new PropertyMetadata(OnStyleChanged));

        public static readonly DependencyProperty MarginProperty =
            DependencyProperty.Register("Margin", typeof(Thickness), typeof(FrameworkElement), null);

        private ResourceDictionary resources;

        internal Dictionary<string, object> NameScope;

        public object DataContext
        {
            get { return GetValue(DataContextProperty); }
            set { SetValue(DataContextProperty, value); }
        }

        public Style Style
        {
            get { return (Style)GetValue(StyleProperty); }
            set { SetValue(StyleProperty, value); }
        }

        public Thickness Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }

        public string Name { get; set; }

        public DependencyObject Parent { get; internal set; }

        internal DependencyObject TemplatedParent { get; set; }

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary()); }
            set { resources = value; }
        }

        /// <summary>
        /// Nothing here raises this event, unlike Silverlight, which raises it for bindings that
        /// report validation errors.
        /// </summary>
        public event EventHandler<System.Windows.Controls.ValidationErrorEventArgs> BindingValidationError;

        public object FindName(string name)
        {
            object found;
            for (FrameworkElement element = this; element != null; element = element.Parent as FrameworkElement)
                if (element.NameScope != null && element.NameScope.TryGetValue(name, out found)) return found;
            return null;
        }

        public virtual void OnApplyTemplate()
        {
        }

        internal virtual IEnumerable<FrameworkElement> VisualChildren
        {
            get { return new FrameworkElement[0]; }
        }

        internal static void Adopt(DependencyObject parent, object child)
        {
            FrameworkElement element = child as FrameworkElement;
            if (element != null) element.Parent = parent;
        }

        internal override object GetUnsetValue(DependencyProperty dp)
        {
            FrameworkElement parent = Parent as FrameworkElement;
            return dp == DataContextProperty && parent != null ? parent.DataContext : base.GetUnsetValue(dp);
        }

        /// <summary>
        /// Setters are written as local values, so they overwrite values set earlier and are
        /// overwritten by later ones, and the values of a replaced style stay. In Silverlight,
        /// style values rank below local values and go away with their style.
        /// </summary>
        private static void OnStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Style style = e.NewValue as Style;
            if (style != null)
                foreach (Setter setter in style.Setters)
                    d.SetValue(setter.Property, setter.Value);
        }
    }

    [ContentProperty("Setters")]
    public class Style
    {
        private readonly Collection<Setter> setters = new Collection<Setter>();

        public Type TargetType { get; set; }

        public Collection<Setter> Setters
        {
            get { return setters; }
        }
    }

    public class Setter
    {
        public DependencyProperty Property { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Keeps its XAML and builds a new tree from it for each control it is applied to.
    /// </summary>
    public class ControlTemplate
    {
        internal XamlLoader.Template Content;

        public Type TargetType { get; set; }
    }

    public class DataTemplate
    {
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; private set; }

        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.LoadComponent(component, resourceLocator);
        }

        internal void RaiseStartup()
        {
            if (Startup != null) Startup(this, new StartupEventArgs());
        }
    }

    public static class Clipboard
    {
        /// <summary>
        /// The text stays inside this process and no permission is needed, unlike Silverlight,
        /// which uses the system clipboard and can throw SecurityException when access is not
        /// allowed.
        /// </summary>
        private static string text = string.Empty;

        public static string GetText()
        {
            return text;
        }

        public static void SetText(string text)
        {
            Clipboard.text = text;
        }
    }
}

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        /// <summary>
        /// This is always false here, unlike Silverlight, where it is true while a designer hosts
        /// the code.
        /// </summary>
        public static bool IsInDesignTool
        {
            get { return false; }
        }
    }
}

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            FrameworkElement element = reference as FrameworkElement;
            return element == null ? 0 : new List<FrameworkElement>(element.VisualChildren).Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return new List<FrameworkElement>(((FrameworkElement)reference).VisualChildren)[childIndex];
        }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public static class FocusManager
    {
        internal static object FocusedElement;

        public static object GetFocusedElement()
        {
            return FocusedElement;
        }
    }
}

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute
    {
        public XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace)
        {
            XmlNamespace = xmlNamespace;
            ClrNamespace = clrNamespace;
        }

        public string XmlNamespace { get; private set; }

        public string ClrNamespace { get; private set; }
    }
}
