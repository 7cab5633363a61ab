/*
 * Enumerates three caller locations: control center, price list and project.
 */
namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public enum LocationCalledFrom
    {
        ControlCenter,
        Pricelist,
        Project
    }
}
