namespace Jalterel.Core.Project
{
    /// <summary>
    /// Methods for applying add-ons to an estimate.
    /// </summary>
    public enum AddonsMethod
    {
        /// <summary>
        /// None is 0, so an unset field applies no add-on.
        /// </summary>
        None = 0,
        OP = 1,
        Margin = 2,
        Markup = 3
    }
}
