/*
 * Defines the XactContents tab and its four sub-tabs. The constructor uses InitOnce, reads the
 * header from resources and copies the parent's search hint, search action and key shortcut, so
 * this tab offers the same search as its parent. InitializeMenu adds Inventory, Pricing, Interview
 * and CatSelReview in that order. Each gets its sub-tab index and a dotted key that joins the
 * XactContents tab index to that index. SearchText keeps no value of its own; reads and writes
 * both go to ParentMenu.
 */
using Jalterel.Core.ResourceStrings;
using System.Collections.Generic;
using Ixrerio.MP.Proj.Presenter.Project;

using Ixrerio.MP.Proj.Presenter;

using Jalterel.Core.Project;

 
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

 

namespace Ixrerio.MP.EW.Menu.Estimate.XactContents
{
    /// <summary>
    /// A EstimateMenuItem XactContentsMenuItem
    /// </summary>
    public class XactContentsMenuItem : XactContentsMenuItemBase
    {
        /// <summary>
        /// the the header resource key
        /// </summary>
        private const string ResourceKey = "XACTCONTENTS";

        /// <summary> 
        /// AutomationId 
        /// </summary>
        private const string AutomationId = "XactContentsTab";

        /// <summary>
        /// Constructor
        /// </summary>
        public XactContentsMenuItem(MenuItemData data)
            : base(data.Update(AutomationId,
                                 ResourceKey,
                                 MenuItemType.XactContents,
                                 MenuItemInitType.InitOnce))
        {
            HeaderTitle = Data.Res.RS.XACTCONTENTS;
            // These three values are copied once, at construction; a later change on the parent is
            // not picked up by this tab.
            SearchHintText = data.Parent.SearchHintText;
            ExecuteSearchAction = data.Parent.ExecuteSearchAction;
            SearchKeyShortcut = data.Parent.SearchKeyShortcut;
        }

        /// <summary>
        /// Initialize the XactContents sub menu items
        /// </summary>
        public override void InitializeMenu()
        {
            // Each key is built by joining an int, a dot and an int; if the XactContents index
            // were 3 and the sub-tab index 1, the key would be "3.1". Unlike EstimateMenuItem, no
            // availability check guards these children.
            MenuItems.AddRange(new List<MenuItemBase>
                                   {
                                       new InventoryMenuItem(new MenuItemData(this
                                                             , Xm8State
                                                             ,(int)SubTabIndex.Inventory_Index
                                                             , (((int)TabIndex.XactContents) + "." + ((int)SubTabIndex.Inventory_Index)).ToString()
                                                             , string.Empty
                                                             , MenuItemType.Unknown
                                                             , MenuItemInitType.InitIfConstraintAreMet
                                                             , null
                                                             , true
                                                             ,UiDoc)),
                                       new PricingMenuItem(new MenuItemData(this
                                                             , Xm8State
                                                             ,(int)SubTabIndex.Pricing_Index
                                                             , (((int)TabIndex.XactContents) + "." + ((int)SubTabIndex.Pricing_Index)).ToString()
                                                             , string.Empty
                                                             , MenuItemType.Unknown
                                                             , MenuItemInitType.InitIfConstraintAreMet
                                                             , null
                                                             , true
                                                             ,UiDoc)),
                                       new InterviewMenuItem(new MenuItemData(this
                                                             , Xm8State
                                                             ,(int)SubTabIndex.Interview_Index
                                                             , (((int)TabIndex.XactContents) + "." + ((int)SubTabIndex.Interview_Index)).ToString()
                                                             , string.Empty
                                                             , MenuItemType.Unknown
                                                             , MenuItemInitType.InitIfConstraintAreMet
                                                             , null
                                                             , true
                                                             ,UiDoc)),
                                       new CatSelReviewMenuItem(new MenuItemData(this
                                                             , Xm8State
                                                             ,(int)SubTabIndex.CatSelReview_Index
                                                             , (((int)TabIndex.XactContents) + "." + ((int)SubTabIndex.CatSelReview_Index)).ToString()
                                                             , string.Empty
                                                             , MenuItemType.Unknown
                                                             , MenuItemInitType.InitIfConstraintAreMet
                                                             , null
                                                             , true
                                                             ,UiDoc)),
                                   });
        }

        /// <summary>
        /// There is no backing field, so this tab always shows the parent's search text. If the
        /// parent is EstimateMenuItem, its line-item validation also applies to text written here.
        /// </summary>
        public override string SearchText
        {
            get => ParentMenu.SearchText;
            // Any exception from the parent's setter passes through to the caller unchanged.
            set => ParentMenu.SearchText = value;
        }
    }
}
