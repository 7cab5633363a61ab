/*
 * Describes the seven activity codes, each with flags for calculated and estimate-only use, kept
 * in one static table built when the type is first used. The static lookups scan that table by
 * code and throw when the code is absent, while Desc turns a code into a resource string.
 */
using System;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Pricelist.Busi
{
	public struct ActivityInfo
	{
		private string	_act;
		private	bool	_isCalculated;
		private bool	_referenceable;
		private bool	_estimateOnly;

		private static readonly ActivityInfo[] _legalActs	= InitActs();

		public static ActivityInfo[] LegalActivityList {  get { return _legalActs; }	}

		public bool IsCalculated																																{	get { return _isCalculated;	}
																																													internal set { _isCalculated = value;	}	}
		public bool Referenceable																																{	get { return _referenceable;	}
																																													internal set { _referenceable = value;	}	}
		public bool EstimateOnly																																{	get { return _estimateOnly; }
																																													internal set { _estimateOnly = value;	}	}
		public string Act																																				{	get { return _act;	}
																																													internal set { _act = value;	}		}
		public string Desc
		{
			get
			{
				if ( Act == null )
					return string.Empty;

				// A code outside the seven cases falls through to an empty description, the same
				// result as a null code.
				switch (Act)
				{
					case "+":
						return RS.ACT_REPLACE;

					case "-":
						return RS.ACT_REMOVE;

					case "R":
						return RS.ACT_RESET;

					case "&":
						return RS.ACT_REM_REP;

					case "F":
						return RS.ACT_REPAIR;

					case "M":
						return RS.ACT_MAT_ONLY;

					case "I":
						return RS.ACT_INST_ONLY;

					default:
						break;
				};

				return string.Empty;
			}
		}


		private static ActivityInfo[] InitActs()
		{
			int i = 0;
			// Elements start zeroed, so any flag not set below stays false; assigning through
			// aiList[i] changes the array element itself rather than a copy of the struct.
			ActivityInfo[] aiList = new ActivityInfo[7];
			aiList[i].Act = "+";																												i++;
			aiList[i].Act = "-";																												i++;
			aiList[i].Act = "R";																												i++;
			aiList[i].Act = "&";	aiList[i].IsCalculated = true;										i++;
			aiList[i].Act = "F";	aiList[i].EstimateOnly  = true;										i++;
			aiList[i].Act = "M";	aiList[i].IsCalculated = true;										i++;
			aiList[i].Act = "I";	aiList[i].IsCalculated = true;

			return aiList;
		}
		/// <summary>
		/// Returns a copy of the matching entry, as ActivityInfo is a struct; a null or unknown
		/// code matches nothing and throws.
		/// </summary>
		public static ActivityInfo GetActivityInfo(string act)
		{
			int cnt = _legalActs.Length;
			for ( int i = 0; i < cnt; i++)
			{
				if ( _legalActs[i].Act == act)
					return _legalActs[i];
			}
			throw new Exception("ActivityInfo not found");
		}
		public static string GetActivityDescription(string act)
		{
			int cnt = _legalActs.Length;
			for ( int i = 0; i < cnt; i++)
			{
				if ( _legalActs[i].Act == act)
					return _legalActs[i].Desc;
			}
			throw new Exception("ActivityInfo not found");
		}
		/// <summary>
		/// Joins the codes in table order, giving "+-R&amp;FMI".
		/// </summary>
		public static string GetLegalActivitiesString()
		{
			string strActs = string.Empty;
			foreach (ActivityInfo ai in _legalActs)
			{
				strActs += ai.Act;
			}
			return strActs;
		}
	}
}
