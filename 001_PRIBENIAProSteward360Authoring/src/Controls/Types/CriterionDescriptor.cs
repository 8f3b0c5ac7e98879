/*
 * Takes a fixed copy of a Telerik FilterCriterion, storing its column index, name, value and
 * logical operator in readonly fields when it is constructed.
 */
using Telerik.Windows.Data;

namespace PRIBENIA.ProSteward360.Authoring.Controls.Types
{
    public class CriterionDescriptor
    {
        #region Public Fields

        public readonly int ColumnIndex;

        public readonly string ColumnName;

        public readonly object ColumnValue;

        public readonly FilterCompositionLogicalOperator LogicalOperator;

        #endregion

        #region Constructors

        public CriterionDescriptor(FilterCriterion criterion)
        {
            // The criterion must have a column index set, because only its Value is copied into
            // the int field.
            ColumnIndex = criterion.ColumnIndex.Value;
            ColumnName = criterion.ColumnName;
            ColumnValue = criterion.ColumnValue;
            LogicalOperator = criterion.LogicalOperator;
        }
        #endregion
    }
}
