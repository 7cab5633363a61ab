/*
 * Builds the Estimate tab of the menu and owns its line-item search. The constructor sets the
 * tab's fixed identity, search hint and key shortcut, and subscribes to GoToShortcutMessage on the
 * messenger from EstimateParameters.LineItemSearch. That handler queues a focus of the search box
 * on the dispatcher. Text written to SearchText is checked by LineItemSearch.Validate, and a
 * rejected value raises a ValidationException. InitializeMenu adds the Sketch, EstimateItems and
 * XactContents child tabs according to Xm8State and the online flag, and GetDataContext returns
 * one TemporaryPresenter that it builds lazily.
 */
using System.Windows.Input;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EW.Menu.Estimate.EstimateItems;
using Ixrerio.MP.EW.Menu.Estimate.Sketch;
using Ixrerio.MP.EW.Menu.Estimate.XactContents;
using Ixrerio.MP.EW.Model.Menu.Temporary;
using Ixrerio.MP.EW.Presenter.Menu;
using Ixrerio.MP.EW.Presenter.Menu.Temporary;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Jalterel.Core.Project;

using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.EWD.ViewModel;
using System.ComponentModel.DataAnnotations;

namespace Ixrerio.MP.EW.Menu.Estimate
{
    /// <summary>
    /// a menu item for the all doc tab collection
    /// </summary>
    public class EstimateMenuItem : EstimateMenuItemBase
    {
        /// <summary>
        /// the resource string to be used with ResourceString Manager
        /// </summary>
        private const string ResourceKey = "ESTIMATE2";

        /// <summary>
        /// image name for the "tree" icon
        /// </summary>
        private const string ImageKey = "VH";

        /// <summary>
        /// AutomationId
        /// </summary>
        private const string AutomationId = "EstimateTab";

        /// <summary>
        /// the temporary presenter
        /// </summary>
        private TemporaryPresenter _presenter;

        /// <summary>
        /// Assigned once in the constructor and dereferenced there at once, so a null argument
        /// fails during construction; it is also passed on to the EstimateItems child tab.
        /// </summary>
        private readonly EstimateParameters _estParams;

        /// <summary>
        /// Incident Search Text
        /// </summary>
        public override string SearchText
        {
            get
            {
                return base.SearchText;
            }

            // The value is stored in the base before it is validated, so a rejected value is still
            // held by the base when the exception leaves this setter.
            set
            {
                base.SearchText = value;
                // Receives the id that Validate produces; the setter reads only the boolean
                // result.
                int outPutLinID;
                if (!_estParams.LineItemSearch.Validate(value, out outPutLinID))
                {
                    // A rejected entry reaches the caller as an exception, not as a return value.
                    throw new ValidationException(" ");
                }


            }

        }

        /// <summary>
        /// the menu item constructor
        /// </summary>
        /// <param name="data"></param>
        public EstimateMenuItem(MenuItemData data, EstimateParameters estParams)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.Estimate,
                                 initType: MenuItemInitType.InitAllways,
                                 imageSource: ImageKey))
        {
            HeaderTitle = Data.Res.RS.ESTIMATE2;
            _estParams = estParams;


            // XactContentsMenuItem copies this hint, the search action and the shortcut from its
            // parent when it is built, so these must be set here in the constructor.
            SearchHintText = Data.Res.RS.IXRERIO_ITEMID;
            _estParams.LineItemSearch.GetMessenger().Register<GoToShortcutMessage>(this, HandleGoToLineNumberShortcut);
            // Sets the search shortcut to the G key, with the first of the three flags set.
            SearchKeyShortcut = new KeyPressedData(Key.G, true, false, false); ;

        }

        /// <summary>
        /// the context for the menu item
        /// </summary>
        /// <returns></returns>
        public override object GetDataContext()
        {
            // Built on the first call and kept in _presenter, so every later call returns the same
            // presenter and model.
            return _presenter ?? (_presenter = new TemporaryPresenter(new TemporaryModel(this)
                , new EstimateDashboardPresenter()));
        }

        /// <summary>
        /// Enable the sketch functionality.
        /// </summary>
        public bool SketchIsAvailable { get; set; } = true;

        /// <summary>
        /// The intialize menu, menus are not dynamically initialized
        /// </summary>
        public override void InitializeMenu()
        {
            // Sketch
            if (Xm8State.IsAvailable(AvailableEnum.Sketches))
            {
                // Both the tab index and its decimal string are passed; if the Sketch value were
                // 2, they would be 2 and "2".
                MenuItems.Add(new SketchMenuItem(new MenuItemData(this
                                                            , Xm8State
                                                            , (int)TabIndex.Sketch
                                                            , ((int)TabIndex.Sketch).ToString()
                                                            , string.Empty
                                                            , MenuItemType.Unknown
                                                            , MenuItemInitType.InitIfConstraintAreMet
                                                            , null
                                                            , true, UiDoc)));
            }

            // When XactContents runs online, neither the EstimateItems tab nor the XactContents
            // tab is added, so at most the Sketch tab remains.
            if (!_estParams.IsXactContentsOnline)
            {
                // EstimateItems
                if (Xm8State.IsAvailable(AvailableEnum.ShowItems))
                {
                    // Only this child receives _estParams; the other children get their menu data
                    // alone.
                    MenuItems.Add(new EstimateItemsMenuItem(new MenuItemData(this
                                                            , Xm8State
                                                            , (int)TabIndex.EstimateItems
                                                            , ((int)TabIndex.EstimateItems).ToString()
                                                            , string.Empty
                                                            , MenuItemType.Unknown
                                                            , MenuItemInitType.InitIfConstraintAreMet
                                                            , null
                                                            , true, UiDoc)
                                                            ,_estParams));
                }

                // XactContents
                if (Xm8State.IsAvailable(AvailableEnum.XACTCONTENTS))
                {
                    // Added after EstimateItems, so it follows that tab in MenuItems.
                    MenuItems.Add(new XactContentsMenuItem(new MenuItemData(this
                                                            , Xm8State
                                                            , (int)TabIndex.XactContents
                                                            , ((int)TabIndex.XactContents).ToString()
                                                            , string.Empty
                                                            , MenuItemType.Unknown
                                                            , MenuItemInitType.InitIfConstraintAreMet
                                                            , null
                                                            , true, UiDoc)));
                }
            }
        }

        /// <summary>
        /// Runs for each GoToShortcutMessage that arrives on the messenger registered in the
        /// constructor; the message content is not read.
        /// </summary>
        private void HandleGoToLineNumberShortcut(GoToShortcutMessage message)
        {
            // BeginInvoke queues the focus call on the dispatcher instead of running it inline on
            // the thread that sent the message.
            DispatcherManager.BeginInvoke(FocusSearchBox);
        }
    }
}
