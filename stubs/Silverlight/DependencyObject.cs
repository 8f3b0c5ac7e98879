// Stand-in for Silverlight's dependency-property system (System.Windows): registered defaults,
// change callbacks run by SetValue, DataContext inherited from the parent, and bindings read and
// written when the bound property is got or set.
using System.Collections.Generic;
using System.Windows.Data;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) : this(defaultValue, null) { }

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) : this(null, propertyChangedCallback) { }

        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue;
            PropertyChangedCallback = propertyChangedCallback;
        }

        public object DefaultValue { get; private set; }

        public PropertyChangedCallback PropertyChangedCallback { get; private set; }
    }

    public sealed class DependencyProperty
    {
        internal string Name;
        internal Type PropertyType;
        internal PropertyMetadata Metadata;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty { Name = name, PropertyType = propertyType, Metadata = typeMetadata };
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Register(name, propertyType, ownerType, defaultMetadata);
        }

        internal object DefaultValue
        {
            get
            {
                if (Metadata != null && Metadata.DefaultValue != null) return Metadata.DefaultValue;
                return PropertyType.IsValueType && Nullable.GetUnderlyingType(PropertyType) == null ? Activator.CreateInstance(PropertyType) : null;
            }
        }
    }

    public sealed class DependencyPropertyChangedEventArgs
    {
        internal DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public DependencyProperty Property { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }

    public class DependencyObject
    {
        /// <summary>
        /// No thread check is made, unlike Silverlight, which throws UnauthorizedAccessException
        /// when the object is used from a thread other than the UI thread.
        /// </summary>
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            if (!values.TryGetValue(dp, out value)) return GetUnsetValue(dp);
            BindingExpression expression = value as BindingExpression;
            return expression != null ? expression.Read() : value;
        }

        /// <summary>
        /// A Binding given to a property of another type binds it; a two-way bound property writes
        /// the value to the binding's source, and any other binding gives way to the local value.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            // Values are stored without a type check, so a value of the wrong type fails only when
            // a typed getter casts it, unlike Silverlight, whose SetValue throws.
            object oldValue = GetValue(dp), stored;
            values.TryGetValue(dp, out stored);
            BindingExpression expression = stored as BindingExpression;
            if (value is Binding && dp.PropertyType != typeof(Binding))
                values[dp] = new BindingExpression((Binding)value, this, dp);
            else if (expression != null && expression.ParentBinding.Mode == BindingMode.TwoWay)
                expression.Write(value);
            else
                values[dp] = value;
            object newValue = GetValue(dp);
            if (!Equals(oldValue, newValue) && dp.Metadata != null && dp.Metadata.PropertyChangedCallback != null)
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs(dp, oldValue, newValue));
        }

        internal virtual object GetUnsetValue(DependencyProperty dp)
        {
            return dp.DefaultValue;
        }
    }
}
