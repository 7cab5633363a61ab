using System;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Data.Res;
using Core.Sys;
using static Core.Sys.NumberFormats;

namespace Ixrerio.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class MiscStrings
	{
		#region data

		public const char	XACTNET_ADDR_DELIMITER	= ' ';

		// never change these constants ... it's translation independent value stored in the data ... changing them will break any existing
		// packages
		private const string	PLDefaultGraphicName		= "XNOG";
		private const string	PLDefaultGraphicNameForRemodelers = "XNOGRM1";
		public const string     MILDefaultGraphicName		= "XCONT";

		public const string NewRegionTempName				= "NEW_REGION_TEMP_NAME";

		// Named by 079's ItemDoc (the value of a text that is not set), which no version of the class held.
		public const string EMPTY_STRING = "";

		#endregion
		#region properties

		public static string MULTString					{ get { return ( RS.MULT ); } }
		public static string DefaultUnitString			{ get { return ( "EA" ); } }

		#endregion

		#region methods

		/// <summary>
		/// Percent gives the value with no decimals plus the number-format percent symbol. Amount
		/// gives a currency string in the current culture. Any other type shows the age with no
		/// decimals, then the localized years word, then the use.
		/// </summary>
		public static string GetDepreciationString(double depreciation, double age, DeprecType deprecType, DeprecUse use)
		{
			if (deprecType == DeprecType.Percent)
			{
				return ( $"{depreciation:F0}{NumFmt.PercentSymbol}" );
			}
			else if (deprecType == DeprecType.Amount)
			{
				return ( $"{depreciation:C}" );
			}
			else
			{
				return ( $"{age:F0} {RS.YEARS} {use}" );
			}
		}

        public static string TermSptLaborHomeowner	{ get { return ( RS.LBR_HOMEOWNER ); } }

		public static string TermSptLaborContractor	{ get { return ( RS.LBR_CONT ); } } 
		
		public static string TermSptMaterials { get { return ( RS.MATERIALS ); } }
		
		public static string TermSptEquipment { get { return ( RS.EQUIPMENT ); } }

		public static string TermCmpListTaxable { get { return ( RS.TAXABLE ); } }

		public static string TermCmpListExempt { get { return ( RS.EXEMPT ); } }

		public static string MILCategoryCode { get { return ( Core.Data.Res.RS.USR_NOT_TRANSLATED ); } }

		public static string MILCategoryDesc { get { return ( Core.Data.Res.RS.USER_DEFINED_ITEMS_NOT_TRANSLATED ); } }

		/// <summary>
		/// Remodeling builds get their own stored graphic name, and every other product gets the
		/// general one.
		/// </summary>
		public static string PLDefaultItemGraphic 
		{ 
			get 
			{ 
				if( BuildType.Product == BuildProductEnum.Remodelers )
				{
					return PLDefaultGraphicNameForRemodelers;
				}

				return PLDefaultGraphicName; 
			} 
		}

        /// <summary>
        /// Either stored name counts regardless of the running product. Matching ignores case under
        /// the current culture.
        /// </summary>
        public static bool IsPLDefaultItemGraphic(string grName )
		{
			if( string.Compare( grName, PLDefaultGraphicName, StringComparison.CurrentCultureIgnoreCase ) == 0 ||
				string.Compare( grName, PLDefaultGraphicNameForRemodelers, StringComparison.CurrentCultureIgnoreCase ) == 0 )
			{
				return true;
			}

			return false;
		}

		#endregion
	}

}
