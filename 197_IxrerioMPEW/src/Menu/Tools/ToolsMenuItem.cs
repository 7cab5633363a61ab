/*
 * Builds the Tools menu from the estimate-writer presenter carried in the tools parameters;
 * without that presenter, no children are added. InitializeMenu adds entries in a fixed order,
 * each gated by feature availability or estimate-document flags, and gives each one the next
 * sequential id. It then adds a referral-assignment entry from the callback of an asynchronous
 * referral lookup. Once that entry exists, its enabled state follows the estimate's read-only
 * status through a property-change event.
 */
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

using Ixrerio.Busi.EstimateData;
using System.Windows;
using Ixrerio.Busi;


namespace Ixrerio.MP.EW.Menu.Tools
{
    public class ToolsMenuItem : MenuItem
    {
        #region constants
        private const string ResourceKey = "TOOLS";
        private const string ImageKey = "Mbuild";
        private const string AutomationId = "ToolsMenu";
        #endregion
        private readonly ToolsParameters _toolsParams;
        private readonly EstimateWriterPresenter _estWriterPresenter;

        /// <summary>
        /// Set only when the referral lookup adds its entry, and updated by the change handler.
        /// </summary>
        private ReferralAssignmentMenuItem _referralAssignmentMenuItem;

        public ToolsMenuItem(MenuItemData data,  ToolsParameters toolParams)
            : base(data.Update(AutomationId, ResourceKey, MenuItemType.Tools, MenuItemInitType.OnActivated, imageSource: ImageKey))
        {
            _toolsParams = toolParams;
            // The 'as' cast yields null for any other presenter type, which makes InitializeMenu
            // return without adding children.
            _estWriterPresenter = toolParams.EstWriterPresenter as EstimateWriterPresenter;
        }

        public override object GetDataContext()
        {
            // Returns null, so this menu supplies no data context of its own.
            return null;
        }

        public override void InitializeMenu()
        {
            if (_estWriterPresenter == null)
            {
                return;
            }

            var id = 0;

            // Contents Collaboration
            if (Xm8State.IsAvailable(AvailableEnum.XactContentsWeb) && _estWriterPresenter.EstData.EstimateDoc.Info.IsAsgn)
            {
                // Requires both the contents-web feature and an assignment estimate.
                MenuItems.Add(new ContentsCollabMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));
            }

            // VideoCollabMenuItem
            if (Xm8State.IsAvailable(AvailableEnum.UrlFileUploadButton))
            {
                MenuItems.Add(new VideoCollabMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));
            }

            // Vendor Exchange
            if (Xm8State.IsAvailable(AvailableEnum.VendorExchange) && ((EstimateWriterPresenter)_toolsParams.EstWriterPresenter).VerifyAtLeastOneVendorIsShown())
            {
                // Also requires the presenter to report at least one visible vendor.
                MenuItems.Add(new VendorExchangeMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));
            }            

            if (Xm8State.IsAvailable(AvailableEnum.UnderwritingRulesCheck)) //underwriting check-list
            {
                MenuItems.Add(new UnderwritingChecklistMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));
            }

            if (Xm8State.IsAvailable(AvailableEnum.PaymentTracker))
            {
                MenuItems.Add(new PaymentTrackerMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));
            }

            // copy from project
            if (!Xm8State.IsAvailable(AvailableEnum.IntegrationLD))
            {
                MenuItems.Add(new CopyFromProjectMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));
            }

            // work order
            MenuItems.Add(new WorkOrderMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));

            // grand total adjustment
            if (Xm8State.IsAvailable(AvailableEnum.ShowGTAdjustmentsForIsEstimate))
            {
                MenuItems.Add(new GrandTotalAdjustmentMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc), _toolsParams));
            }

            // lanneRa submit
            if (Xm8State.IsAvailable(AvailableEnum.LanneRaSubmit) && !_estWriterPresenter.EstData.EstimateDoc.Info.IsQRAsgn)
            {
                // Unlike its siblings, this entry gets a null uiDoc, and it is skipped for
                // QR-assignment estimates.
                MenuItems.Add(new LanneraSubmitMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: null), _toolsParams));
            }

            // id is passed by value, so increments inside the callback change only that copy.
            // Example: with four entries added above, the referral entry gets id 4.
            AddWorkOrderMenuItem(id);
        }

        private void AddWorkOrderMenuItem(int id)
        {
            var estDataRef = _estWriterPresenter.EstData;

            // Results arrive in a callback, so the referral entry may be appended after
            // InitializeMenu returns, and it follows every entry added above.
            ReferralUtils.GetMatchedReferralsAsync(estDataRef, (bool success, List<ReferralDoc> results) => {

                // A null or empty result list means no entry is added; the success flag is not
                // checked.
                bool foundReferralDocs = results != null && results.Count > 0;
                bool isAsgn = estDataRef.EstimateDoc.Info.IsQRAsgn;
                bool isConnected = estDataRef.EstimateDoc.XNetInfo.TransactionID.Length > 0;
                bool isLive = estDataRef.CanBeUploaded();

                // All four conditions must hold: matches were found, this is not a QR assignment,
                // a transaction id is present, and the estimate can be uploaded.
                if (foundReferralDocs && !isAsgn && isConnected && isLive)
                {
                    _referralAssignmentMenuItem = new ReferralAssignmentMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc) ,_toolsParams) { IsEnabled = !estDataRef.IsReadOnlyStatus() };
                    MenuItems.Add(_referralAssignmentMenuItem);
                    // Subscribed only after the field is set, so the handler has an entry to
                    // update.
                    _estWriterPresenter.EstData.OnChangedPropertyModified += UpdateReferralAssignmentChanged;
                }
            });
        }

        private void UpdateReferralAssignmentChanged(bool value)
        {
            // Ignores the event value and re-reads the read-only status. A null presenter or null
            // estimate data makes the whole expression false, which disables the entry. Example: a
            // read-only status of true gives IsEnabled false.
            _referralAssignmentMenuItem.IsEnabled = !_estWriterPresenter?.EstData?.IsReadOnlyStatus() ?? false;
        }
    }
}
