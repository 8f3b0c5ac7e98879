/*
 * Lets a grid column report its header as a string.
 */
namespace PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.UI
{
    using Telerik.Windows.Controls.GridView;

    public interface IAuthGridViewColumn
    {
        string GetColumnHeader();
    }
}
