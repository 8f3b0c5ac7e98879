namespace RadControlsSilverlightApp3
{
    using PRIBENIA.ProSteward360.Authoring.Infrastructure.Collections;
    using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Authoring.DataContracts;

    /// <summary>
    /// The page's data: the composition search criteria, which start with one empty criterion.
    /// </summary>
    public class MainPageViewModel
    {
        public MainPageViewModel()
        {
            this.CompositionSearchCriteriaCollection = new AuthObservableList<CompositionSearchCriteria>();
            this.CompositionSearchCriteriaCollection.Add(new CompositionSearchCriteria());
        }

        public AuthObservableList<CompositionSearchCriteria> CompositionSearchCriteriaCollection { get; private set; }
    }
}
