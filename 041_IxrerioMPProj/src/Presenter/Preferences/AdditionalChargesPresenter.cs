/*
 * Backs the list of additional charges on a preferences page, exposing the model's charge
 * collection and commands to add or remove an entry. Each command calls the model and then
 * announces RemoveVisible, so the view reads that flag again after the list changes.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences
{
	using global::System.Collections.ObjectModel;
	using global::System.ComponentModel;
	using global::System.Windows.Input;
	using Core.Sys;
	using Ixrerio.MP.Proj.Model.Preferences;

	public class AdditionalChargesPresenter : PreferencePagePresenter<AdditionalChargesModel>
	{
		private bool  _enableInputControls = true;

		#region construction
		public AdditionalChargesPresenter(AdditionalChargesModel model)
			:base(model)
		{ 
			AddCommand = new RelayCommand(OnAdd);
			RemoveCommand = new RemoveCommand(OnRemove);
		}

		public override void Initialized()
		{ }
		#endregion construction

		#region methods
		private void OnAdd()
		{
			_model.AddCharge();
			OnChange("RemoveVisible");
		}

		/// <summary>
		/// The command parameter must be an AdditionalChargeModel. Any other type makes the cast
		/// throw before the model is touched.
		/// </summary>
		private void OnRemove(object toRemove)
		{
			AdditionalChargeModel charge = (AdditionalChargeModel)toRemove;

			_model.RemoveCharge(charge);
			OnChange("RemoveVisible");
		}

		#endregion methods

		#region properties
		public ObservableCollection<AdditionalChargeModel> ChargesList
		{
			get { return _model.ChargesList; }
		}

		public bool RemoveVisible
		{
			get { return _model.RemoveVisible; }
		}

		public ICommand AddCommand { get; private set; }
		public ICommand RemoveCommand { get; private set; }

		public string RemoveLabel
		{
			get { return _model.RemoveLabel; }
		}

		/// <summary>
		/// Starts true to match the DefaultValue attribute. Setting it raises no notification.
		/// </summary>
		[DefaultValue(true)]
		public bool EnableInputControls
		{
			get { return _enableInputControls; }
			set { _enableInputControls = value; }
		}
		#endregion properties
	}
}
