/*
 * Plain record of a pending service pack update, which ApplicationData reads from and writes to
 * three registry values.
 */
namespace Core.Data
{
    public class ServicePackUpdateInfo
    {
        #region Fields
        #endregion // Fields

        #region Properties

        public int ID;

        // The desired version to launch after updating
        public int DesiredVersion;

        public string FileToDelete;

        #endregion // Properties

        #region Methods
        #endregion // Methods
    }
}
