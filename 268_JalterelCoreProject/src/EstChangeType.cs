namespace Jalterel.Core.Project
{
    /// <summary>
    /// Values are stored numerically; Supplement is 0 even though Correction is the default.
    /// </summary>
    public enum EstChangeType
    {
        //A supplement in an estimate will set the estimate change supp flag.
        Supplement = 0,

        //A correction will set the estimate change correction flag.  This
        //is the default behavior.
        Correction = 1,
    }
}
