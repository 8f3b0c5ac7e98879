/*
 * Adds a CriterionDescriptor to a Telerik filter descriptor and uses it for a custom text form.
 * The shorter constructors pass caseSensitive false and a null member type to the full one.
 */
using System;
using Telerik.Windows.Data;

namespace PRIBENIA.ProSteward360.Authoring.Controls.Types
{
    public class AuthFilterDescriptor : FilterDescriptor
    {
        public AuthFilterDescriptor(string member, FilterOperator filterOperator, object filterValue, CriterionDescriptor criterionDescriptor)
            : this(member, filterOperator, filterValue, false, null, criterionDescriptor)
        {
        }

        public AuthFilterDescriptor(string member, FilterOperator filterOperator, object filterValue, bool caseSensitive, CriterionDescriptor criterionDescriptor)
            : this(member, filterOperator, filterValue, caseSensitive, null, criterionDescriptor)
        {
        }

        public AuthFilterDescriptor(string member, FilterOperator filterOperator, object filterValue, bool caseSensitive, Type memberType, CriterionDescriptor criterionDescriptor)
            : base(member, filterOperator, filterValue, caseSensitive, memberType)
        {
            this.CriterionDescriptor = criterionDescriptor;
        }

        public CriterionDescriptor CriterionDescriptor { get; set; }
        public override string ToString()
        {
            // Only a descriptor with a column name and a non-null value gets the custom form;
            // otherwise the base text is used. Example: column Symbol, operator Contains and value
            // df give [Symbol] Contains "df" followed by the logical operator's text and a
            // trailing space, so several results can be joined end to end.
            if (this.CriterionDescriptor != null && !string.IsNullOrEmpty(this.CriterionDescriptor.ColumnName) && this.CriterionDescriptor.ColumnValue != null)
            {
                // Standard Telerik Rendering: "[Display Name] Contains “df” OR [Symbol] Contains “df” OR [Name] Contains “df” OR "

                return "[" + this.CriterionDescriptor.ColumnName + "] " + this.Operator.ToString() + " \"" + this.CriterionDescriptor.ColumnValue.ToString()  + "\" " + this.CriterionDescriptor.LogicalOperator.ToString() + " ";
            }
            else
                return base.ToString();
        }
    }
}
