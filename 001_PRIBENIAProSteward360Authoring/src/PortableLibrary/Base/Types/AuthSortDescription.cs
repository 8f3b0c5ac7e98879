/*
 * Pairs a property name with a SortDirection; ObjectComparer finds the property by this name, and
 * an empty name makes that level compare as equal.
 */
namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types
{
    public struct AuthSortDescription
    {
        #region Properties

        public SortDirection Direction;
        public string PropertyName;

        #endregion

        #region Constructors

        public AuthSortDescription(string propertyName, SortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        #endregion
    }
}
