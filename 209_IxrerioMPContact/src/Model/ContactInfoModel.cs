/*
 * Backs a contact dialog by building a name sub-model and a details sub-model for one contact doc
 * and coordinating them. The main constructor records the type, the contact, its starting quick
 * code, the flags and the title, then builds both sub-models. The NoAssignment flag is passed to
 * each. OkClick saves through SaveInformation, which validates details asynchronously and then
 * names synchronously. Only when both pass does it save names and then details before reporting
 * the result through DialogResult and the callback.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
	/// <summary>
	/// class available for contact dialog, should contain actual data of the contact and any stuff it may need
	/// </summary>
	public class ContactInfoModel : IModel
	{
		public Core.MP.Model.Result DialogResult { get; internal set; }

		protected ContactFlags _flags;
		protected ContactNameModel _contactNameModel;
		protected ContactDetailsModel _contactDetailsModel;
		internal Ixrerio.Interface.ITables.IXm8State Xm8State { get; set; }

		/// <summary>
		/// Get the Contact Type
		/// </summary>
		public ContactTypeEnum Type { get; private set; }
		/// <summary>
		/// Get the Contact
		/// </summary>
		public ContactDoc Contact { get; set; }

		/// <summary>
		/// a snapshot of the contact code when this model was Init'ed and set to Contact
		/// </summary>
		public string BeginningContactCode { get; internal set; }

		public bool IsClaimRep
		{
			// True only for a ClaimRepDoc when the type is CLAIMS.
			get { return Contact is ClaimRepDoc && Type == ContactTypeEnum.CLAIMS; }
		}

		public string CancelButtonText { get; set; }
		public bool OkButtonVisible { get; set; }
		public bool DeleteButtonVisible { get; set; }
		public ContactFlags Flags { get { return _flags; } }
		public string Title { get; private set; }

		/// <summary>
		/// The shorter constructors default the nag member type to "CLM"; this one also takes its
		/// title from a resource.
		/// </summary>
		public ContactInfoModel(ContactTypeEnum type, ContactDoc contDoc, ContactFlags flags, Ixrerio.Interface.ITables.IXm8State xm8State)
			: this(type, contDoc, "CLM", flags, xm8State, RS.JALTEREL)
		{

		}
		public ContactInfoModel(ContactTypeEnum type, ContactDoc contDoc, ContactFlags flags, Ixrerio.Interface.ITables.IXm8State xm8State, string title)
			: this(type, contDoc, "CLM", flags, xm8State, title)
		{

		}

		protected string _nagMemType = string.Empty;
		public ContactInfoModel(ContactTypeEnum type, ContactDoc contact, string nagMemType, ContactFlags flags, Ixrerio.Interface.ITables.IXm8State xm8State, string title)
		{
			DialogResult = Core.MP.Model.Result.None;
			Xm8State = xm8State;


			Type = type;
			
			this.Contact = contact;	// Set Type first!
			// A null contact gives an empty starting code.
			BeginningContactCode = this.Contact == null ? string.Empty : this.Contact.QuickCode;
			_flags = flags;
			Title = title;
			_nagMemType = nagMemType;
			InitContactControls();
		}

		private void InitContactControls()
		{
			_contactNameModel = new ContactNameModel(false);
			// NoAssignment is tested as a bit mask and passed as the last argument to both
			// sub-models; for the details model it is the read-only flag.
			_contactNameModel.Initialize(Type, Contact, GetDefaultAddressType(), GetDefaultPhoneType(), Xm8State, _flags, (_flags & ContactFlags.NoAssignment) != 0);
			_contactDetailsModel = new ContactDetailsModel();
			_contactDetailsModel.Initialize(Xm8State, Contact, _nagMemType, (_flags & ContactFlags.NoAssignment) != 0);
		}

		#region functions

		internal void RefreshModels()
		{
			_contactNameModel.Refresh();
			_contactDetailsModel.Refresh();
		}
		internal void SetReadOnly(bool readOnly)
		{
			_contactNameModel.SetReadOnly(readOnly);
			_contactDetailsModel.SetReadOnly(readOnly);
		}
		internal void SaveInformation([NotNull]Action<bool> onComplete)
		{
			// Details are validated first, and the name check, with messages shown, runs only if
			// they pass.
			_contactDetailsModel.ValidateFields(isValidated =>
			{
				if (!isValidated || !_contactNameModel.ValidateFields(true))
				{
					SysAction.RunAction(onComplete, false);
					return;
				}

				// Names are saved before details.
				_contactNameModel.SaveInformation();
				_contactDetailsModel.SaveInformation(wasSaved =>
				{
					SysAction.RunAction(onComplete, true);
				});
			});
		}
		internal ContactNameModel GetContactNameModel()
		{
			return _contactNameModel;
		}
		internal ContactDetailsModel GetContactDetailsModel()
		{
			return _contactDetailsModel;
		}
		internal bool ContactHasBeenModified()
		{
			// Contact must not be null here; the result is the doc's XMLChanged flag.
			return Contact.XMLChanged;
		}
		#endregion

		#region private functions

		private string GetDefaultAddressType()
		{
			// The property flag takes precedence over the home flag, and with neither set the
			// business type is used; the phone default ignores the property flag.
			if (FlagFunctions.IsFlagOn(_flags, ContactFlags.DEFAULT_PROPERTY_TYPE))
				return RS.CONTACT_PROPERTY;
			if (FlagFunctions.IsFlagOn(_flags, ContactFlags.DEFAULT_HOME_TYPE))
				return RS.CONTACT_HOME;
			return RS.CONTACT_BUSINESS;
		}

		private string GetDefaultPhoneType()
		{
			if (FlagFunctions.IsFlagOn(_flags, ContactFlags.DEFAULT_HOME_TYPE))
				return RS.CONTACT_HOME;
			return RS.CONTACT_BUSINESS;
		}

		#endregion

		/// <summary>
		/// method executed when ok button is clicked from view
		/// </summary>
		public void OkClick(Action<bool> onComplete)
		{
			SaveInformation(wasSaved =>
			{
				// A failed save maps to Cancel, and the callback gets true only for OK.
				DialogResult = wasSaved ? Result.OK : Result.Cancel;
				SysAction.RunAction(onComplete, DialogResult == Result.OK);
			});
		}
	}
}
