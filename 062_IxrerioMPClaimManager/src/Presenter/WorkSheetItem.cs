/*
 * Holds one worksheet line for binding: a description, an integer quantity, and repair cost,
 * depreciation, flood loss and wind loss kept as strings. Every setter stores the value and then
 * raises PropertyChanged with the matching name constant, even when the value has not changed.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
	using System.ComponentModel;

	public class WorkSheetItem : INotifyPropertyChanged
	{
		/// <summary>
		/// Each constant equals its property's name, so bindings keyed on that name are refreshed;
		/// renaming a property means changing its constant too.
		/// </summary>
		public const string PROPERTY_DESCRIPTION = "Description";
		public const string PROPERTY_QUANTITY = "Quantity";
		public const string PROPERTY_REPAIRCOST = "RepairCost";
		public const string PROPERTY_DEPRECIATION = "Depreciation";
		public const string PROPERTY_FLOODLOSS = "FloodLoss";
		public const string PROPERTY_WINDLOSS = "WindLoss";

		private string _description;
		private int _quantity;
		private string _repairCost;
		private string _windloss;
		private string _floodLoss;
		private string _depreciation;

		public string Description
		{
			get
			{
				return this._description;
			}

			set
			{
				this._description = value;
				this.OnChange(PROPERTY_DESCRIPTION);
			}
		}

		public int Quantity
		{
			get
			{
				return this._quantity;
			}

			set
			{
				this._quantity = value;
				this.OnChange(PROPERTY_QUANTITY);
			}
		}

		public string RepairCost
		{
			get
			{
				return this._repairCost;
			}

			set
			{
				this._repairCost = value;
				this.OnChange(PROPERTY_REPAIRCOST);
			}
		}

		public string Depreciation
		{
			get
			{
				return this._depreciation;
			}

			set
			{
				this._depreciation = value;
				this.OnChange(PROPERTY_DEPRECIATION);
			}
		}

		public string FloodLoss
		{
			get
			{
				return this._floodLoss;
			}

			set
			{
				this._floodLoss = value;
				this.OnChange(PROPERTY_FLOODLOSS);
			}
		}

		public string WindLoss
		{
			get
			{
				return this._windloss;
			}

			set
			{
				this._windloss = value;
				this.OnChange(PROPERTY_WINDLOSS);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnChange(string name)
		{
			// With no subscribers the event is null and the call does nothing; OnChange is public,
			// so outside code can also raise a notification.
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
