/*
 * Describes a control that exposes its binding expression, a read-only switch, a flag to skip
 * security setting, and a tag.
 */
namespace PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.UI
{
    using System.Windows.Data;

    public interface IAuthControl
    {
        BindingExpression GetBindingExpression();

        bool DisableSetSecurity { get; }

        void SetReadOnly(bool switchButton);

        object Tag { get; set; }
    }
}
