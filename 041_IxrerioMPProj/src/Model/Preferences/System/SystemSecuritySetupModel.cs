using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Core.Sys;
using Core.Data;
using static Core.Data.PreferenceChanges;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences.System
{
	/// <summary>
	/// Model (ViewModel) for Security Setup page in System Administration node. To be used to bind to the Security Setup page along with
	/// its respecitve UC.
	/// </summary>
	public class SystemSecuritySetupModel : IPreferenceModel
	{
		private SecurityMasterDoc _securityMasterDoc;
		private SecurityMasterDoc _origSecurityMasterDoc;

		/// <sumary>
		/// Gets the state object
		/// </sumary>
		public IXm8State Xm8State { get; private set; }

		/// <summary>
		/// Ctor for SystemSecuritySetupModel.
		/// </summary>
		/// <param name="readOnly"> Indicates whether the model and its properties will be read-only. </param>
		/// <param name="masterDoc"> Master Doc.</param>
		/// <param name="availableSecurityRoles"> Available security roles. </param>
		/// <param name="changeFlags"> Change flags.</param>
		/// <param name="state"> State object. </param>
		public SystemSecuritySetupModel(bool readOnly, [NotNull]SecurityMasterDoc masterDoc, [CanBeNull]IEnumerable<RolesSelectionItem> availableSecurityRoles, SystemSecurityChangeFlags changeFlags, [NotNull]IXm8State state)
		{
			ReadOnly = readOnly;
			Xm8State = state;
			_securityMasterDoc = masterDoc;
			// Original copy used as the baseline for every "changed" flag in this model.
			_origSecurityMasterDoc = new SecurityMasterDoc(masterDoc);
			ChangeFlags = changeFlags;
			// Bounds for the page's numeric inputs. This model does not check them; a value
			// outside a range is stored as given.
			MinPassLength = 1;
			MaxPassLength = 10;
			MinDaysPassExp = 0;
			MaxDaysPassExp = 999;
			MinGraceLogin = 0;
			MaxGraceLogin = 15;
			MinPassRetain = 0;
			MaxPassRetain = 20;

			DefaultSecurityGroupList = new ObservableCollection<string>();

			if (availableSecurityRoles != null)
			{
				foreach (var m in availableSecurityRoles)
				{
					if (!DefaultSecurityGroupList.Contains(m.Code))
					{
						// The list holds display text, because codes are passed through the
						// translator before they are added.
						DefaultSecurityGroupList.Add(Xm8State.Translator.SecurityGrpCodeToDisplay(m.Code));
					}
				}
			}

			SelectedSecurityGroups = new ObservableCollection<string>();
			// iterate through the roles and add them without the prefix (since they are for the UI only)
			foreach (RoleDoc role in _securityMasterDoc.Roles)
			{
                this.SelectedSecurityGroups.Add(Xm8State.Translator.SecurityGrpCodeToDisplay(role.Code));
			}

			this.SelectedSecurityGroups.CollectionChanged += this.SelectedSecurityGroupsCollectionChanged;
		}

		/// <summary>
		/// Returns the SystemSecurityChangeFlags as ChangeFlags object for the IPreferenceModel interface
		/// </summary>
		public SystemSecurityChangeFlags ChangeFlags { get; private set; }

		/// <summary>
		/// Indicates whether the SystemSecuritySetupModel and its properties will be read-only
		/// </summary>
		public bool ReadOnly { get; private set; }

		/// <summary>
		/// Gets and sets the user password length allowable.
		/// </summary>
		public int PassLength
		{
			get
			{
				return _securityMasterDoc.PasswordMinLength;
			}
			set
			{
				// The stored value is the minimum password length; MinPassLength and MaxPassLength
				// only bound what can be entered for it.
				_securityMasterDoc.PasswordMinLength = value;
				ChangeFlags.PasswordMinLengthChanged = (value != _origSecurityMasterDoc.PasswordMinLength);
			}
		}

		/// <summary>
		/// Gets and sets the minimum user password length
		/// </summary>
		public int MinPassLength { get; set; }

		/// <summary>
		/// Gets and sets maximum password length
		/// </summary>
		public int MaxPassLength { get; set; }

		/// <summary>
		/// Gets and sets the number of days a user password expires.
		/// </summary>
		public int DaysPassExp
		{
			get
			{
				return _securityMasterDoc.PasswordExpires;
			}

			set
			{
				_securityMasterDoc.PasswordExpires = value;
				ChangeFlags.PasswordExpiresChanged = (value != _origSecurityMasterDoc.PasswordExpires);
			}
		}

		/// <summary>
		/// Gets and sets the minimum number of days a user password expires.
		/// </summary>
		public int MinDaysPassExp { get; set; }

		/// <summary>
		/// Gets and sets the maximum number of days a user password expires.
		/// </summary>
		public int MaxDaysPassExp { get; set; }

		/// <summary>
		/// Gets and sets the number of grace login allowable.
		/// </summary>
		public int GraceLogin
		{
			get
			{
				return _securityMasterDoc.GraceLogins;
			}

			set
			{
				_securityMasterDoc.GraceLogins = value;
				ChangeFlags.GraceLoginsChanged = (value != _origSecurityMasterDoc.GraceLogins);
			}
		}

		/// <summary>
		/// Gets and sets the minimum grace login
		/// </summary>
		public int MinGraceLogin { get; set; }

		/// <summary>
		/// Gets and sets the maximum grace login
		/// </summary>
		public int MaxGraceLogin { get; set; }

		/// <summary>
		/// Gets and sets the number of password retains
		/// </summary>
		public int PassRetain
		{
			get
			{
				return _securityMasterDoc.NumOfOldPasswords;
			}

			set
			{
				_securityMasterDoc.NumOfOldPasswords = value;
				ChangeFlags.NumOfOldPasswordsChanged = (value != _origSecurityMasterDoc.NumOfOldPasswords);
			}
		}

		/// <summary>
		/// Gets and sets the minimum password retains
		/// </summary>
		public int MinPassRetain { get; set; }

		/// <summary>
		/// Gets and sets the maximum password retains
		/// </summary>
		public int MaxPassRetain { get; set; }

		/// <summary>
		/// Gets whether password is required
		/// </summary>
		public bool PassRequired
		{
			get
			{
				return _securityMasterDoc.UserPasswordOptions == SecurityMasterDoc.PasswordOptions.PWD_OPT_REQUIRED;
			}
		}

		/// <summary>
		/// Gets whether password is optional or not
		/// </summary>
		public bool PassOptional
		{
			get
			{
				return _securityMasterDoc.UserPasswordOptions == SecurityMasterDoc.PasswordOptions.PWD_OPT_OPTION;
			}
		}

		/// <summary>
		/// Gets whether password is not used
		/// </summary>
		public bool PassNotUsed
		{
			get
			{
				return _securityMasterDoc.UserPasswordOptions == SecurityMasterDoc.PasswordOptions.PWD_OPT_NOT_USED;
			}
		}


		/// <summary>
		/// Examines the password option and processes any changes.
		/// </summary>
		/// <param name="option">The password options.</param>
		/// <returns>Returns true if the value was changed.</returns>
		public bool ChangePasswordOption(SecurityMasterDoc.PasswordOptions option)
		{
			// Returns false and leaves the flags untouched when the option is already selected, so
			// callers can skip refreshing the view.
			if(_securityMasterDoc.UserPasswordOptions != option)
			{
                _securityMasterDoc.UserPasswordOptions = option;
				// Compares with the original option, so switching back to it clears the flag.
				ChangeFlags.UserPasswordOptionsChanged = (_origSecurityMasterDoc.UserPasswordOptions != option);
				return true;
            }
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Gets and sets whether new users can login with or without a xid
		/// </summary>
		public bool NewUserLoginAllowed
		{
			get
			{
				return _securityMasterDoc.AllowNewUsers;
			}

			set
			{
				_securityMasterDoc.AllowNewUsers = value;
				ChangeFlags.AllowNewUsersChanged = (_origSecurityMasterDoc.AllowNewUsers != value);
			}
		}

		/// <summary>
		/// Gets and sets whether password is required for mobile device access
		/// </summary>
		public bool PasswordForMobileRequired
		{
			get
			{
				return Xm8State.InstanceSettings.PasswordForMobileRequired;
			}

			set
			{
				// Written straight to instance settings; no change flag is set for it here.
				Xm8State.InstanceSettings.PasswordForMobileRequired = value;
			}
		}

		/// <summary>
		/// Gets and sets security groups list
		/// </summary>
		public ObservableCollection<string> DefaultSecurityGroupList { get; set; }

		/// <summary>
		/// Holds display names. Any change to it rewrites the roles in the security document
		/// through the handler below.
		/// </summary>
		internal ObservableCollection<string> SelectedSecurityGroups { get; private set; }

		private void SelectedSecurityGroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// for any changes, we need to regenerate the roles
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Replace:
				// Removals, replacements and resets are handled by rebuilding the whole role list
				// from the selection. This keeps the document in the same order as the selection
				// and never tries to match individual roles.
				case NotifyCollectionChangedAction.Reset:
					{
						// remove *all* of the roles currently in the doc
                        this._securityMasterDoc.Roles.RemoveAll();

						foreach (var currentSecurityGroup in this.SelectedSecurityGroups)
						{
                            this._securityMasterDoc.Roles.Add(new RoleDoc { Code = this.Xm8State.Translator.SecurityGrpCodeFromDisplay(currentSecurityGroup) });
						}
						break;
					}
				case NotifyCollectionChangedAction.Add:
					{
                        // add the new ones that were added to the SelectedSecurityGroups
                        foreach (string added in e.NewItems)
                        {
                            // Adds only append the new codes, because the existing roles already
                            // match the earlier items.
                            this._securityMasterDoc.Roles.Add(new RoleDoc { Code = this.Xm8State.Translator.SecurityGrpCodeFromDisplay(added) });
                        }
						break;
					}
			}

			// Any collection change marks the groups as changed, even if the final set equals the
			// original.
			this.ChangeFlags.DefaultSecurityGroupsChanged = true;
		}
	}
}
