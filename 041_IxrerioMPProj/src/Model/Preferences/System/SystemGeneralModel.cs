using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Core.Sys;
using Core.Data;
using static Core.Data.PreferenceChanges;
using Core.Data.Res;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.Proj.Model.Preferences.System
{
	/// <summary>
	/// Model (ViewModel) for General page in System Administration node. To be used to bind to the General page along with
	/// its respecitve UC.
	/// </summary>
	public class SystemGeneralModel : IPreferenceModel
	{
		/// <summary>
		/// Null when no feature check was supplied; every use guards for null and treats the
		/// feature as unavailable.
		/// </summary>
		private readonly Func<AvailableEnum, bool> IsAvailable;
		private ECSSettings _ecsSettings;
		private SysSettingsRecord _sysSettings;
		private DesktopPreferenceData _desktopPreferenceData;
		private DesktopPreferenceData _origDesktopPreferenceData;
		private SystemGeneralSettingsChangeFlags _changeFlags;
		private string _webAddress;
		/// <summary>
		/// Characters that make the address box reject input, so a host typed without a scheme
		/// cannot carry a path, a query or spaces.
		/// </summary>
		private readonly string[] InvalidAddrChars = new[] { "/", " ", "?", "&", "=" };
		private string _xidwebAddress;
		/// <summary>
		/// Ctor to be used when Desktop Preferences are not available
		/// </summary>
		/// <param name="readOnly"> Indicates whether the model and its  properties will be read-only. </param>
		/// <param name="ecsSettings"> ECS Settings/ </param>
		/// <param name="changeFlags"> Change flags.</param>
		/// <param name="isAvailFunc"> Func for determining if available feature. </param>
		public SystemGeneralModel(bool readOnly, ECSSettings ecsSettings, SystemGeneralSettingsChangeFlags changeFlags, Func<AvailableEnum, bool> isAvailFunc)
		{
			IsAvailable = isAvailFunc;
			ReadOnly = readOnly;
			_changeFlags = changeFlags;
			_ecsSettings = ecsSettings;
			// Placeholder with an empty URL, so the scheme and address properties can call
			// StartsWith and StripScheme without a null check when no preference data is supplied.
			_desktopPreferenceData = new DesktopPreferenceData
			{
				ApplicationWebServiceURL = string.Empty
			};
			_sysSettings = new SysSettingsRecord();
			// The only two values SelectedServicesHttp and SelectedXidHttp return, so this list
			// can drive the scheme drop-down directly.
			this.HttpOptions = new List<string>() { "http://", "https://" };
		}

		/// <summary>
		/// Ctor to be used when Desktop Preferences are available.  Calls ctor above and invokes logic for values specific to 
		/// Desktop Preferences.
		/// </summary>
		/// <param name="readOnly"> Indicates whether the model and its properties will be read-only. </param>
		/// <param name="desktopPreferenceData"> Desktop Preference data. </param>
		/// <param name="ecsSettings"> ECS Settings. </param>
		/// <param name="changeFlags"> Change flags.</param>
		/// <param name="isAvailFunc"> Func for determining if available feature. </param>
		public SystemGeneralModel(bool readOnly, DesktopPreferenceData desktopPreferenceData, ECSSettings ecsSettings, SystemGeneralSettingsChangeFlags changeFlags, Func<AvailableEnum, bool> isAvailFunc)
			: this(readOnly, ecsSettings, changeFlags, isAvailFunc)
		{
			_desktopPreferenceData = desktopPreferenceData;
			// Snapshot taken before any edit; each change flag compares the live value against
			// this copy, so undoing an edit clears the flag again.
			_origDesktopPreferenceData = new DesktopPreferenceData(desktopPreferenceData);
			if (desktopPreferenceData == null)
			{
				_sysSettings = new SysSettingsRecord();
				return;
			}
			// A missing record falls back to defaults, so the settings properties never need a
			// null check.
			_sysSettings = desktopPreferenceData.SysSettingsRec ?? new SysSettingsRecord();
			IsSolveLio = (CompanyTypeEnum.SolveLio == desktopPreferenceData.CompanyType);
		}

		/// <summary>
		/// Returns the SystemGeneralSettingsChangeFlags as ChangeFlags object for the IPreferenceModel interface
		/// </summary>
		public object ChangeFlags { get { return _changeFlags; } }

		/// <summary>
		/// Indicates whether the SystemGeneralModel and its properties will be read-only
		/// </summary>
		public bool ReadOnly { get; private set; }

		/// <summary>
		/// Contains http/https optins
		/// </summary>
		public List<string> HttpOptions { get; private set; }

		/// <summary>
		/// Get value to indicate whether solvelio provider company or not
		/// </summary>
		internal bool IsSolveLio { get; private set; }

		/// <summary>
		/// Gets the ECS Url
		/// </summary>
		internal string ECSUrl
		{
			get
			{
				return _ecsSettings.EcsURL;
			}
			set
			{
				_ecsSettings.EcsURL = value;
				// Set on every assignment, even to the same value, unlike the flags that compare
				// with the snapshot.
				_changeFlags.EcsUrlChanged = true;
			}
		}

		/// <summary>
		/// ECS Url items (base on prefix list)
		/// </summary>
		internal ObservableCollection<string> ECSUrlItems
		{
			get
			{
				return _ecsSettings.EcsUrlItems;
			}
		}

		/// <summary>
		/// Gets and sets the QA Agent flag
		/// </summary>
		internal bool QAAgentEnabled
		{
			get
			{
				return QaAgent.IsEnabled;
			}
			set
			{
				QaAgent.IsEnabled = value;
			}
		}

		/// <summary>
		/// Gets and sets the request service pack flags
		/// </summary>
		internal bool RequestServicePacks
		{
			get
			{
				return _sysSettings.RequestServicePacks;
			}
			set
			{
				_sysSettings.RequestServicePacks = value;
				_changeFlags.RequestSPsChanged = true;
			}
		}

		/// <summary>
		/// Gets and sets the Proxy option
		/// </summary>
		internal bool UsesProxyWithLogin
		{
			get
			{
				return (ProxyServerOption.YesAuthRequired == _desktopPreferenceData.ProxyServerOption);
			}
			set
			{
				_desktopPreferenceData.ProxyServerOption = value ? ProxyServerOption.YesAuthRequired : ProxyServerOption.No;
				// Comparing with the snapshot means that toggling the proxy on and off again
				// leaves the flag false.
				_changeFlags.UsesProxyChanged = !(_desktopPreferenceData.ProxyServerOption == _origDesktopPreferenceData.ProxyServerOption);
			}
		}

		/// <summary>
		/// Gets and sets the webaddress without the http
		/// </summary>
		internal string WebAddress
		{
			get
			{
				// Cached on first read; after that, the setter is the only thing that updates the
				// cache, so a scheme change made through SelectedServicesHttp does not alter this
				// value.
				if (_webAddress == null)
				{
					UrlHelper tempUrl;
					if (UrlHelper.TryParse(_desktopPreferenceData.ApplicationWebServiceURL, out tempUrl))
					{
						_webAddress = tempUrl.ToStringNoScheme();
					}
					else
					{
						// Fallback for a stored URL that does not parse, so the user still sees
						// the stored text without its scheme.
						_webAddress = UrlHelper.StripScheme(_desktopPreferenceData.ApplicationWebServiceURL);
					}
				}
				return _webAddress;
			}
			set
			{
				// Input with a rejected character is dropped without any message, so the field
				// keeps its last valid value.
				if (!IsAddressValid(value, InvalidAddrChars))
				{
					return;
				}

				var tempUrlString = SelectedServicesHttp + value;
				UrlHelper tempUrl;
				if (UrlHelper.TryParse(tempUrlString, out tempUrl))
				{
					_desktopPreferenceData.ApplicationWebServiceURL = tempUrlString;
					_webAddress = value;
					// Runs only after a successful parse, so an unparsable host does not change
					// either the stored URL or the cached value.
					this.SetWebServiceChanged();
				}
			}
		}

		/// <summary>
		/// Gets and sets the http in the web address
		/// </summary>
		internal string SelectedServicesHttp
		{
			get
			{
				if (_desktopPreferenceData.ApplicationWebServiceURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					return "https://";
				}
				return "http://";
			}
			set
			{
				var isSecure =
						_desktopPreferenceData.ApplicationWebServiceURL.StartsWith(
								"https://", StringComparison.OrdinalIgnoreCase);

				// Rewrites the URL only when the scheme actually differs, so picking the current
				// scheme again leaves the stored text unchanged.
				if ("https://" == value && !isSecure)
				{
					this._desktopPreferenceData.ApplicationWebServiceURL = "https://" + UrlHelper.StripScheme(this._desktopPreferenceData.ApplicationWebServiceURL);
				}
				else if ("http://" == value && isSecure)
				{
					this._desktopPreferenceData.ApplicationWebServiceURL = "http://" + UrlHelper.StripScheme(this._desktopPreferenceData.ApplicationWebServiceURL);
				}

				// reset WebServicesChanged flag
				SetWebServiceChanged();
			}
		}

		/// <summary>
		/// Gets and sets the Xid webaddress without http
		/// </summary>
		internal string XidWebAddress
		{
			get
			{
				// Same caching and fallback rules as WebAddress, applied to the XID service URL.
				if (_xidwebAddress == null)
				{
					UrlHelper tempUrl;
					if (UrlHelper.TryParse(_desktopPreferenceData.ApplicationWebServiceXidURL, out tempUrl))
					{
						_xidwebAddress = tempUrl.ToStringNoScheme();
					}
					else
					{
						_xidwebAddress = UrlHelper.StripScheme(_desktopPreferenceData.ApplicationWebServiceXidURL);
					}
				}
				return _xidwebAddress;
			}
			set
			{
				// Uses the same rejected characters as WebAddress.
				if (!IsAddressValid(value, InvalidAddrChars))
				{
					return;
				}

				var tempUrlString = SelectedXidHttp + value;
				UrlHelper tempUrl;
				if (UrlHelper.TryParse(tempUrlString, out tempUrl))
				{
					_desktopPreferenceData.ApplicationWebServiceXidURL = tempUrlString;
					_xidwebAddress = value;
					this.SetXidWebServiceChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets XidSelectedServicesHttp.
		/// </summary>
		internal string SelectedXidHttp
		{
			get
			{
				if (_desktopPreferenceData.ApplicationWebServiceXidURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					return "https://";
				}
				return "http://";
			}
			set
			{
				var isSecure =
						_desktopPreferenceData.ApplicationWebServiceXidURL.StartsWith(
								"https://", StringComparison.OrdinalIgnoreCase);
				// Same scheme swap as SelectedServicesHttp, applied to the XID URL.
				if ("https://" == value && !isSecure)
				{
					this._desktopPreferenceData.ApplicationWebServiceXidURL = "https://" + UrlHelper.StripScheme(this._desktopPreferenceData.ApplicationWebServiceXidURL);
				}
				else if ("http://" == value && isSecure)
				{
					this._desktopPreferenceData.ApplicationWebServiceXidURL = "http://" + UrlHelper.StripScheme(this._desktopPreferenceData.ApplicationWebServiceXidURL);
				}
				SetXidWebServiceChanged();
			}
		}

		/// <summary>
		/// Gets modify security groups allowed flag
		/// </summary>
		internal bool ModifySecurityGroupsAllowed
		{
			get
			{
				return (IsAvailable != null) && IsAvailable(AvailableEnum.ModifySecurityGroups);
			}
		}

		/// <summary>
		///  Gets and sets the default document path
		/// </summary>
		[CanBeNull]
		internal string DefaultDocumentFolder
		{
			get
			{
				var tempPath = _desktopPreferenceData.OfficeDocPath;
				// The user's Documents folder is shown as blank, because blank means "use the
				// system default".
				if ((tempPath != null) && (tempPath != Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
				{
					return tempPath;
				}
				return string.Empty;
			}
			set
			{
				// if empty, the default system path will be used
				if (string.IsNullOrEmpty(value) ||
					(Environment.GetFolderPath(Environment.SpecialFolder.Personal) == value))
				{
					// Stores an empty path rather than the Documents path, so the default stays
					// implicit.
					_desktopPreferenceData.OfficeDocPath = string.Empty;
				}
				// only save a valid directory
				if ((value != null) && Directory.Exists(value))
				{
					_desktopPreferenceData.OfficeDocPath = value;
				}
				_changeFlags.DefaultDocFolderChanged = (_desktopPreferenceData.OfficeDocPath != _origDesktopPreferenceData.OfficeDocPath);
			}
		}

		/// <summary>
		/// Gets the appropriate SupportText
		/// </summary>
		[NotNull]
		internal string SupportText
		{
			get
			{
				// Support text appears only when both features are available; otherwise the page
				// shows nothing.
				if(IsAvailable != null && 
				   IsAvailable(AvailableEnum.SOLVELIO) &&
				   IsAvailable(AvailableEnum.SUPPORT_PACK))
				{
					return RS.SOLVELIO_SUPPORT_TEXT;
				}

				return string.Empty;
			}
		}

		private void SetWebServiceChanged()
		{
			// The flag follows the actual difference from the snapshot, so restoring the original
			// URL clears it.
			_changeFlags.ApplicationWebServiceUrlChanged = _desktopPreferenceData.ApplicationWebServiceURL != _origDesktopPreferenceData.ApplicationWebServiceURL;
		}

		private void SetXidWebServiceChanged()
		{
			_changeFlags.ApplicationXidWebServiceUrlChanged = _desktopPreferenceData.ApplicationWebServiceXidURL != _origDesktopPreferenceData.ApplicationWebServiceXidURL;
		}

		/// <summary>
		/// Checks the Address for any invalid characters
		/// </summary>
		/// <param name="address"> The selected address. </param>
		/// <param name="invalidChars"> Contains the invalid characters. </param>
		/// <returns></returns>
		public bool IsAddressValid(string address, string[] invalidChars)
		{
			// Each entry is checked as a substring with Contains, so multi-character entries would
			// also work. The address must not be null.
			foreach (var invalidChar in invalidChars)
			{
				if (address.Contains(invalidChar))
				{
					return false;
				}
			}

			return true;
		}
	}
}
