namespace Shared.Res
{
    using Core.Sys;

    /// <summary>
    /// The database user interface information
    /// </summary>
    public class Xm8DbUI : DbUI
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Xm8DbUI"/> class.
        /// </summary>
        /// <param name="dbValue">The database value.</param>
        /// <param name="displayText">The display text.</param>
        public Xm8DbUI(string dbValue, string displayText)
            : base(dbValue, displayText)
        {
        }
    }
}
