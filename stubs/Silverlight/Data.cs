// Stand-in for Silverlight's System.Windows.Data: a Binding reads its path from its source (an
// explicit Source, the templated parent, or the target's DataContext) and writes a two-way value
// back, converted to the source property's type.
using System.Globalization;
using System.Reflection;

namespace System.Windows.Data
{
    public enum BindingMode
    {
        OneWay,
        TwoWay
    }

    public enum RelativeSourceMode
    {
        TemplatedParent
    }

    public class RelativeSource
    {
        public RelativeSource(RelativeSourceMode mode)
        {
            Mode = mode;
        }

        public RelativeSourceMode Mode { get; set; }
    }

    public sealed class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public class Binding
    {
        public Binding() { }

        public Binding(string path)
        {
            Path = new PropertyPath(path);
        }

        public PropertyPath Path { get; set; }

        public BindingMode Mode { get; set; }

        public object Source { get; set; }

        public RelativeSource RelativeSource { get; set; }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class BindingExpression
    {
        private readonly DependencyObject target;
        private readonly DependencyProperty property;

        internal BindingExpression(Binding binding, DependencyObject target, DependencyProperty property)
        {
            ParentBinding = binding;
            this.target = target;
            this.property = property;
        }

        public Binding ParentBinding { get; private set; }

        /// <summary>
        /// The value is read through the path again on every get, so it follows the source without
        /// change notification, unlike Silverlight, which updates the target on PropertyChanged.
        /// </summary>
        internal object Read()
        {
            object value = Walk(Names.Length);
            if (value == null) return property.DefaultValue;
            return property.PropertyType == typeof(string) ? value.ToString() : value;
        }

        /// <summary>
        /// A value that does not convert to the source property's type is not written.
        /// </summary>
        internal void Write(object value)
        {
            string[] names = Names;
            object owner = Walk(names.Length - 1);
            if (owner == null) return;
            PropertyInfo sourceProperty = owner.GetType().GetProperty(names[names.Length - 1]);
            Type type = Nullable.GetUnderlyingType(sourceProperty.PropertyType) ?? sourceProperty.PropertyType;
            try
            {
                if (value as string == string.Empty && type != typeof(string)) value = null;
                else if (value != null && !type.IsInstanceOfType(value)) value = System.Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return;
            }
            sourceProperty.SetValue(owner, value, null);
        }

        /// <summary>
        /// The value reached from the source through the path's first count names.
        /// </summary>
        private object Walk(int count)
        {
            object value = Source;
            string[] names = Names;
            // A name that is not a public property of the value throws NullReferenceException
            // here, unlike Silverlight, where a broken path only leaves the binding without a
            // value.
            for (int i = 0; i < count && value != null; i++)
                value = value.GetType().GetProperty(names[i]).GetValue(value, null);
            return value;
        }

        private string[] Names
        {
            get { return ParentBinding.Path == null || ParentBinding.Path.Path == "" ? new string[0] : ParentBinding.Path.Path.Split('.'); }
        }

        private object Source
        {
            get
            {
                if (ParentBinding.Source != null) return ParentBinding.Source;
                FrameworkElement element = target as FrameworkElement;
                if (element == null) return null;
                return ParentBinding.RelativeSource != null ? element.TemplatedParent : element.DataContext;
            }
        }
    }
}
