/*
 * Chooses a data template per filter item: AlternateDataTemplate for a FilterCriterion that uses
 * the Contains operator on a string member, and DefaultDataTemplate for everything else, including
 * null and items that are not a FilterCriterion.
 */
using System.Windows;
using PRIBENIA.ProSteward360.Authoring.Controls.Types;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    public class FilterBuddyColumnValueTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AlternateDataTemplate { get; set; }
        public DataTemplate DefaultDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FilterCriterion filter = item as FilterCriterion;
            if (filter != null && filter.FilterOperator == FilterOperator.Contains && filter.DataMemberType == typeof(string))
            {
                return this.AlternateDataTemplate;
            }
            else
            {
                return this.DefaultDataTemplate;
            }
        }
    }

}
