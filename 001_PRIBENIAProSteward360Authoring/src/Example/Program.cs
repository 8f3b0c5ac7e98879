/*
 * Builds one CompositionSearchCriteria per command-line argument, or one per default name when
 * there are no arguments. It then sorts, filters, removes and marks an error in that order, and
 * prints the names after each step.
 */
using System;
using System.Linq;
using PRIBENIA.ProSteward360.Authoring.Infrastructure.Collections;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Authoring.DataContracts;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types;

namespace Example
{
    /// <summary>
    /// Sorts and filters the criteria of the materials named on the command line, removes the
    /// first, and marks an error on the next.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Any argument at all replaces all four default names.
            string[] materials = args.Length > 0 ? args : new[] { "Zinc", "Iron", "Tin", "Copper" };
            var criteria = new AuthObservableList<CompositionSearchCriteria>(materials.Select(m => new CompositionSearchCriteria { MATERIAL_SHORT_NAME = m }));

            criteria.SortDescriptions.Add(new AuthSortDescription("MATERIAL_SHORT_NAME", SortDirection.Ascending));
            Console.WriteLine("Sorted:   " + string.Join(", ", criteria.Select(c => c.MATERIAL_SHORT_NAME)));

            // Among the default names, only Tin, at three letters, fails this predicate.
            criteria.FilterExpression = c => c.MATERIAL_SHORT_NAME.Length > 3;
            Console.WriteLine("Filtered: " + string.Join(", ", criteria.Select(c => c.MATERIAL_SHORT_NAME)) + " (hidden: " + string.Join(", ", criteria.FilteredItems.Select(c => c.MATERIAL_SHORT_NAME)) + ")");

            criteria.RemoveAt(0);
            Console.WriteLine("Deleted:  " + string.Join(", ", criteria.DeletedItems.Cast<CompositionSearchCriteria>().Select(c => c.MATERIAL_SHORT_NAME)));

            // The key "ShortName" is not the property's own name, so GetErrors has to be asked
            // with this same key to read the message back.
            criteria[0].AddErrorForProperty("ShortName", "Short name is required.");
            Console.WriteLine("Errors of " + criteria[0].MATERIAL_SHORT_NAME + ": " + string.Join("; ", criteria[0].GetErrors("ShortName").Cast<string>()));
        }
    }
}
