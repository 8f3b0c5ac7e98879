using System.Collections.Generic;
using System.Linq;
using PRIBENIA.ProSteward360.Authoring.Infrastructure.Collections;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Authoring.DataContracts;
using Xunit;

namespace Tests
{
    public class AuthObservableListTests
    {
        private static List<CompositionSearchCriteria> Criteria(params string[] names)
        {
            return names.Select(n => new CompositionSearchCriteria { MATERIAL_SHORT_NAME = n }).ToList();
        }

        [Fact]
        public void ListMadeFromCollectionFiltersAndShowsItemsAgain()
        {
            var items = Criteria("Iron", "Zinc", "Tin");
            var list = new AuthObservableList<CompositionSearchCriteria>(items);
            Assert.Equal(items, list);

            list.FilterExpression = c => c.MATERIAL_SHORT_NAME != "Zinc";
            Assert.Equal(new[] { items[0], items[2] }, list);
            Assert.Equal(new[] { items[1] }, list.FilteredItems);

            list.FilterExpression = null;
            Assert.Equal(items, list);
            Assert.Empty(list.FilteredItems);
        }
    }
}
