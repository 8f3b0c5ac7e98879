/*
 * Describes a list that exposes sort descriptions, the items deleted from it and a filter on/off
 * switch, and can populate ids on request.
 */
namespace PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.Collections
{
    using System.Collections;
    using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Collections;

    public interface IAuthObservableList
    {
        void PopulateIds();

        AuthSortDescriptionCollection SortDescriptions
        { 
            get;
        }

        IList DeletedItems
        {
            get;
        }

        bool ApplyFilter
        {
            get;
            set;
        }
    }
}
