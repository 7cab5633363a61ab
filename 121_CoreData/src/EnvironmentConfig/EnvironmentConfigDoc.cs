using Core.Sys;

namespace Core.Data.EnvironmentConfig
{
	/// <summary>
	/// The environment configuration document. Its child lists are created on first access and are
	/// owned by this document.
	/// </summary>
	public class EnvironmentConfigDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ENVIRONMENT_CONFIG");

		public EnvironmentConfigDoc()
			: base(TAG_ID)
		{
		}
		public EnvironmentConfigDoc(EnvironmentConfigDoc peer) : base(peer)
		{
		}

		private RegionsDoc _regions;
		public RegionsDoc Regions
		{
			get
			{
				if (_regions == null)
				{
					_regions = new RegionsDoc(this);
				}
				return _regions;
			}
			set
			{
				// The setter copies value into the existing child through Assign instead of
				// replacing it, so the document keeps owning that child.
				Regions.Assign(value);
			}
		}
		private HelpSettingsDoc _helpSettings;
		public HelpSettingsDoc HelpSettings
		{
			get
			{
				if (_helpSettings == null)
				{
					_helpSettings = new HelpSettingsDoc(this);
				}
				return _helpSettings;
			}
			set
			{
				HelpSettings.Assign(value);
			}
		}
		private UrlGroupsDoc _urlGroups;
		public UrlGroupsDoc UrlGroups
		{
			get
			{
				if (_urlGroups == null)
				{
					_urlGroups = new UrlGroupsDoc(this);
				}
				return _urlGroups;
			}
			set
			{
				UrlGroups.Assign(value);
			}
		}

		// The single sign-on clients and settings and the language groups, written for Core.Busi's
		// EnvironmentConfigReader (which reads them as it reads the URL groups); held as the other
		// child lists are.
		private SSOClientsDoc _ssoClients;
		public SSOClientsDoc SSOClientsDoc
		{
			get
			{
				if (_ssoClients == null)
				{
					_ssoClients = new SSOClientsDoc(this);
				}
				return _ssoClients;
			}
		}
		private SingleSignOnSettingsDoc _singleSignOnSettings;
		public SingleSignOnSettingsDoc SingleSignOnSettings
		{
			get
			{
				if (_singleSignOnSettings == null)
				{
					_singleSignOnSettings = new SingleSignOnSettingsDoc(this);
				}
				return _singleSignOnSettings;
			}
		}
		private LanguageGroupsDoc _languageGroups;
		public LanguageGroupsDoc LanguageGroups
		{
			get
			{
				if (_languageGroups == null)
				{
					_languageGroups = new LanguageGroupsDoc(this);
				}
				return _languageGroups;
			}
		}

		/// <summary>
		/// Always hands back a new doc, even on failure; only the return value says whether it was
		/// found.
		/// </summary>
		public bool Get(string id, out RegionDoc doc)
		{
			doc = new RegionDoc();
			return GetDocFromID(id, doc);
		}
		public bool Get(string id, out HelpSettingDoc doc)
		{
			doc = new HelpSettingDoc();
			return GetDocFromID(id, doc);
		}
		public bool Get(string id, out UrlGroupDoc doc)
		{
			doc = new UrlGroupDoc();
			return GetDocFromID(id, doc);
		}
		public bool Get(string id, out SingleSignOnSettingDoc doc)
		{
			doc = new SingleSignOnSettingDoc();
			return GetDocFromID(id, doc);
		}
		public bool Get(string id, out LanguageGroupDoc doc)
		{
			doc = new LanguageGroupDoc();
			return GetDocFromID(id, doc);
		}
		/// <summary>
		/// The cached children are cleared so the next access rebuilds them against the current
		/// elements.
		/// </summary>
		protected override void DestroySubElements()
		{
			base.DestroySubElements();
			_regions = null;
			_helpSettings = null;
			_urlGroups = null;
			_ssoClients = null;
			_singleSignOnSettings = null;
			_languageGroups = null;
		}
		/// <summary>
		/// Turns the encrypted bytes of an environment config (or a value in it) back into text.
		/// The key and algorithm are not in the tree, so this cannot decrypt anything.
		/// </summary>
		public static string Decrypt(byte[] bytes)
		{
			throw new System.NotSupportedException("the decryption key is not in the tree");
		}
		/// <summary>
		/// Encrypts a value with the environment config's key and gives it as Base64 (130's single
		/// sign-on logs its client id and secret only this way). The key is not in the tree either.
		/// </summary>
		public static string EncryptToBase64String(string value)
		{
			throw new System.NotSupportedException("the encryption key is not in the tree");
		}
	}
}
