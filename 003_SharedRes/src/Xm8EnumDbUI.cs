namespace Shared.Res
{
    using Jalterel.Core.Collections;

    /// <summary>
    /// A Ixrerio EnumDbUI implementation
    /// </summary>
    /// <typeparam name="T">enum</typeparam>
    public class Xm8EnumDbUI<T> : EnumDbUI<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Xm8EnumDbUI{T}"/> class.
        /// </summary>
        /// <param name="enumValue">enum value</param>
        /// <param name="dbValue">DB value</param>
        /// <param name="displayText">display text</param>
        public Xm8EnumDbUI(T enumValue, string dbValue, string displayText)
            : base(enumValue, dbValue, displayText)
        {
        }
    }
}
