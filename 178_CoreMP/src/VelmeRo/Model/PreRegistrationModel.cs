/*
 * Holds the choices of a pre-registration form: the manual registration type, five option flags,
 * an email, a security code and a button list, all set up by the constructor.
 */
using Core.Sys;
using Core.MP.ViewModel;
using Core.Busi.VelmeRo;

namespace Core.MP.VelmeRo.Model{

	public class PreRegistrationModel : IModel{

		public delegate void OnChangedDelegate(string propertyName);

		#region Constructor
		public PreRegistrationModel(
			ManualRegistrationTypeEnum manualRegistrationType,
			[NotNull]
			string address,
			[NotNull]
			string securityCode,
			bool hasVelmeRoAddress) {
				// Exactly one of RecoverVelmeRo and NoVelmeRo starts true. SupportSwapped,
				// EnterEmail and EnterCode start false.
				if (hasVelmeRoAddress)
					this.RecoverVelmeRo = true;
				else
					this.NoVelmeRo = true;
	     		this.Email = address;
				this.SecurityCode = securityCode;
				this.ButtonList = new ButtonListModel();
				this.ManualRegistrationType = manualRegistrationType;
		}
		#endregion

		/// <summary>
		/// Fixed at construction, because the private setter lets nothing outside change it.
		/// </summary>
		public ManualRegistrationTypeEnum ManualRegistrationType { get; private set; }

		/// <summary>
		/// These flags have public setters and nothing here keeps them exclusive, so callers can
		/// set any mix of them after construction.
		/// </summary>
		public bool NoVelmeRo { get; set; }
		public bool RecoverVelmeRo { get; set; }
		public bool SupportSwapped { get; set; }
		public bool EnterEmail { get; set; }
		public bool EnterCode { get; set; }

		private string _securityCode;
		[NotNull]
		public string SecurityCode {
			[NotNull]
			get { return this._securityCode; }
			[NotNull]
			set { this._securityCode = value; }
		}


		private ButtonListModel _buttonList;
		[NotNull]
		public ButtonListModel ButtonList {
			[NotNull]
			get { return this._buttonList; }
			[NotNull]
			set { this._buttonList = value; }
		}

		/// <summary>
		/// Starts as the address argument.
		/// </summary>
		[NotNull]
		public string Email { get; set; }
	}
}
