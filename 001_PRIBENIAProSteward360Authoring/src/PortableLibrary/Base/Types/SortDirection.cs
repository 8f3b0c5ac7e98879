/*
 * Sort direction with two values: Ascending is 0, Descending is 1.
 */
namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types
{
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
