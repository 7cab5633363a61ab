/*
 * Builds the claim-info menu. The constructor fixes its header and keys and stores the claim-info
 * parameters, GetDataContext supplies one shared presenter, and InitializeMenu fills MenuItems
 * with child entries. Which children appear depends on feature availability in Xm8State, on
 * service-order status and on flags in the stored parameters. Each child gets the next sequential
 * id in the order it is added. The Parameters entry is always added and then passed to a check
 * that may take it back out.
 */
using System.Threading.Tasks;
using System.Windows;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EW.Presenter.Menu;
using Ixrerio.MP.EW.Presenter.Menu.Temporary;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class ClaimInfoMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "CLAIM_INFO";
        private const string ImageKey = "VG";
        private const string AutomationId = "ClaimInfoTab";
        #endregion

        /// <summary>
        /// Created on the first GetDataContext call and returned on every later one.
        /// </summary>
        private TemporaryPresenter _presenter;
        private readonly ClaimInfoParameters _ciParams;

        public ClaimInfoMenuItem(MenuItemData data, ClaimInfoParameters claimInfoParams)
            : base(data.Update(AutomationId, ResourceKey, MenuItemType.ClaimInfo, MenuItemInitType.OnActivated, imageSource: ImageKey))
        {
            HeaderTitle = RS.CLAIM_INFO;
            _ciParams = claimInfoParams;
        }

        public override object GetDataContext()
        {
            return _presenter ?? (_presenter = new TemporaryPresenter(new Model.Menu.Temporary.TemporaryModel(this), new EstimateDashboardPresenter()));
        }

        public override void InitializeMenu()
        {
            // Sequential position for each child, where the post-increment yields the next one.
            // Example: when this is not a service order and both the referral tab and temporary
            // service are available, the ids are Insured 0, AssignmentReferral 1, CovLoss 2 and
            // Parameters 3.
            int id = 0;

            MenuItems.Add(new InsuredInfoMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc)));


            // A service order suppresses both the assignment-referral entry and the coverage/loss
            // entry below.
            var isServiceOrder = IsAvail(Core.Interface.ITables.AvailableEnum.IsServiceOrder);

            if (!isServiceOrder && (IsAvail(Core.Interface.ITables.AvailableEnum.AssignmentReferralTab)))
            {
                    MenuItems.Add(new AssignmentReferralMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc)));
            }

            if (!isServiceOrder)
            {
                if (IsAvail(Core.Interface.ITables.AvailableEnum.TemporaryService) || IsAvail(Core.Interface.ITables.AvailableEnum.TemporaryMitigation))
                {
                    MenuItems.Add(new CovLossMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc)));
                }
            }

            // params
            var parameters = new ParametersMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc));
            MenuItems.Add(parameters);

            // The Parameters id is already used up here, so later entries keep their numbers even
            // if Parameters is removed.
            RemoveParametersMenuIfNeeded(parameters);

            if (_ciParams.HasPreviousLossIxrerio)
            {
                MenuItems.Add(new PrevLossMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc)));
            }

            if (_ciParams.HasPreviousLossIso)
            {
                MenuItems.Add(new ISOClaimSearchMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc)));
            }

            if (Xm8State.IsXactContentsOnline)
            {
                MenuItems.Add(new ActivityReportMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc)));
            }

            if (_ciParams.HasPropeortyInSightData)
            {
                MenuItems.Add(new ValbenixPropertyMenuItem(new MenuItemData(this, Xm8State, id++, uiDoc: UiDoc)));
            }
        }

        /// <summary>
        /// Shorthand for the feature-availability lookup on Xm8State.
        /// </summary>
        private bool IsAvail(AvailableEnum avail)
        {
            return Xm8State.IsAvailable(avail);
        }

        private async Task RemoveParametersMenuIfNeeded(MenuItem parametersMenuItem)
        {   
            // ParameterInformationPresenter.ShouldShow (another version's): 142's presenter has none, and its model
            // always builds the pricing, add-ons and report-text panes, so the Parameters entry always has something
            // to show.
            bool shouldShow = await Task.FromResult(true);

            // The awaited task is already complete, so any removal happens synchronously, before
            // InitializeMenu adds its next entry.
            if (!shouldShow)
            {
                MenuItems.Remove(parametersMenuItem);
            }
        }
    }
}
