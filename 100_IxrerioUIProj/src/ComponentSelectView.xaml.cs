/*
 * Shows a window whose smart list is driven by the presenter's SlPresenter, and opens a modal
 * editor for each kind of component the presenter asks to edit. OnInitialize binds the list and
 * subscribes this view to the presenter's close, edit and warning events. Equipment and material
 * share SimplePriceComponentView, while labor has its own view. Each editor gets the presenter's
 * Xm8State. Its closed callback passes the edited model back to the matching presenter method. The
 * list's selected keys are copied only once the list control has loaded.
 */
using System.Windows;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Proj
{
	public partial class ComponentSelectView : ComponentSelectViewWrapper
	{
        #region Constructors
		public ComponentSelectView()
		{
			InitializeComponent();
			
            ShowInTaskbar = false;

            // Only the width follows the content; the height keeps its set value.
            SizeToContent = System.Windows.SizeToContent.Width;
		}
		#endregion

		#region Overrides
		protected override void OnInitialize(ComponentSelectPresenter presenter)
		{
			// The base call comes first because the helpers after it read _presenter and its
			// SlPresenter.
			base.OnInitialize(presenter);

			InitSmartList();
			
            InitEvents();
		} 
		#endregion

		#region Privates    

        private void InitSmartList()
        {
            _componentSelectSmartList.Initialize(_presenter.SlPresenter);
        }

        private void InitEvents()
        {
            _presenter.CloseForm += closeFormHandler;

            _presenter.EditEquipmentComponent += EditEquipmentHandler;

            _presenter.EditLaborComponent += EditLaborHandler;

            _presenter.EditMaterialComponent += EditMaterialHandler;

            _presenter.ShowWarningEvent += ShowWarning;
        }

        private void InitSelections()
        {
            // Called from the list's Loaded handler rather than from OnInitialize, so the keys are
            // copied once the list control has loaded.
            _componentSelectSmartList.SelectedKeys = _presenter.SlPresenter.SelectedKeys;
        }

		#endregion

		#region Event Handlers
        private void _componentSelectSmartList_Loaded(object sender, RoutedEventArgs e)
        {
            InitSelections();
        }

        void closeFormHandler()
        {
            Close();
        }

        /// <summary>
        /// 设备编辑事件处理
        /// </summary>
        void EditEquipmentHandler(EquipmentComponentModel model)
        {
            // The shared price editor's presenter takes the base model type, so the equipment
            // model is passed as SimpleComponentModelBase.
            SimpleComponentModelBase m = model;

            SimplePriceComponentPresenter p = new SimplePriceComponentPresenter(m, _presenter.Xm8State);

            // The closed callback is attached before ShowDialog, which blocks until the editor
            // closes.
            p.WindowClosedEvent += EquipmentEditViewClosed;

            SimplePriceComponentView v = new SimplePriceComponentView();

            v.Initialize(p);

            v.SetOwnerControl(this);

            v.ShowDialog();
        }

        /// <summary>
        /// 人力编辑事件处理
        /// </summary>
        void EditLaborHandler(LaborComponentModel model)
        {
            LaborComponentPresenter p = new LaborComponentPresenter(model, _presenter.Xm8State);

            LaborComponentView v = new LaborComponentView();

            p.WindowClosedEvent += LaborEditClosed;

            v.Initialize(p);

            v.SetOwnerControl(this);

            v.ShowDialog();
        }

        /// <summary>
        /// Same flow as the equipment editor, but the closed callback goes to MaterialEditClosed
        /// instead.
        /// </summary>
        void EditMaterialHandler(MaterialComponentModel model)
        {
            SimpleComponentModelBase m = model;

            SimplePriceComponentPresenter p = new SimplePriceComponentPresenter(m, _presenter.Xm8State);

            p.WindowClosedEvent += MaterialEditViewClosed;

            SimplePriceComponentView v = new SimplePriceComponentView();

            v.Initialize(p);

            v.SetOwnerControl(this);

            v.ShowDialog();
        }

        private void ShowWarning(string warning)
        {
            MessageBoxNew.Warning(this,warning);
        }

        /// <summary>
        /// Passes the edited model back so the presenter can apply the equipment change.
        /// </summary>
        private void EquipmentEditViewClosed(SimpleComponentModelBase model)
        {
            _presenter.EquipmentEditClosed(model);
        }

        private void MaterialEditViewClosed(SimpleComponentModelBase model)
        {
            _presenter.MaterialEditClosed(model);
        }

        private void LaborEditClosed(LaborComponentModel model)
        {
            _presenter.LaborEditClosed(model);
        }
		#endregion
	}
}
