/*
 * Adapts an assembly-items model to a smart-list presenter and relays its edit, add and delete
 * clicks to public handler fields, passing the model as sender. When the model's list settings
 * change, it tells ToggleButtonsEnabled to enable buttons only when the model is not in Homeowner
 * mode.
 */
using System;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.ProjPLShared.Model;

namespace Ixrerio.MP.ProjPLShared.Presenter
{
	public class AssemblyItemsPresenter : Presenter<AssemblyItemsModel>
	{
        /// <summary>
        /// The smart-list presenter must exist before model events are wired, since the relays and
        /// Initialized use SLPresenter.
        /// </summary>
        public AssemblyItemsPresenter(AssemblyItemsModel model)
			: base(model)
		{
			InitializeSLPresenter();
			WireModelEvents();
		}

		private void InitializeSLPresenter()
		{
			SLPresenter = new SmartListPresenter(_model, false);
			SLPresenter.EditButtonClick += SmartListEditClicked;
			SLPresenter.AddButtonClick += SmartListAddClicked;
			SLPresenter.DeleteButtonClick += SmartListDeleteClicked;
		}

		private void WireModelEvents()
		{
			_model.SmartListSettingsChanged += SmartListSettingsChangedHandler;
		}

		public override void Initialized()
		{
			SLPresenter.Initialized();
			TestEventList(ToggleButtonsEnabled);
		}

		public SmartListPresenter SLPresenter { get; set; }

		public bool PrintLandscape
		{
			get { return SLPresenter.PrintLandscape; }
			set { SLPresenter.PrintLandscape = value; }
		}

		/// <summary>
		/// Subscriptions go straight to the model's event, so handlers are raised by the model, not
		/// by this presenter.
		/// </summary>
		public event EventHandler SelectedAssemblyChangedHandler
		{
			add
			{
				_model.SelectedAssemblyChangedHandler += value;
			}
			remove
			{
				_model.SelectedAssemblyChangedHandler -= value;
			}
		}

		private void SmartListSettingsChangedHandler()
		{
			var handler = ToggleButtonsEnabled;
			if (handler != null)
            {
                // Buttons are disabled when the model reports Homeowner and enabled otherwise.
                handler(!_model.Homeowner);
            }
		}

		private void SmartListEditClicked(object sender, EventArgs e)
		{
			var handler = ViewEditButtonClickHandler;
			if (handler != null)
            {
				handler(_model, e);
            }
		}

		private void SmartListAddClicked(object sender, EventArgs e)
		{
			var handler = AddButtonClickHandler;
			if (handler != null)
            {
				handler(_model, e);
            }
		}

		private void SmartListDeleteClicked(object sender, EventArgs e)
		{
			var handler = DeleteButtonClickHandler;
			if (handler != null)
            {
                handler(_model, e);
            }
		}

		public delegate void ToggleButtonsEnabledDelegate(bool enabled);

		/// <summary>
		/// These public fields are left for the owning view to assign; while a field is null, the
		/// matching notification is dropped.
		/// </summary>
		public ToggleButtonsEnabledDelegate ToggleButtonsEnabled;
		public EventHandler AddButtonClickHandler;
		public EventHandler ViewEditButtonClickHandler;
		public EventHandler DeleteButtonClickHandler;
	}
}
