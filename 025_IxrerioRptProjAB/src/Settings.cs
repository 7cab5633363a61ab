/*
 * Holds the text prefixes for item actions, each initialised from a resource string, plus a split
 * flag and a current vendor invoice ID. The copy constructor and Assign copy the prefixes and the
 * flag from another instance.
 */
namespace Ixrerio.Rpt.ProjAB
	{
	public class Settings
		{
		private bool _splitR_R;
		private string _prefixReplace = Core.Data.Res.RS.ACT_REPLACE;
		private string _prefixRemove = Core.Data.Res.RS.ACT_REMOVE;
		private string _prefixReset = Ixrerio.Data.Res.RS.PRAB_DETACH_RESET;
		private string _prefixR_R = Ixrerio.Data.Res.RS.PRAB_RR;
		private string _prefixRepair = Core.Data.Res.RS.ACT_REPAIR;
		private string _prefixMaterialOnly = Core.Data.Res.RS.ACT_MAT_ONLY;
		private string _prefixInstallOnly = Core.Data.Res.RS.ACT_INST_ONLY;
		private string _currVendorInvoiceID = "";

		public Settings()
		{}

		public Settings(Settings peer)
		{
			Assign(peer);
		}

		/// <summary>
		/// Skips copying when given itself. CurrentVendorInvoiceID is not copied, so a constructor
		/// copy starts with an empty ID and Assign leaves the target's ID unchanged.
		/// </summary>
		public void Assign(Settings peer)
		{
			if (this != peer)
			{
				_prefixReplace = peer._prefixReplace;
				_prefixRemove = peer._prefixRemove;
				_prefixReset = peer._prefixReset;
				_prefixR_R = peer._prefixR_R;
				_prefixRepair = peer._prefixRepair;
				_prefixMaterialOnly = peer._prefixMaterialOnly;
				_prefixInstallOnly = peer._prefixInstallOnly;
				_splitR_R = peer._splitR_R;
			}
		}

		public string PrefixReplace
		{
			get { return _prefixReplace; }
			set { _prefixReplace = value; }
		}

		public string PrefixRemove
		{
			get { return _prefixRemove; }
			set { _prefixRemove = value; }
		}

		public string PrefixReset
		{
			get { return _prefixReset; }
			set { _prefixReset = value; }
		}

		public string PrefixR_R
		{
			get { return _prefixR_R; }
			set { _prefixR_R = value; }
		}

		public string PrefixRepair
		{
			get { return _prefixRepair; }
			set { _prefixRepair = value; }
		}

		public string PrefixMaterialOnly
		{
			get { return _prefixMaterialOnly; }
			set { _prefixMaterialOnly = value; }
		}

		public string PrefixInstallOnly
		{
			get { return _prefixInstallOnly; }
			set { _prefixInstallOnly = value; }
		}

		public bool SplitR_R
		{
			get { return _splitR_R; }
			set { _splitR_R = value; }
		}

		public string CurrentVendorInvoiceID
		{
			get { return _currVendorInvoiceID; }
			set { _currVendorInvoiceID = value; }
		}
	}
}
