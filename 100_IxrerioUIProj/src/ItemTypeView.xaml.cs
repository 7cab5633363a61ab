/*
 * A window for item types that opens one of two modal smart-list dialogs whenever the presenter
 * asks. OnInitialize rejects a null presenter and subscribes static handlers to the presenter's
 * scenario and choose-item events. Each handler builds the matching view, initializes it with the
 * presenter carried by the event and shows it modally.
 */
using System;
using System.Windows;
using Core.UI;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Proj
{
    
    /// <summary>
    /// Gives the partial view class a non-generic base that closes WindowBase over this presenter
    /// and model.
    /// </summary>
    public class ItemTypeViewWrapper : WindowBase<ItemTypePresenter, ItemTypeModel>
    {
    }
    
    /// <summary>
    /// Interaction logic for ItemTypeView.xaml
    /// </summary>
    
    public partial class ItemTypeView : ItemTypeViewWrapper
    {
        
        public ItemTypeView()
        {
            this.InitializeComponent();
            // Only the height follows the content; the width keeps its set or default value.
            this.SizeToContent = SizeToContent.Height;
        }
        
        protected override void OnInitialize(ItemTypePresenter presenter)
        {
            if (null == presenter)
            {
                // Thrown before any subscription, so a null presenter leaves no handlers attached.
                throw new ArgumentNullException("presenter");
            }
            presenter.ShowScenarioSL += new Action<ScenarioSLPresenter>(OpenScenarioSL);
            presenter.ShowChooseItemSL += new Action<ChooseItemFromRoomSLPresenter>(OpenChooseItemSL);
        }
        
        /// <summary>
        /// Static because it uses only its argument; ShowDialog returns only after the dialog
        /// closes, so the code that raised the event waits here.
        /// </summary>
        private static void OpenScenarioSL(ScenarioSLPresenter pres)
        {
            ScenarioSLView view = new ScenarioSLView();
            view.Initialize(pres);
            view.ShowDialog();
        }
        
        private static void OpenChooseItemSL(ChooseItemFromRoomSLPresenter pres)
        {
            ChooseItemFromRoomSLView view = new ChooseItemFromRoomSLView();
            view.Initialize(pres);
            view.ShowDialog();
        }
    }
}
