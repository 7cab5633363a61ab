using System;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes an Ixrerio Instructions.RecycledEstimate key
    /// </summary>

    public class RecycledEstimateKey
    {
        #region constructors

        /// <summary>
        /// Construct a RecycledEstimateKey
        /// </summary>
        public RecycledEstimateKey() : base()
        {
        }

        /// <summary>
        /// Construct a RecycledEstimateKey
        /// </summary>
        public RecycledEstimateKey(int instance, string projectID, DateTime timestamp)
        {
            Instance = instance;
            ProjectID = projectID;
            Timestamp = timestamp;
        }

        #endregion

        #region members

        /// <summary>
        /// site license of the recycled estimate
        /// </summary>
        public Int32 Instance;
        /// <summary>
        /// estimate that was deleted
        /// </summary>
        public String ProjectID;
        /// <summary>
        /// time the estimate was deleted (recycled)
        /// </summary>
        public DateTime Timestamp;

        #endregion

        #region methods

        /// <summary>
        /// convert dbtype to datetime
        /// </summary>
        public static DateTime DateTimeFromDB(string text)
        {
            // A null or unparseable text gives DateTime.MinValue, never an exception.
            if (text == null)
                return DateTime.MinValue;
            DateTime dt;
            // A parsed value is converted to UTC, so a local-time text is shifted by the machine
            // offset.
            if (DateTime.TryParse(text, out dt) == true)
                return dt.ToUniversalTime();
            return DateTime.MinValue;
        }

        /// <summary>
        /// convert datetime to dbtype
        /// </summary>
        public static string DateTimeToDB(DateTime dateTime)
        {
            DateTime dt = dateTime.ToUniversalTime();
            // Gives a round-trip UTC string such as "2020-01-02T03:04:05.1234567Z".
            string result = dt.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffff'Z'");
            // Whole seconds drop the fraction, so "…05.0000000Z" becomes "…05Z".
            if (result.EndsWith(".0000000Z"))
                return result.Replace(".0000000", "");
            else
                return result;
        }

        #endregion
    }
}
