// Stand-in for Telerik's Telerik.Windows.Data filter descriptors and Telerik.Windows.Persistence
// custom property providers, as the project's code uses them.
using System;

namespace Telerik.Windows.Data
{
    public enum FilterOperator
    {
        IsEqualTo,
        IsNotEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        Contains
    }

    public enum FilterCompositionLogicalOperator
    {
        And,
        Or
    }

    public class FilterDescriptor
    {
        /// <summary>
        /// Only a number is kept here; Telerik's GridViewLength also carries a unit type for Auto
        /// and star widths.
        /// </summary>
        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue, bool isCaseSensitive, Type memberType)
        {
            Member = member;
            Operator = filterOperator;
            Value = filterValue;
        }

        public string Member { get; set; }

        public FilterOperator Operator { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Member + " " + Operator + " " + Value;
        }
    }
}

namespace Telerik.Windows.Persistence.Services
{
    public class CustomPropertyInfo
    {
        public CustomPropertyInfo(string name, Type propertyType)
        {
            Name = name;
            PropertyType = propertyType;
        }

        public string Name { get; private set; }

        public Type PropertyType { get; private set; }
    }

    public interface ICustomPropertyProvider
    {
        CustomPropertyInfo[] GetCustomProperties();

        void InitializeObject(object context);

        object InitializeValue(CustomPropertyInfo customPropertyInfo, object context);

        object ProvideValue(CustomPropertyInfo customPropertyInfo, object context);

        void RestoreValue(CustomPropertyInfo customPropertyInfo, object context, object value);
    }
}
