#region

#endregion

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    ///     Result of attaching a single file to an estimate
    /// </summary>
    public class Attachment
    {
        #region Properties

        public string FileName { get; private set; }

        public string Reason { get; private set; }

        public bool Success { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="fileName"> name of file </param>
        /// <param name="reason"> reason for success or failure </param>
        /// <param name="success"> whether or not the file was added to the estimate </param>
        public Attachment(string fileName, string reason, bool success)
        {
            FileName = fileName;
            Reason = reason;
            Success = success;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // The separator appears only with a non-empty reason, e.g. "a.pdf - reason" or just
            // "a.pdf".
            string separator = !string.IsNullOrEmpty(Reason) ? " - " : "";
            return FileName + separator + Reason;
        }

        #endregion
    }
}
