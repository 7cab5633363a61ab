/*
 * Builds an HTML page of summary items grouped by vendor, each row showing a link, a price and,
 * where possible, a thumbnail. GenerateVendorLinkHtml starts a worker thread that walks the
 * estimate's summary items. Items with a web URL get a row at once, or, when they also have an
 * image URL, after an asynchronous HTTP request whose callback decides how to size the thumbnail.
 * Rows go into one of two vendor dictionaries under _vendorAddLock, with NexTag items kept apart.
 * Pending requests sit in _requests under _requestsLock. Complete becomes true once the worker has
 * finished and every request has completed or been aborted; Result then builds the page once and
 * caches it. Cancel aborts pending requests and waits for the worker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Busi {
    /// <summary>
    /// Passed as the async state, so the response callback knows which item its row belongs to and
    /// which request to remove.
    /// </summary>
    internal class ItemRequestWrapper {
        public SumItemDoc Item;
        public HttpWebRequest Request;
    }

    public class VendorLinkHTMLGenerator {
        private readonly EstData _estData;
        private readonly string _message;

        private Dictionary<string, List<string>> _vendors;
        private Dictionary<string, List<string>> _nexTagVendors;
        private readonly object _requestsLock = string.Empty;
        private readonly object _vendorAddLock = string.Empty;
        private Thread _worker;
        private List<HttpWebRequest> _requests;
        /// <summary>
        /// _started blocks a second start until Cancel clears it, _running is set by the worker
        /// once all items have been visited, and the worker checks _canceled between items.
        /// </summary>
        private bool _started;
        private bool _running;
        private bool _canceled;

        private string _result;

        public bool Complete {
            // True only after the worker set _running and every image request was removed; a run
            // with no image requests is complete as soon as the worker ends.
            get { return _running && _requests.Count == 0; }
        }

        public string Result {
            get {
                if (!Complete) {
                    return string.Empty;
                }

                // Built on first read and cached, so later reads return the same string.
                if (_result == null) {
                    GenerateResults();
                }
                return _result;
            }
        }

        public VendorLinkHTMLGenerator(EstData estData, string message) {
            _estData = estData;
            _message = message;
            _vendors = new Dictionary<string, List<string>>();
            _nexTagVendors = new Dictionary<string, List<string>>();
            _requests = new List<HttpWebRequest>();
        }

        public void GenerateVendorLinkHtml() {
            // Repeat calls are ignored until Cancel resets _started, even after a run has
            // finished.
            if (_started) {
                return;
            }
            _running = false;
            _started = true;
            _canceled = false;
            _result = null;
            lock (_vendorAddLock) {
                _vendors.Clear();
                _nexTagVendors.Clear();
            }
            _worker = CoreThread.Start("Vendor Link HTML Generator Thread", GenerateVendorLinkHtmlAsync);
        }

        public void Cancel() {
            lock (_requestsLock) {
                _started = false;
                _canceled = true;
                // Aborts from the end of the list. Each aborted request's callback blocks on the
                // same lock and later calls Remove for a request that is already gone, which does
                // nothing.
                while (_requests.Count > 0) {
                    HttpWebRequest request = _requests[_requests.Count - 1];
                    request.Abort();
                    _requests.Remove(request);
                }
                _running = false;
            }

            // Join runs outside the lock so the worker and callbacks can still take _requestsLock
            // while the worker stops.
            if (_worker != null) {
                _worker.Join();
            }
        }

        private void GenerateVendorLinkHtmlAsync() {
            SumItemsDoc items = _estData.SumItems;
            SumItemDoc item;
            // A cancel stops the walk before the next item and leaves _running false, so Complete
            // stays false.
            if (items.GetFirst(out item)) {
                do {
                    if (_canceled) {
                        return;
                    }

                    GenerateHtmlFromItem(item);
                } while (item.GetNextSibling(out item));
            }

            _running = true;
        }

        private void GenerateHtmlFromItem(SumItemDoc item) {
            bool morePricesStillAvailable = false;
            // Vendor text containing " - last known price", in any case, causes the item to be
            // skipped entirely.
            if (String.IsNullOrEmpty(item.Vendor) == false && item.Vendor.IndexOf(" - last known price", StringComparison.CurrentCultureIgnoreCase) >= 0) {
                morePricesStillAvailable = true;
            }
            if (string.IsNullOrEmpty(item.WebURL) == false && morePricesStillAvailable == false) {
            	//Both using ImageURL and WebURL.
                if (string.IsNullOrEmpty(item.ImageURL) == false) {
                    var request = (HttpWebRequest)WebRequest.Create(item.ImageURL);
                    // The canceled check and the Add share Cancel's lock, so no request can be
                    // added after Cancel has emptied the list.
                    lock (_requestsLock) {
                        if (_canceled) {
                            return;
                        }

                        _requests.Add(request);
                    }

                    var wrapper = new ItemRequestWrapper {
                        Item = item,
                        Request = request
                    };
                    IAsyncResult res = request.BeginGetResponse(FinishGenerateHtmlFromItem, wrapper);
                    // If no response arrives within 10000 ms, RequestTimeout aborts the request;
                    // the wait fires only once.
                    ThreadPool.RegisterWaitForSingleObject(res.AsyncWaitHandle, RequestTimeout, request, 10000, true);
                } else {
                    string vendor = GetVendor(item);

                    Dictionary<string, List<string>> vendors;
                    if (item.Source == SearchResultItem.SourceEnum.NexTag) {
                        vendors = _nexTagVendors;
                    } else {
                        vendors = _vendors;
                    }

                    // A row with empty spacer cells instead of an image, then the link and bold
                    // price, followed by a rule row spanning three columns.
                    AddToVendor(string.Format("<tr><td width='50' ></td><td width='100'></td><td style='padding-left:5px'><a href='{0}' target='_blank'>{1}</a></td><td align='right' style='padding-left:5px'><b>{2}</b></td></tr><tr><td width='50' ></td><td colspan='3'><hr /></td></tr>", HtmlEncode(item.WebURL), HtmlEncode(item.Desc), HtmlEncode(GetItemPrice(item))), vendor, vendors);
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. Aborted, failed or timed-out requests throw from EndGetResponse
        /// and fall into the catch.
        /// </summary>
        private void FinishGenerateHtmlFromItem(IAsyncResult res) {
            var wrapper = (ItemRequestWrapper)res.AsyncState;
            SumItemDoc item = wrapper.Item;
            HttpWebRequest request = wrapper.Request;
            string vendor = GetVendor(item);

            Dictionary<string, List<string>> vendors;
            if (item.Source == SearchResultItem.SourceEnum.NexTag) {
                vendors = _nexTagVendors;
            } else {
                vendors = _vendors;
            }

            try {
                var response = (HttpWebResponse)request.EndGetResponse(res);
                string sizeType;
                // Image.FromStream throws ArgumentException for data that is not an image, which
                // the catch turns into a text-only row.
                using (var image = Image.FromStream(response.GetResponseStream())) {
                    //Surpress too big error and low resolution and zooming issue in output. 
                    sizeType = image.Width > image.Height ? "width" : "height";
                }
                AddToVendor(string.Format("<tr><td width='50' ></td><td><img src='{0}' " + sizeType + "='100' style='float:left'/></td><td style='padding-left:5px'><a href='{1}' target='_blank'>{2}</a></td><td align='right' style='padding-left:5px'><b>{3}</b></td></tr><tr><td width='50' ></td><td colspan='3'><hr /></td></tr>", HtmlEncode(item.ImageURL), HtmlEncode(item.WebURL), HtmlEncode(item.Desc), HtmlEncode(GetItemPrice(item))), vendor, vendors);
                response.Close();
            } catch (Exception ex) {
                // Any other exception propagates, but the finally block still removes the request.
                if ((ex is WebException) == false && (ex is ArgumentException) == false) {
                    throw;
                }
                AddToVendor(string.Format("<tr><td width='50' ></td><td width='100'></td><td style='padding-left:5px'><a href='{0}' target='_blank'>{1}</a></td><td align='right' style='padding-left:5px'><b>{2}</b></td></tr><tr><td width='50' ></td><td colspan='3'><hr /></td></tr>", HtmlEncode(item.WebURL), HtmlEncode(item.Desc), HtmlEncode(GetItemPrice(item))), vendor, vendors);
            } finally {
                // Removal happens on every path so Complete can become true even after failures.
                lock (_requestsLock) {
                    _requests.Remove(request);
                }
            }
        }

        /// <summary>
        /// An empty vendor is named from the item's source; an unlisted source gives an empty name,
        /// which groups the item with no heading.
        /// </summary>
        private string GetVendor(SumItemDoc item) {
            var vendorString = string.Empty;
            if (string.IsNullOrEmpty(item.Vendor)) {
                switch (item.Source) {
                    case SearchResultItem.SourceEnum.Amazon:
                        vendorString = RS.AMAZON;
                        break;
                    case SearchResultItem.SourceEnum.Ebay:
                        vendorString = RS.EBAY;
                        break;
                    case SearchResultItem.SourceEnum.Google:
                        vendorString = RS.GOOGLE;
                        break;
                    case SearchResultItem.SourceEnum.NexTag:
                        vendorString = RS.NEXTAG;
                        break;
                    default:
                        break;
                }
            } else {
                vendorString = item.Vendor;
            }

            // Amazon items whose vendor text is the price-range label are grouped under Amazon
            // instead.
            if (string.IsNullOrEmpty(item.Vendor) == false && item.Vendor == RS.PRICE_RANGE && item.Source == SearchResultItem.SourceEnum.Amazon) {
                vendorString = RS.AMAZON;
            }
            return vendorString;
        }

        /// <summary>
        /// The list for a vendor is created on its first row, and rows keep their insertion order
        /// within it.
        /// </summary>
        private void AddToVendor(string item, string vendor, Dictionary<string, List<string>> vendors) {
            lock (_vendorAddLock) {
                if (vendors.ContainsKey(vendor) == false) {
                    vendors[vendor] = new List<string>();
                }

                vendors[vendor].Add(item);
            }
        }

        /// <summary>
        /// Only the timed-out case aborts; a signalled wait means the response already arrived.
        /// </summary>
        private void RequestTimeout(object state, bool timedOut) {
            if (timedOut) {
                var request = state as HttpWebRequest;
                if (request != null) {
                    // The aborted request's callback removes it from _requests after adding its row.
                    request.Abort();
                }
            }
        }

        private void GenerateResults() {
            // The message is encoded before its line breaks become <br />, so the inserted tags
            // are not escaped; a null result becomes an empty string.
            var message = (HtmlEncode(_message) ?? string.Empty).Replace("\r\n", "<br />");
            var result = new StringBuilder();
            result.Append(SetFontStyle());
            result.AppendFormat("<span style='font-family:arial'>{0}</span><br /><br />", message);
            result.Append("<table>");
            foreach (var vendor in _vendors) {
                // Rows under an empty vendor name are appended without a heading row.
                if (vendor.Key.Length > 0) {
                    result.Append(string.Format("<tr><td colspan='3'><b>{0}</b><td><tr>", HtmlEncode(vendor.Key)));
                }
                foreach (var vendorItem in vendor.Value) {
                    result.Append(vendorItem);
                }
            }

            // The NexTag section, with its heading and the pricing disclaimer after it, appears
            // only when at least one NexTag row exists.
            if (_nexTagVendors.Count > 0) {
                result.Append("<tr><td colspan='3'>");
                result.Append("<br /><br />");
                result.Append("<span style='font-family:arial,helvetica,sans-serif; font-weight:bold'>");
                result.Append("<span style='color:#03C'>Nex</span><span style='color:#C00'>Tag</span> Items*");
                result.Append("</span><br /><br />");
                result.Append("</td></tr>");

                foreach (var vendor in _nexTagVendors) {
                    if (vendor.Key.Length > 0) {
                        result.Append(string.Format("<tr><td colspan='3'><b>{0}</b><td><tr>", HtmlEncode(vendor.Key)));
                    }
                    foreach (var vendorItem in vendor.Value) {
                        result.Append(vendorItem);
                    }
                }

                result.Append("<tr><td colspan='3'><br /><br />");
                result.Append("<span style='font-family:arial,helvetica,sans-serif; font-weight:bold'>");
                result.Append("<span style='color:#03C'>Nex</span><span style='color:#C00'>Tag</span>");
                result.Append("</span><br />");
                result.Append("<span style='font-family:arial'>*");
                result.Append(RS.NEXTAG_AVAILABILITY_PRICING_DISCLAIMER);
                result.Append("</span></td></tr>");
            }
            result.Append("</table>");

            _result = result.ToString();
        }

        private static string SetFontStyle() {
            return "<style type='text/css'>td {font-family: arial, tahoma}</style>";
        }

        private static string HtmlEncode(string value) {
            return WebUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Returns an empty string for a zero unit price. Otherwise the symbol comes from the price
        /// list's currency record, falling back to currency 0 and then to "$", followed by the unit
        /// price formatted to the estimate's unit-price decimal places.
        /// </summary>
        private string GetItemPrice([NotNull] SumItemDoc item) {
            var tr = TransferItemDoc.Create();
            tr.GetFromSum(_estData, item);
            double u = tr.GetUnitPrice(item.Act, _estData.QuickLookup.UnitPriceDecPlaces);
            if (u == 0) {
                return "";
            }

            string priceSymbol = "$";
            int currency = _estData.Xm8Tables.PriceList.GetCurrency(_estData.PLCode);
            CurrencyDoc priceRecord;
            if (_estData.Xm8State.CurrencyInfo.Currencies.Get(currency, out priceRecord) == false) {
                _estData.Xm8State.CurrencyInfo.Currencies.Get(0, out priceRecord);
            }
            if (priceRecord != null) {
                priceSymbol = priceRecord.Symbol;
            }
            return string.Format("{0}{1}", priceSymbol, SysString.FormatNumber(u, _estData.QuickLookup.UnitPriceDecPlaces));
        }
    }
}
