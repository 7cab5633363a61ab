using Exception = System.Exception;

using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Pricelist.Busi
{
	/// <summary>
	/// Encapsulate info about an activity code, like R = Reset, etc.
	/// </summary>
	/// <remarks>
	/// This class probably shouldn't be part of pricelist.dll.  It's IA's own thing.
	/// </remarks>
	public struct ActivityInfo
	{
		public static ActivityInfo[] LegalActivityList { get { return _legalActs; } }

		/// <summary>
		/// This is built once, when the type is first used. Desc and both lookups search only these
		/// seven codes.
		/// </summary>
		private static readonly ActivityInfo[] _legalActs = InitActs();

		private string _act;
		private bool _isCalculated;
		private bool _referenceable;
		private bool _estimateOnly;

		#region Properties

		/// <summary>
		/// For internal consumption only, which means don't use properties for internal set.
		/// </summary>
		public bool IsCalculated { get { return _isCalculated; } internal set { _isCalculated = value; } }

		/// <summary>
		/// For internal consumption only, which means don't use properties for internal set.
		/// </summary>
		public bool EstimateOnly { get { return _estimateOnly; } internal set { _estimateOnly = value; } }

		/// <summary>
		/// For internal consumption only, which means don't use properties for internal set.
		/// </summary>
		public string Act { get { return _act; } internal set { _act = value; } }

		/// <summary>
		/// Getting the activity code description is pretty convoluted.  First, the
		/// DCT chooses not to include it (no space), so the pricelist.dll then uses
		/// whatever was specified in the CMP file.  If, however, it is one of the
		/// special situational activities, then this code takes over.
		/// </summary>
		public string Desc
		{
			get
			{
				if (Act == null)
					return string.Empty;

				// 4.5 STAR #5485 use string switch
				switch (Act)
				{
					case "+": return RS.ACT_REPLACE;
					case "-": return RS.ACT_REMOVE;
					case "R": return RS.ACT_RESET;
					case "&": return RS.ACT_REM_REP;
					case "F": return RS.ACT_REPAIR;
					case "M": return RS.ACT_MAT_ONLY;
					case "I": return RS.ACT_INST_ONLY;
				}

				return string.Empty;
			}
		}
		#endregion Properties

		private static ActivityInfo[] InitActs()
		{
			int i = 0;
			// The size must match the number of codes set below; one more code would throw
			// IndexOutOfRange.
			ActivityInfo[] acts = new ActivityInfo[7];

			// ---- List all non-situational built-in acts that should be presented by the DatConnection.
			acts[i++].Act = "+";
			acts[i++].Act = "-";
			acts[i++].Act = "R";

			// Because "&" isn't stored in the pricelist, it is treated this way for situational
			acts[i].Act = "&";
			acts[i++].IsCalculated = true;

			acts[i].Act = "F";
			acts[i++].EstimateOnly = true;

			acts[i].Act = "M";
			acts[i++].IsCalculated = true;

			acts[i].Act = "I";
			acts[i++].IsCalculated = true;

			return acts;
		}

		/// <summary>
		/// Provide info about any activity code in the world, given just the activity code.
		/// </summary>
		/// <remarks>
		/// This is probably not always a good enough design, because the current IA strategy
		/// is to make activity codes read only, except to allow it to be specified as part of
		/// the add/replace operation.  This works OK for the special situational codes, which
		/// are determined programmatically in response to the add/replace operation, but it
		/// might never be good enough for many other activity codes (not sure).
		/// </remarks>
		public static ActivityInfo GetActivityInfo(string act)
		{
			int count = _legalActs.Length;
			for (int i=0; i<count; i++)
				if (_legalActs[i].Act == act)
					return _legalActs[i];

			// An unknown code throws instead of returning a default, because a default struct
			// would carry a null Act.
			throw new Exception("ActivityInfo not found");
		}

		public static string GetActivityDescription(string act)
		{
			int count = _legalActs.Length;
			for (int i = 0; i < count; i++)
				if (_legalActs[i].Act == act)
					return _legalActs[i].Desc;

			throw new Exception("ActivityInfo not found");
		}
	}
}
