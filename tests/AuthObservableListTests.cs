/*
 * One item per name, in argument order, with only MATERIAL_SHORT_NAME set, so each is a distinct
 * reference that can still be told apart by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using PRIBENIA.ProSteward360.Authoring.Infrastructure.Collections;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Authoring.DataContracts;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Collections;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types;
using Xunit;

namespace Tests
{
    public class AuthObservableListTests
    {
        /// <summary>
        /// Assert.Equal compares element by element, so the list must hold the very objects of
        /// items, in the same order.
        /// </summary>
        internal static List<CompositionSearchCriteria> Criteria(params string[] names)
        {
            return names.Select(n => new CompositionSearchCriteria { MATERIAL_SHORT_NAME = n }).ToList();
        }

        private static string[] Names(IEnumerable<CompositionSearchCriteria> items)
        {
            return items.Select(c => c.MATERIAL_SHORT_NAME).ToArray();
        }

        [Fact]
        public void ListMadeFromCollectionFiltersAndShowsItemsAgain()
        {
            var items = Criteria("Iron", "Zinc", "Tin");
            var list = new AuthObservableList<CompositionSearchCriteria>(items);
            // Zinc is kept aside in FilteredItems, and clearing the filter below puts it back
            // between Iron and Tin.
            Assert.Equal(items, list);

            list.FilterExpression = c => c.MATERIAL_SHORT_NAME != "Zinc";
            Assert.Equal(new[] { items[0], items[2] }, list);
            // The lambda captures the local hidden, so changing hidden alters what this same
            // filter hides once Filter runs again.
            Assert.Equal(new[] { items[1] }, list.FilteredItems);

            list.FilterExpression = null;
            Assert.Equal(items, list);
            Assert.Empty(list.FilteredItems);
        }

        [Fact]
        public void AuthListFiltersFromTheFullSetAndSortsByProperty()
        {
            var list = new AuthList<CompositionSearchCriteria>();
            list.AddRange(Criteria("Zinc", "Iron", "Tin", "Copper"));
            string hidden = "Zinc";
            // Tin is hidden and Zinc shown again, after the items that stayed visible: Iron,
            // Copper, Zinc.
            list.FilterExpression = c => c.MATERIAL_SHORT_NAME != hidden;
            Assert.Equal(new[] { "Iron", "Tin", "Copper" }, Names(list));

            hidden = "Tin";
            list.Filter();
            // Sort(1, 3) orders only the three items from index 1, so Iron stays ahead of Copper;
            // the full Sort below then moves Copper first.
            Assert.Equal(new[] { "Iron", "Copper", "Zinc" }, Names(list));
            Assert.Equal(new[] { "Tin" }, Names(list.FilteredItems));

            list.ApplyFilter = false;
            Assert.Equal(4, list.Count);

            list.SortDescriptions.Add(new AuthSortDescription("MATERIAL_SHORT_NAME", SortDirection.Ascending));
            // The (object) casts pick the object-typed overloads; the steps build A; A, D; A, B,
            // C, D; then A, B, C, D, E.
            list.Sort(1, 3);
            Assert.Equal(new[] { "Iron", "Copper", "Tin", "Zinc" }, Names(list));
            list.Sort();
            Assert.Equal(new[] { "Copper", "Iron", "Tin", "Zinc" }, Names(list));
        }

        [Fact]
        public void AuthListEditsByObjectAndGathersDeletedItems()
        {
            var items = Criteria("A", "B", "C", "D", "E");
            var list = new AuthList<CompositionSearchCriteria>();
            // Remove recorded B and overwriting A recorded A; Clear adds the four left, B, C, D
            // and E, making 6.
            list.Add((object)items[0]);
            list.AddRange(new[] { items[3] });
            list.InsertRange(1, new[] { items[1], items[2] });
            list.Insert(4, (object)items[4]);
            Assert.Equal(items, list);

            Assert.True(list.Remove((object)items[1]));
            Assert.False(list.Remove((object)items[1]));
            list[0] = items[1];
            Assert.Equal(new[] { items[1], items[0] }, list.DeletedItems.Cast<CompositionSearchCriteria>());
            list.Clear();
            // Setting an index raises Replace and records the overwritten B as deleted; removing A
            // then records A.
            Assert.Equal(6, list.DeletedItems.Count);

            list.TrackDeletedItems = false;
            list.Add(items[0]);
            list.RemoveAt(0);
            Assert.Equal(6, list.DeletedItems.Count);
        }

        [Fact]
        public void AuthListRefusesObjectsOfAnotherType()
        {
            var list = new AuthList<CompositionSearchCriteria>();
            Assert.Throws<ArgumentException>(() => list.Add((object)"text"));
            Assert.Throws<ArgumentException>(() => list.Insert(0, (object)1));
            Assert.Throws<ArgumentException>(() => list.Remove((object)"text"));
            Assert.Empty(list);
        }

        [Fact]
        public void ObservableListRaisesEachChangeWhileNotificationsAreEnabled()
        {
            var items = Criteria("A", "B", "C");
            var list = new AuthObservableList<CompositionSearchCriteria>(10);
            var actions = new List<NotifyCollectionChangedAction>();
            ((INotifyCollectionChanged)list).CollectionChanged += (s, e) => actions.Add(e.Action);

            list.Add(items[0]);
            list.Add(items[1]);
            // Nothing is raised while NotificationsEnabled is false;
            // ForceCollectionChangeNotification then raises a single Reset.
            list[1] = items[2];
            list.Remove(items[0]);
            Assert.Equal(new[] { items[2] }, list);
            Assert.Equal(new[] { items[1], items[0] }, list.DeletedItems.Cast<CompositionSearchCriteria>());
            list.Clear();
            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Replace,
                NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Reset }, actions);

            actions.Clear();
            list.NotificationsEnabled = false;
            list.Add(items[0]);
            Assert.Empty(actions);
            // With no sort descriptions, removing the filter gives the order the items went in,
            // Iron back between Tin and Zinc.
            list.ForceCollectionChangeNotification();
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, actions);
        }

        [Fact]
        public void ObservableListRefiltersOnAnySortDescriptionChange()
        {
            var list = new AuthObservableList<CompositionSearchCriteria>(Criteria("Tin", "Iron", "Zinc"));
            list.FilterExpression = c => c.MATERIAL_SHORT_NAME != "Iron";
            list.Insert(0, new CompositionSearchCriteria { MATERIAL_SHORT_NAME = "Copper" });

            list.SortDescriptions.Add(new AuthSortDescription("MATERIAL_SHORT_NAME", SortDirection.Descending));
            Assert.Equal(new[] { "Zinc", "Tin", "Copper" }, Names(list));
            list.SortDescriptions[0] = new AuthSortDescription("MATERIAL_SHORT_NAME", SortDirection.Ascending);
            Assert.Equal(new[] { "Copper", "Tin", "Zinc" }, Names(list));
            list.SortDescriptions.Clear();
            list.FilterExpression = null;
            // Names ascend and ties break on ShortName descending, so Iron 2 precedes Iron 1, and
            // null sorts first.
            Assert.Equal(new[] { "Copper", "Tin", "Iron", "Zinc" }, Names(list));
        }

        [Fact]
        public void ComparerOrdersByEachDescriptionInTurnWithNullsFirst()
        {
            var descriptions = new AuthSortDescriptionCollection();
            var comparer = new ObjectComparer<CompositionSearchCriteria>(descriptions);
            var ironTwo = new CompositionSearchCriteria { MATERIAL_SHORT_NAME = "Iron", ShortName = 2 };
            var ironOne = new CompositionSearchCriteria { MATERIAL_SHORT_NAME = "Iron", ShortName = 1 };
            var tin = new CompositionSearchCriteria { MATERIAL_SHORT_NAME = "Tin", ShortName = 0 };
            Assert.Equal(0, comparer.Compare(tin, ironOne));

            descriptions.Add(new AuthSortDescription("MATERIAL_SHORT_NAME", SortDirection.Ascending));
            descriptions.Add(new AuthSortDescription("ShortName", SortDirection.Descending));
            var items = new[] { ironOne, null, tin, ironTwo };
            Array.Sort(items, comparer);
            // The comparer sees later changes to its collection, so replacing the first
            // description with Descending puts Tin before Iron at once.
            Assert.Equal(new[] { null, ironTwo, ironOne, tin }, items);

            descriptions[0] = new AuthSortDescription("MATERIAL_SHORT_NAME", SortDirection.Descending);
            // A description with an empty property name leaves the two items equal.
            Assert.True(comparer.Compare(tin, ironOne) < 0);
            Assert.True(comparer.Compare(null, tin) < 0);
            Assert.True(comparer.Compare(tin, null) > 0);

            descriptions.Clear();
            descriptions.Add(new AuthSortDescription("", SortDirection.Ascending));
            Assert.Equal(0, comparer.Compare(tin, ironOne));
        }
    }
}
