/*
 * Three tab kinds for custom forms, numbered from zero in declaration order.
 */
namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public enum CustomFormTabType
    {
        Add,
        Json,
        Xml
    }
}
