/*
 * Records validation error messages per property name, and clears them one property at a time or
 * all at once.
 */
namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Interfaces
{
    public interface IValidationNotifier
    {
        void AddErrorForProperty(string propertyName, string errorMessage);

        void ClearErrorForProperty(string propertyName);

        void ClearAllErrors();
    }
}
