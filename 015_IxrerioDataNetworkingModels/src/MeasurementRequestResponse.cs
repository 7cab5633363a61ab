using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Networking response to measurement requests
    /// </summary>
    public class MeasurementRequestResponse
    {
        /// <summary>
        /// Contains a list of messages returned from the networking request.  If there this is returned with items, there was a failure in upload.
        /// <para>If no messages are returned, the request was successful</para>
        /// </summary>
        public ObservableCollection<string> ResultStrings { get; set; }

        /// <summary>
        /// Totals web service records generated on FWS
        /// </summary>
        public int TotalGoodItems { get; set; }

        /// <summary>
        /// A single message with zero good items, used for a failure.
        /// </summary>
        public MeasurementRequestResponse(string resultString) : this(new ObservableCollection<string>(new string[] { resultString }), 0)
        {
        }

        /// <summary>
        /// Success with a count and no messages.
        /// </summary>
        public MeasurementRequestResponse(int totalGood) : this(new ObservableCollection<string>(), totalGood)
        {
        }

        private MeasurementRequestResponse(ObservableCollection<string> resultStrings, int totalGood)
        {
            this.ResultStrings = resultStrings;
            this.TotalGoodItems = totalGood;
        }

        /// <summary>
        /// Returns a non null MeasurementRequestResponse with a single good result
        /// </summary>
        /// <param name="projCode"></param>
        /// <returns></returns>
        public static MeasurementRequestResponse Success(string projCode = "")
        {
            // Success also carries one message, so a non-empty ResultStrings does not always mean
            // failure.
            return new MeasurementRequestResponse(GetResultString(projCode, RS.DATA_XFR_SUCCEEDED)) { TotalGoodItems = 1 };
        }

        private static string GetResultString(string projectCode, string message)
        {
            // For example "P1" gives "P1:" followed by the success text; the default empty code
            // gives a leading ":".
            return projectCode + ":" + message;
        }

        /// <summary>
        /// Sums the counts and appends the other messages in order; other must not be null.
        /// </summary>
        public void CombineResponses(MeasurementRequestResponse other)
        {
            this.TotalGoodItems += other.TotalGoodItems;

            foreach (var resultString in other.ResultStrings)
            {
                this.ResultStrings.Add(resultString);
            }
        }
    }
}
