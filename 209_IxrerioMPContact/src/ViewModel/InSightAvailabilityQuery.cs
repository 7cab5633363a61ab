/*
 * Checks whether InSight data is available for one address by building an XML request from the
 * address fields and posting it asynchronously to a web API endpoint looked up through Urls.
 * AsyncDoQuery captures the caller's task scheduler, then ResponseComplete reads the XML reply for
 * availability codes and coordinates and stores them in fields. A continuation queued on the
 * captured scheduler then hands those fields to the callback given to the constructor.
 * AsyncDoQuery must run on a thread with a synchronization context, or no request is sent.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using System.Threading.Tasks;
namespace Ixrerio.MP.Contact.ViewModel
{
    /// <summary>
    /// Plain holder pairing one address and its coordinates with its property and roof availability
    /// values.
    /// </summary>
    class InSightAvailabilityInfo
    {
        public InSightAvailabilityInfo(string address, double lat, double lon, MultiAddressModel.InSightAvailability pi, MultiAddressModel.InSightAvailability ri)
        {
            Address = address;
            Lat = lat;
            Lon = lon;
            PIAvailability = pi;
            RIAvailability = ri;
        }

        public string Address { get; set; }

        public double Lat { get; set; }

        public double Lon { get; set; }

        public MultiAddressModel.InSightAvailability PIAvailability { get; set; }

        public MultiAddressModel.InSightAvailability RIAvailability { get; set; }
    }

    /// <summary>
    /// Tells the update callback why it was called; the query class here only ever passes Query.
    /// </summary>
    public enum InSightAvailabilitySource
    {
        // Asynchronous service query
        Query,

        // The address line has changed.
        FieldChange,

        // This input provider does not support InSight.
        ProviderNotSupported
    }

    /// <summary>
    /// One instance serves one address; the request fields are fixed at construction and the result
    /// fields are filled by ResponseComplete.
    /// </summary>
    public class InSightAvailabilityQuery
    {
        /// <summary>
        /// Null strings become empty so Escape gets a value and the XML elements are emitted empty.
        /// addrAsString is kept as given and only echoed back as the callback's first argument.
        /// Availabilities start Unchecked and coordinates at zero.
        /// </summary>
        public InSightAvailabilityQuery(long xid, string projID, string street, string city, string state, string postCode, string addrAsString, Action<string, InSightAvailabilitySource, MultiAddressModel.InSightAvailability, MultiAddressModel.InSightAvailability, double, double> updateInSight)
        {
            _xid = xid;
            _projID = projID ?? string.Empty;
            _street = street ?? string.Empty;
            _city = city ?? string.Empty;
            _state = state ?? string.Empty;
            _postCode = postCode ?? string.Empty;
            _addrAsString = addrAsString;
            _riAvail = MultiAddressModel.InSightAvailability.Unchecked;
            _piAvail = MultiAddressModel.InSightAvailability.Unchecked;
            _lat = 0;
            _lon = 0;
            _parsedAvailabilityResponse = false;
            _updateInSight = updateInSight;
        }

        /// <summary>
        /// Unchecked and NotAvailable both read as false, so this is false until a response
        /// containing the roof code has been handled.
        /// </summary>
        public bool IsRoofInSightAvail
        {
            get { return _riAvail == MultiAddressModel.InSightAvailability.Available; }
        }

        public bool IsPropertyInSightAvail
        {
            get { return _piAvail == MultiAddressModel.InSightAvailability.Available; }
        }

        // Main query method
        public void AsyncDoQuery(ICoreState coreState)
        {
            try
            {
                // FromCurrentSynchronizationContext throws InvalidOperationException when the
                // calling thread has no synchronization context; the catch below then ends the
                // call before any request is built or sent.
                _scheduler = TaskScheduler.FromCurrentSynchronizationContext();

                // Prepare the request.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                sb.AppendLine("<IsAvailableRequestInput xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                sb.AppendFormat("\t<Token>{0}</Token>\n", TOKEN);
                // SecurityElement.Escape replaces the XML special characters, so "A & B St" is
                // sent as "A &amp; B St" and cannot break the element structure.
                sb.AppendFormat("\t<ClientID>{0}</ClientID>\n", SecurityElement.Escape(_projID));
                sb.AppendFormat("\t<Street>{0}</Street>\n", SecurityElement.Escape(_street));
                sb.AppendFormat("\t<City>{0}</City>\n", SecurityElement.Escape(_city));
                sb.AppendFormat("\t<State>{0}</State>\n", SecurityElement.Escape(_state));
                sb.AppendFormat("\t<Postal>{0}</Postal>\n", SecurityElement.Escape(_postCode));
                sb.AppendFormat("\t<XID>{0}</XID>\n", _xid);
                sb.AppendLine("</IsAvailableRequestInput>");

                // The URL is resolved asynchronously; the request body in sb is captured by the
                // lambda and posted once the base URL arrives.
                Urls.GetUrlAsync(UrlEnum.SynergiMptlWebApi, UrlPrefixEnum.Mobile, coreState, url =>
                {
                    // Do the call
                    url = Urls.Combine(url,"/avail/V2");
                    _httpUtils = new HttpUtils();
                    // The handler is attached before PostAsync so the completion cannot be missed;
                    // ResponseComplete detaches it again.
                    _httpUtils.ResponseComplete += ResponseComplete;
                    _httpUtils.PostAsync(url, sb.ToString());
                });
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("InSightAvailabilityQuery::DoQuery() - ");
                sb.Append(ex.Message);
            }
        }

        // Updates the model with the latest from the query method.
        private void UpdateWithResults(Task task)
        {
            // The callback fires only if at least one non-empty Code element was read. An empty
            // reply, or one without codes, updates the fields but sends no notification.
            if(_parsedAvailabilityResponse && _updateInSight != null)
            {
                // Property availability comes before roof availability, matching the callback's
                // parameter order.
                _updateInSight(_addrAsString, InSightAvailabilitySource.Query, _piAvail, _riAvail, _lat, _lon);
            }
        }

        // Callback method after we've sent the availability request.
        private void ResponseComplete(HttpResponseCompleteEventArgs e)
        {
            // Both flags start false, so any reply without a matching code ends as NotAvailable.
            bool rAvail = false;
            bool pAvail = false;

            if (_httpUtils != null)
            {
                _httpUtils.ResponseComplete -= ResponseComplete;
            }

            if (!string.IsNullOrEmpty(e.Response))
            {
                try
                {
                    // Holds the name of the most recent start element so the text node that
                    // follows can be attributed to it.
                    string currentXmlElement = null;
                    using (XmlReader rdr = XmlReader.Create(new StringReader(e.Response)))
                    {
                        while (rdr.Read())
                        {
                            switch (rdr.NodeType)
                            {
                                case XmlNodeType.Element:
                                    currentXmlElement = rdr.Name;
                                    break;

                                case XmlNodeType.Text:
                                    switch (currentXmlElement)
                                    {
                                        // Extract the availability codes from the response.
                                        case "Code":
                                            if (!string.IsNullOrEmpty(rdr.Value))
                                            {
                                                // Flags are OR-ed across every Code element. For
                                                // example, one Code equal to ROOF_INSIGHT_CODE and
                                                // another equal to PROPERTY_INSIGHT_CODE set both
                                                // flags, in either order.
                                                rAvail |= rdr.Value.CompareTo(ROOF_INSIGHT_CODE) == 0;
                                                pAvail |= rdr.Value.CompareTo(PROPERTY_INSIGHT_CODE) == 0;
                                                _parsedAvailabilityResponse = true;
                                            }
                                            break;

                                        // Extract lat and lon
                                        case "Lat":
                                            if (!string.IsNullOrEmpty(rdr.Value))
                                            {
                                                // A value that fails to parse sets the field to 0,
                                                // because TryParse always writes its out argument;
                                                // the invariant culture is used, so the decimal
                                                // separator is always a dot.
                                                double.TryParse(rdr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _lat);
                                            }
                                            break;
                                        // The response names the longitude element "Lng".
                                        case "Lng":
                                            if (!string.IsNullOrEmpty(rdr.Value))
                                            {
                                                double.TryParse(rdr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _lon);
                                            }
                                            break;

                                        // Text with no tracked element is ignored, as is text
                                        // under any element name not listed here.
                                        case null:
                                            break;
                                    }
                                    break;

                                // End elements, whitespace, CDATA and every other node type clear
                                // the tracked name, so only text directly following a start tag is
                                // read.
                                default:
                                    currentXmlElement = null;
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    string.Format("InSightAvailabilityQuery::ResponseComplete() - {0}", ex.Message);
                }
            }
            
            _httpUtils = null;
            // Flags gathered before a parse exception still count, and coordinates already parsed
            // stay set.
            _riAvail = rAvail ? MultiAddressModel.InSightAvailability.Available : MultiAddressModel.InSightAvailability.NotAvailable;
            _piAvail = pAvail ? MultiAddressModel.InSightAvailability.Available : MultiAddressModel.InSightAvailability.NotAvailable;

            if (_scheduler != null)
            {
                // The empty task serves only as an antecedent. Its continuation, registered before
                // Start, runs UpdateWithResults on the scheduler captured in AsyncDoQuery, so the
                // callback executes in the caller's context.
                Task task = new Task(ResyncWithGUIThread);
                task.ContinueWith(this.UpdateWithResults, _scheduler);
                task.Start();
            }
        }
        /// <summary>
        /// Does no work; it exists only as the body of the antecedent task.
        /// </summary>
        private void ResyncWithGUIThread() { }

        private Core.Sys.HttpUtils _httpUtils;
        private TaskScheduler _scheduler;
        private long _xid;
        private string _projID;
        private string _street;
        private string _city;
        private string _state;
        private string _postCode;
        private string _addrAsString;
        private MultiAddressModel.InSightAvailability _riAvail;
        private MultiAddressModel.InSightAvailability _piAvail;
        /// <summary>
        /// Written directly by double.TryParse as its out argument while the response is read.
        /// </summary>
        private double _lat;
        private double _lon;
        private bool _parsedAvailabilityResponse;
        /// <summary>
        /// Arguments are address string, source, property availability, roof availability, latitude
        /// and longitude.
        /// </summary>
        Action<string, InSightAvailabilitySource, MultiAddressModel.InSightAvailability, MultiAddressModel.InSightAvailability, double, double> _updateInSight;

        // ID of the security token.
        const string TOKEN = "YOUR_SERVICE_TOKEN";
        /// <summary>
        /// Each Code element's text is compared with CompareTo against these two constants.
        /// </summary>
        const string ROOF_INSIGHT_CODE = "1001";
        const string PROPERTY_INSIGHT_CODE = "1002";
    }
}
