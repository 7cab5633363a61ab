/*
 * Declares a read-write boolean for whether covered-if-incurred is checked.
 */
namespace Ixrerio.MP.EWD
{
    public interface ITogglePaidWhenIncurred
    {
        bool IsCovIfIncurredChecked { get; set; }
    }
}
