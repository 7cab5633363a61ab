/*
 * Kind of control for a supplement item; an unset value equals Check.
 */
namespace Shared.Models
{
    public enum SupplementItemModelType
    {
        Check,
        ToggleSwitch,
        Unknown
    }
}
