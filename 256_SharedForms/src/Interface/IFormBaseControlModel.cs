/*
 * Read-only state shared by every control model: component type, label, visibility, editability
 * and required flags, extended by the typed control interfaces.
 */
using Jalterel.Core.Project.Forms;

namespace Shared.Forms.Interface
{
    public interface IFormBaseControlModel
    {
        Xm8ComponentType Type { get; }

        string Label { get; }

        bool ShowControl { get; }

        bool IsEditingAllowed { get; }

        bool HasLookupAnswer { get; }

        bool HasExpression { get; }

        bool IsRequired { get; }

        bool IsCurrentlyRequired { get; }

        bool RequiredAlertApplies { get; }

        string ModelId { get; }
    }
}
