namespace Sketch.Interface
{
    /// <summary>
    /// VALBENIX RoofFace action enum. Values must match action.repairId in WebApi.ValbenixRoofFaceItems.Action
    /// </summary>
    public enum RoofFaceValbenixItemsAction
    {
        /// <summary>
        /// The numbers are fixed to match the summary; never renumber them or let them count up
        /// implicitly.
        /// </summary>
        None = 0,
        Unknown = 1,
        Replaced = 2,
        Repaired = 3,
        UserMarkedReplaced = 4,
    }
}
