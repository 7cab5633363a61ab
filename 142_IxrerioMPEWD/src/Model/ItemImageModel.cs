/*
 * Supplies the picture shown on an item's button and sends a click on that button to one of two
 * forms. Refresh and RefreshAndResetTransferItemDoc queue RefreshTransferItem on a task-pool
 * thread. That method first tries to download the item's image URL when a connection is reported.
 * Otherwise it picks a graphic name through PrepForImage and loads a price-list custom graphic, a
 * per-thread cached default image, or the result of an asynchronous database lookup. _grName holds
 * the graphic last applied, so a refresh with the same name returns early and a late lookup result
 * for another name is dropped. OpenItemDetail sends MIL-sourced and CPS items to
 * ShowItemFeatureComparisonForm and all others to ShowImageDefinition.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Interface.ITables;
using Core.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
    public class ItemImageModel : IModel
    {
        #region events
        /// <summary>
        /// Raised by PrepForImage with the no-illustration text, but only when its showMsg argument
        /// is true and no matching activity is found.
        /// </summary>
        public delegate void ShowWarningMessageDelegate(string msg);
        public ShowWarningMessageDelegate ShowWarningMessage;
        #endregion

        /// <summary>
        ///  Reference action used to pass back a search request action.
        /// </summary>
        public Action<Core.Data.SearchResultItem> ShowItemFeatureComparisonForm;

        /// <summary>
        ///  Reference action used to pass back a show image form action.
        /// </summary>
        public Action<ItemDefGraphicFormModel> ShowImageDefinition;

        IXm8State _xm8State;
        EstData _estData;
        TransferItemDoc _trItem;
        EDPL _edpl;
        /// <summary>
        /// Name or URL of the graphic last applied. RefreshTransferItem compares against it to skip
        /// reloads, the lookup callback uses it to drop stale results, and ClearImage uses it to
        /// leave default images in place.
        /// </summary>
        string _grName;
        /// <summary>
        /// Per-thread caches: each thread starts with null and fills its own copy. A refresh
        /// running on a pool thread that has not cached the default yet gets null here and falls
        /// through to the database lookup.
        /// </summary>
        [ThreadStatic]
        static byte[] _defaultItemImage;
        [ThreadStatic]
        static byte[] _defaultMILItemImage;
        byte[] _buttonImage;

        /// <summary>
        /// Dispatcher of the thread that built the model. Property-change notifications are
        /// marshalled to it, because ButtonImage is also set from task-pool threads and lookup
        /// callbacks.
        /// </summary>
        readonly Dispatcher _dispatcher;

        internal delegate void OnPropertyChangedDelegate(string propertyName);
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        Ixrerio.Interface.ITables.Translator Translator { get { return _estData.Translator; } }

        public ItemImageModel(IXm8State xm8State, EstData estData, TransferItemDoc trItem, EDPL edpl)
        {
            _xm8State = xm8State;
            _estData = estData;
            _trItem = trItem;
            _edpl = edpl;
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public byte[] ButtonImage
        {
            get
            {
                return _buttonImage;
            }
            set
            {
                _buttonImage = value;

                // BeginInvoke queues the notification and returns at once. The field is already
                // updated, so a listener reads whatever value is current when the queued call
                // runs, which may come from a later set.
                _dispatcher.BeginInvoke(new Action(() => OnChange("ButtonImage")));
            }
        }

        /// <summary>
        /// Copies the stream to its end in 16 KB chunks and returns a new array. For example, a 40
        /// KB stream is read as 16, 16 and 8 KB, and then a read of 0 ends the loop. The input
        /// stream is not closed here.
        /// </summary>
        private static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        void OnChange(string prop)
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call cannot cause a call through null.
            var listener = PropertyChanged;
            if (listener != null)
            {
                listener(prop);
            }
        }

        public void OpenItemDetail()
        {
            TransferItemDoc item = _trItem;
            // The MIL flag, any of the three MIL sources, or CPS sends the item to the feature
            // comparison form.
            if (item.IsFromMIL || item.Source == SearchResultItem.SourceEnum.MilJewelry ||
                item.Source == SearchResultItem.SourceEnum.MilFlorist ||
                item.Source == SearchResultItem.SourceEnum.MilArt ||
                item.Source == SearchResultItem.SourceEnum.CPS)
            {
                OpenMILFeature();
            }
            else
            {
                OpenItemDef();
            }
        }
        
        internal void OpenMILFeature()
        {
            // Nothing happens when no handler is attached; the same applies to OpenItemDef.
            Action<SearchResultItem> temp = ShowItemFeatureComparisonForm;
            if (temp != null)
            {
                temp(_trItem.SearchResultItem);
            }
        }

        internal void OpenItemDef()
        {
            Action<ItemDefGraphicFormModel> temp = ShowImageDefinition;
            if (temp != null)
            {
                // A new form model is built from the current state, price list and item on every
                // call.
                temp(new ItemDefGraphicFormModel(_xm8State, _edpl, _trItem));
            }
        }

        /// <summary>
        /// Runs on a task-pool thread through RefreshWPF. The order of preference is a downloaded
        /// URL image, then a cached default, then a custom graphic, then an asynchronous lookup.
        /// Each step ends by setting ButtonImage or clearing it.
        /// </summary>
        internal void RefreshTransferItem([NotNull] TransferItemDoc trItem)
        {
            _trItem = trItem;

            // If there is a URL and an internet connection, then use that.
            if (InternetConnection.Current.HasConnection)
            {
                string imageURL = _trItem.ImageURL;
                if (!string.IsNullOrEmpty(imageURL))
                {
                    // The image from this same URL is already showing, so nothing is fetched
                    // again.
                    if (_grName == imageURL)
                    {
                        return;
                    }

                    try
                    {
                        // Synchronous download. A WebException or UriFormatException skips this
                        // block and falls through to the graphic-name path.
                        WebRequest wreq = WebRequest.Create(imageURL);
                        WebResponse wres = wreq.GetResponse();
                        Stream stream = wres.GetResponseStream();

                        ButtonImage = ReadFully(stream);
                        // The URL is recorded only after a successful read, so a failed download
                        // is tried again on the next refresh.
                        _grName = imageURL;
                        return;
                    }
                    catch (WebException) { }
                    catch (UriFormatException) { }
                }
            }

            bool customGraphic = false;
            GraphicsInfo.TypeEnum grType = GraphicsInfo.TypeEnum.SketchTool;
            byte[] imageBytes = null;

            string grName;
            // A nonzero ItemID goes straight to the XCONT graphic without looking at the item's
            // activities.
            if (_trItem.SearchResultItem.ItemID != 0m)
            {
                grName = "XCONT";
            }
            else
            {
                string defnText;
                // showMsg is false, so no warning is raised from this background refresh. If no
                // activity matches, grName comes back empty.
                PrepForImage(out grName, out defnText, out customGraphic, true, false);
            }

            // An empty name means the default image. It is the MIL default (XCONT,
            // SearchResultItem type) when coverage is MIL, and otherwise the default PL graphic
            // with the SketchTool type. For example, an empty name with non-MIL coverage becomes
            // DefaultPLGraphicName and uses _defaultItemImage.
            bool useDefaultImage = string.IsNullOrEmpty(grName);
            if (grName == "XCONT" || (useDefaultImage && _trItem.CoverageBaseType == CovBaseType.MIL))
            {
                grType = GraphicsInfo.TypeEnum.SearchResultItem;
                grName = "XCONT"; //start using default cont image name in DB instead of file on disk for image button
                // This is null if this thread has not cached the image yet; the loading steps
                // below then fetch it.
                imageBytes = _defaultMILItemImage;
            }
            else if (useDefaultImage || grName == GraphicsInfo.DefaultPLGraphicName)
            {
                grName = GraphicsInfo.DefaultPLGraphicName;
                imageBytes = _defaultItemImage;
            }

            // Returning here when the name is unchanged avoids a repeated lookup for the graphic
            // already shown.
            if (grName == _grName)
            {
                return;
            }


            // Runs before _grName changes, so it tests the previous name. An XCONT or default
            // image that was showing is not nulled here.
            ClearImage();


            _grName = grName;

            // A default image cached on this thread is applied straight away with no lookup.
            if (imageBytes != null)
            {
                ButtonImage = imageBytes;
                return;
            }
            // A custom graphic is read from the price list's custom graphics; any other name goes
            // to GraphicsInfo.GetGraphicOrDefaultAsync. The callback compares its captured grName
            // with _grName.
            if (customGraphic)
            {

                // A missing custom graphic clears the image, and that clear now tests against the
                // new name.
                CustomGraphic cg = _edpl.PL.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(grName);
                if (cg == null)
                {
                    ClearImage();
                    return;
                }

                // Passing the bytes through MemoryStream and ReadFully gives ButtonImage its own
                // array, separate from cg.Image.
                var imageBytesStream = new MemoryStream(cg.Image);
                var outBytes = ReadFully(imageBytesStream);
                ButtonImage = outBytes;
                imageBytesStream.Close();

                // When the loaded graphic is one of the two defaults, it is cached for this thread
                // so later refreshes on it skip the lookup.
                if ((_grName == "XCONT"))
                {
                    _defaultMILItemImage = outBytes;
                }
                else if ((_grName == GraphicsInfo.DefaultPLGraphicName))
                {
                    _defaultItemImage = outBytes;
                }

            }
            else
            {
                //grabs either image bytes for custom graphic from database or default appropriate image depending on whether the graphic name associated with task/section/coverage exists in the database
                GraphicsInfo.GetGraphicOrDefaultAsync(_estData.Xm8Tables, grType, grName, (byte[] graphicByteArray) =>
                                                                     {
                                                                         // The callback may arrive after a later refresh has
                                                                         // changed _grName; such a result is dropped.
                                                                         if (_grName != grName)
                                                                         {
                                                                             return;
                                                                         }
                                                                         // A null result clears the image. If the current
                                                                         // name is XCONT or the default PL graphic, the image
                                                                         // already showing is kept instead.
                                                                         if (graphicByteArray == null)
                                                                         {
                                                                             ClearImage();
                                                                         }
                                                                         else
                                                                         {

                                                                             var imageBytesStream = new MemoryStream(graphicByteArray);
                                                                             var outBytes = ReadFully(imageBytesStream);
                                                                             ButtonImage = outBytes;
                                                                             imageBytesStream.Close();

                                                                             // Same caching rule as the custom-graphic path, but
                                                                             // stored on whichever thread runs the callback.
                                                                             if ((_grName == "XCONT"))
                                                                             {
                                                                                 _defaultMILItemImage = outBytes;
                                                                             }
                                                                             else if ((_grName == GraphicsInfo.DefaultPLGraphicName))
                                                                             {
                                                                                 _defaultItemImage = outBytes;
                                                                             }
                                                                         }
                                                                     });
            }
        }

        /// <summary>
        /// Nulls the button image only when the current name is not one of the two shared defaults.
        /// It sets the property only if it is non-null, which avoids a needless notification.
        /// </summary>
        void ClearImage()
        {
            if (_grName != "XCONT" && _grName != GraphicsInfo.DefaultPLGraphicName)
            {
                if (ButtonImage != null)
                    ButtonImage = null;
            }
        }

        /// <summary>
        /// Resolves the item's activity and returns its graphic name, definition text and whether
        /// the graphic is a price-list custom graphic. All outputs are empty or false when no
        /// activity matches.
        /// </summary>
        internal void PrepForImage(out string grName, out string defnText, out bool customGraphic, bool loadDefn, bool showMsg)
        {
            customGraphic = false;
            grName = string.Empty;
            defnText = string.Empty;

            string act = _trItem.Act;
            string noGraphicDefined = RS.EWD2_NO_ILLUSTRATION_DEFINED;

            TransferItemDoc trItem = _trItem;

            TransferItemActivitiesDoc itemActivities = trItem.ItemActivities;
            // An "&" action is looked up as "+"; if that is missing it falls back to "-". For
            // example, with Act "&", no "+" activity and a "-" activity, the "-" activity is used.
            // Any other action that is missing returns at once.
            bool inDollarRankOnly = act == "&";
            if (inDollarRankOnly)
                act = "+";

            TransferItemActivityDoc activityDoc;
            if (!itemActivities.Get(act, out activityDoc))
            {
                // Support $-rank only items (added for MIL items for Monetary)
                if (!inDollarRankOnly)
                {
                    // No graphic/definitiom for this suffix
                    if (showMsg)
                    {
                        var tempAction = ShowWarningMessage;
                        if (tempAction != null)
                        {
                            tempAction(noGraphicDefined);
                        }
                    }
                    // Returning with grName empty makes RefreshTransferItem use a default image.
                    return;
                }
                act = "-";
                if (!itemActivities.Get(act, out activityDoc))
                {
                    // No graphic/definitiom for this suffix
                    if (showMsg)
                    {
                        var tempAction = ShowWarningMessage;
                        if (tempAction != null)
                        {
                            tempAction(noGraphicDefined);
                        }
                    }
                    return;
                }
            }

            // The first definition fetch is used only to test for empty text. When it is empty, a
            // price list exists and the item is not from a component, the item is re-read from the
            // price list. defnText is computed again at the end either way.
            if (loadDefn)
            {
                // This retrieves it from our estimate db
                defnText = trItem.GetFullDefinition(activityDoc, Translator, false);

                // If we didn't get a defn from the estimate and we have a pricelist
                // then re-calc the task and then try the estimate db again
                if (_estData.PriceListAvailable && defnText.Length == 0 && !trItem.FromComponent)
                {
                    // Uses the possibly remapped action, so a "&" item is priced as "+" or "-".
                    trItem.GetFromPriceList(_edpl.PL, _trItem.Cat, _trItem.Sel, act, ItemFlags.DoNotIncludeUnused, LaborEfficienciesType.Calculated);
                }
            }

            // A custom graphic name takes precedence over the definition graphic. The flag tells
            // the caller to look it up among the price list's custom graphics.
            if (!string.IsNullOrEmpty(trItem.CustomGraphic))
            {
                customGraphic = true;
                grName = trItem.CustomGraphic;
            }
            else
                grName = trItem.DefinitionGraphic;

            // This final definition, built with the true argument, is the value returned to the
            // caller.
            defnText = trItem.GetFullDefinition(activityDoc, Translator, true);
        }

        /// <summary>
        /// Follows the ClearImage rule, so a default image stays in place.
        /// </summary>
        public void DisposeImage()
        {
            ClearImage();
        }

        public void Refresh()
        {
            RefreshAndResetTransferItemDoc(_trItem);
        }

        /// <summary>
        /// Returns without waiting. Two refreshes started close together may finish in either
        /// order; _grName checks settle which result stays.
        /// </summary>
        public void RefreshAndResetTransferItemDoc(TransferItemDoc trItem)
        {
            Task.Factory.StartNew(RefreshWPF, trItem);
        }

        /// <summary>
        /// A null state, or a state that is not a TransferItemDoc, is ignored.
        /// </summary>
        void RefreshWPF([CanBeNull] object transferItemDoc)
        {
            TransferItemDoc trItem = transferItemDoc as TransferItemDoc;
            if (trItem != null)
                RefreshTransferItem(trItem);
        }
    }
}
