namespace Core.Data
{
    /// <summary>
    /// Holds per-process values that ApplicationData writes; the constructor is internal so only
    /// this assembly creates one.
    /// </summary>
    public class ApplicationInfo
    {
        #region Fields
        #endregion // Fields

        #region Properties

        // in data directory
        internal string ProductName;

        // type of app we're running
        internal ApplicationEnum Application;

        // type of product we're running
        internal RTTProductTypeEnum RttProductType;

        // Instance
        internal int Instance;

        #endregion // Properties

        #region Methods

        internal ApplicationInfo()
        {

        }

        #endregion // Methods
    }
}
