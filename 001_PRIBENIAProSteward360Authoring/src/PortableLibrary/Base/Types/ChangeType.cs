/*
 * Names four kinds of change: added, cleared, removed and replaced.
 */
namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types
{
    public enum ChangeType
    {
        Added,
        Cleared,
        Removed,
        Replaced
    }
}
