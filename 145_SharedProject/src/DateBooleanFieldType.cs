/*
 * Lists field kinds numbered from zero in declaration order, so inserting a member shifts the
 * later values.
 */
namespace Shared.Project
{
    public enum DateBooleanFieldType
    {
        InspectionPerformed = 0,
        OnSiteInspection,
        EstimatedOnsight,
        PrintedOnsight,
        OnsightPayment
    }
}
