namespace Core.Data
{
    /// <summary>
    /// Program is the default zero value.
    /// </summary>
    public enum PatcherUISubStepEnum
    {
        Program,//A patch type UI state. Allows the patch type flow to continue
        Data    //A normal UI state. Does not allow any continuation of the flow
    }
}
