namespace Core.Data
{
    /// <summary>
    /// Program is the default zero value.
    /// </summary>
    public enum PatcherUISubStepEnum
    {
        Program,//A patch type UI state. Allows the patch type flow to continue
        Data,    //A normal UI state. Does not allow any continuation of the flow
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Download = 2
    }
}
