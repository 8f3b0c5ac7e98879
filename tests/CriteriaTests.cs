/*
 * Tests for the filter and sort criterion models and the helpers around them: column descriptors,
 * filter descriptor text, the value template selector and the toolbar visibility converter. Most
 * tests build a FilterCriterion over a fixed map of two columns, a string column with a list of
 * values and a nullable decimal column without one. They then check what choosing a column or an
 * operator does to the rest of the criterion. The converter test walks every toolbar element name
 * against its flag and against the separator rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using PRIBENIA.ProSteward360.Authoring.Controls;
using PRIBENIA.ProSteward360.Authoring.Controls.Types;
using Telerik.Windows.Data;
using Xunit;

namespace Tests
{
    public class CriteriaTests
    {
        /// <summary>
        /// Key 0 is a text column with offered values and key 1 is a numeric column with none. The
        /// tests rely on this layout for the operator and template checks.
        /// </summary>
        private static FilterCriterion Criterion()
        {
            return new FilterCriterion(new Dictionary<int, ColumnDescriptor>
            {
                { 0, new ColumnDescriptor { ColumnName = "Material", ColumnValues = new[] { "Iron", "Tin" }, DataMemberPath = "MATERIAL_SHORT_NAME", DataMemberType = typeof(string) } },
                { 1, new ColumnDescriptor { ColumnName = "Minimum", DataMemberPath = "MinValue", DataMemberType = typeof(decimal?) } }
            });
        }

        [Fact]
        public void FilterCriterionTakesItsColumnFromTheMap()
        {
            var criterion = Criterion();
            var changed = new List<string>();
            criterion.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // Choosing a column index copies the name, values, member path and type from the map
            // entry. Only ColumnIndex and ColumnValues raise PropertyChanged.
            criterion.ColumnIndex = 0;
            Assert.Equal("Material", criterion.ColumnName);
            Assert.Equal(new[] { "Iron", "Tin" }, criterion.ColumnValues);
            Assert.Equal("MATERIAL_SHORT_NAME", criterion.DataMemberPath);
            Assert.Equal(typeof(string), criterion.DataMemberType);
            Assert.Equal(new[] { "ColumnIndex", "ColumnValues" }, changed);

            criterion.ColumnValue = "Iron";
            criterion.LogicalOperator = FilterCompositionLogicalOperator.Or;
            // The descriptor takes a snapshot: the later change to "Tin" does not reach it.
            var descriptor = new CriterionDescriptor(criterion);
            criterion.ColumnValue = "Tin";
            Assert.Equal(0, descriptor.ColumnIndex);
            Assert.Equal("Material", descriptor.ColumnName);
            Assert.Equal("Iron", descriptor.ColumnValue);
            Assert.Equal(FilterCompositionLogicalOperator.Or, descriptor.LogicalOperator);
            // A criterion with no column chosen cannot be turned into a descriptor.
            Assert.Throws<InvalidOperationException>(() => new CriterionDescriptor(new FilterCriterion()));
        }

        [Fact]
        public void ContainsIsOfferedForTextOnly()
        {
            var criterion = Criterion();
            // Contains is set while no column is chosen. Moving to the numeric column then drops
            // Contains from the offered operators and resets the operator to IsEqualTo.
            criterion.FilterOperator = FilterOperator.Contains;
            criterion.ColumnIndex = 1;
            Assert.DoesNotContain(FilterOperator.Contains, criterion.FilterOperators);
            Assert.Equal(FilterOperator.IsEqualTo, criterion.FilterOperator);

            // With no column chosen, the full list of seven operators returns, Contains at index
            // 5, and the name clears.
            criterion.ColumnIndex = null;
            Assert.Null(criterion.ColumnName);
            Assert.Equal(FilterOperator.Contains, criterion.FilterOperators[5]);
            Assert.Equal(7, criterion.FilterOperators.Count);
            // Only keys 0 and 1 exist in the map, so index 5 throws.
            Assert.Throws<KeyNotFoundException>(() => criterion.ColumnIndex = 5);
        }

        [Fact]
        public void FilterDescriptorRendersItsCriterion()
        {
            var criterion = Criterion();
            criterion.ColumnIndex = 0;
            criterion.ColumnValue = "Iron";
            var descriptor = new AuthFilterDescriptor("MATERIAL_SHORT_NAME", FilterOperator.Contains, "Iron", new CriterionDescriptor(criterion));
            // Rendered as the bracketed column name, the operator, the quoted value and then the
            // logical operator. The logical operator is And here, since none was set.
            Assert.Equal("[Material] Contains \"Iron\" And ", descriptor.ToString());

            // Without a criterion the text falls back to a plain case-insensitive
            // FilterDescriptor's text.
            var plain = new AuthFilterDescriptor("MATERIAL_SHORT_NAME", FilterOperator.Contains, "Iron", null);
            Assert.Equal(new FilterDescriptor("MATERIAL_SHORT_NAME", FilterOperator.Contains, "Iron", false, null).ToString(), plain.ToString());
        }

        [Fact]
        public void TemplateSelectorPicksTheAlternateForTextContains()
        {
            var selector = new FilterBuddyColumnValueTemplateSelector { AlternateDataTemplate = new DataTemplate(), DefaultDataTemplate = new DataTemplate() };
            var criterion = Criterion();
            criterion.ColumnIndex = 0;
            criterion.FilterOperator = FilterOperator.Contains;
            // The alternate template is chosen only for a text column with Contains. Other
            // operators, and objects that are not criteria, get the default template.
            Assert.Same(selector.AlternateDataTemplate, selector.SelectTemplate(criterion, null));
            criterion.FilterOperator = FilterOperator.IsEqualTo;
            Assert.Same(selector.DefaultDataTemplate, selector.SelectTemplate(criterion, null));
            Assert.Same(selector.DefaultDataTemplate, selector.SelectTemplate("text", null));
        }

        [Fact]
        public void SortCriterionNotifiesOnlyChanges()
        {
            var criterion = new SortCriterion(2, false);
            Assert.Equal(2, criterion.ColumnIndex);
            Assert.False(criterion.Ascending);
            var changed = new List<string>();
            criterion.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // Setting the same values raises nothing. Only the change to null and the change to
            // true are reported.
            criterion.ColumnIndex = 2;
            criterion.Ascending = false;
            criterion.ColumnIndex = null;
            criterion.Ascending = true;
            Assert.Equal(new[] { "ColumnIndex", "Ascending" }, changed);
        }

        [Fact]
        public void ColumnDescriptorsOrderByName()
        {
            // The expected order puts null first and ignores case, since "alpha" precedes "Beta".
            // "co-op" sorts before "coop".
            var names = new[] { "coop", null, "Beta", "co-op", "alpha" };
            var columns = names.Select(n => new ColumnDescriptor { ColumnName = n }).ToList();
            columns.Sort();
            Assert.Equal(new[] { null, "alpha", "Beta", "co-op", "coop" }, columns.Select(c => c.ColumnName));
            // Any descriptor compares greater than null, even one whose name is null, and equal to
            // itself.
            Assert.Equal(1, columns[0].CompareTo(null));
            Assert.Equal(0, columns[0].CompareTo(columns[0]));
        }

        [Fact]
        public void ToolbarElementsFollowTheirButtons()
        {
            var converter = new ToolbarButtonVisibilityConverter();
            // The element name is passed as the converter parameter.
            Func<ToolbarButtons, string, Visibility> convert = (buttons, name) => (Visibility)converter.Convert(buttons, typeof(Visibility), name, null);
            var names = new[] { "AddButton", "InsertButton", "DeleteButton", "CopyButton", "CutButton", "PasteButton", "SortButton", "FilterButton", "PrintButton", "PrintPreviewButton", "ExportButton" };
            // Parallel to names: Cut and Paste share CutPaste, Sort and Filter share SortFilter,
            // and the three print and export elements share PrintExport.
            var flags = new[] { ToolbarButtons.Add, ToolbarButtons.Insert, ToolbarButtons.Delete, ToolbarButtons.Copy, ToolbarButtons.CutPaste, ToolbarButtons.CutPaste,
                ToolbarButtons.SortFilter, ToolbarButtons.SortFilter, ToolbarButtons.PrintExport, ToolbarButtons.PrintExport, ToolbarButtons.PrintExport };
            for (int i = 0; i < names.Length; i++)
            {
                // Add is ORed in to show that extra bits do not hide an element. Clearing only the
                // element's own flag hides it, as does None.
                Assert.Equal(Visibility.Visible, convert(flags[i] | ToolbarButtons.Add, names[i]));
                Assert.Equal(Visibility.Collapsed, convert(ToolbarButtons.All & ~flags[i], names[i]));
                Assert.Equal(Visibility.Collapsed, convert(ToolbarButtons.None, names[i]));
            }

            // Each separator is pinned by one flag pair that shows it and one that hides it.
            Assert.Equal(Visibility.Visible, convert(ToolbarButtons.Delete | ToolbarButtons.Copy, "Separator0"));
            Assert.Equal(Visibility.Collapsed, convert(ToolbarButtons.Delete | ToolbarButtons.SortFilter, "Separator0"));
            Assert.Equal(Visibility.Visible, convert(ToolbarButtons.CutPaste | ToolbarButtons.SortFilter, "Separator1"));
            Assert.Equal(Visibility.Collapsed, convert(ToolbarButtons.Add | ToolbarButtons.SortFilter, "Separator1"));
            Assert.Equal(Visibility.Visible, convert(ToolbarButtons.SortFilter | ToolbarButtons.PrintExport, "Separator2"));
            Assert.Equal(Visibility.Collapsed, convert(ToolbarButtons.Copy | ToolbarButtons.PrintExport, "Separator2"));
            // Names the converter does not know stay visible.
            Assert.Equal(Visibility.Visible, convert(ToolbarButtons.Add, "Unknown"));
            Assert.Throws<NotSupportedException>(() => converter.ConvertBack(Visibility.Visible, typeof(ToolbarButtons), null, null));
        }
    }
}
