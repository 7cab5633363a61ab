using System;
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.Monetary;
using Sketch.Interface;
using Translator = Ixrerio.Interface.ITables.Translator;

namespace Ixrerio.Busi.PL
{
	public partial class PriceList : IPriceList
	{
		private static bool FillLaborComponentPricing( SplitPricingPLDoc splitPL, LaborComponentsDoc labCmps )
		{
			// Entries are comma-separated and each entry's fields are '|'-separated. The count
			// must match the component collection exactly, or the whole load fails.
			string[] vals = splitPL.LaborComponentPricesStr.Split( new char[] { ',' } );

			int numVals = vals.Length;

			// Split never returns an empty array. An empty string gives one empty entry, which is
			// taken as no entries when the collection is empty, and otherwise fails the count check.
			if( 1 == numVals && vals[0].Length == 0 && 0 == labCmps.Count )
				numVals = 0;

			if( labCmps.Count != numVals )
				return false;

			if( 0 == numVals )
				return true;

			LaborComponentDoc				labCmp;

			// The first entry decides the format for the whole string. Eight fields means the
			// component code leads each entry, and seven means the entries are in collection order
			// with no code.
			string[] attrs = vals[0].Split( new char[] { '|' } );

			if( attrs.Length == 8 )
			{
				// Tracks the codes already applied, so a code appearing twice rejects the load
				// instead of overwriting an earlier entry.
				SysDictionary<string>			parsedCodes = new SysDictionary<string>();

				for( int i = 0 ; i < numVals ; ++i )
				{
					attrs = vals[i].Split( new char[] { '|' } );

					string compCode = attrs[0];

					// A code not present in the collection fails the load. Entries already filled
					// before this point keep their new values.
					if( ! labCmps.Get( compCode, out labCmp ) )
						return false;

					if( parsedCodes.Contains( compCode ) )
						return false;
				
					parsedCodes.Add( compCode );

					FillLaborComponentAmounts( labCmp, attrs, 1 );
				}
			}
			else if( attrs.Length == 7 )
			{
				// In the positional form, the i-th entry belongs to the i-th component in
				// enumeration order. The count check above keeps nextPos inside vals.
				int	nextPos = 0;

				if( labCmps.GetFirst( out labCmp ) )
				{
					do
					{
						attrs = vals[nextPos++].Split( new char[] { '|' } );

						FillLaborComponentAmounts( labCmp, attrs, 0 );
					}
					while( labCmps.GetNext( ref labCmp ) );
				}
			}
			else
			{
				return false;
			}

			return	true;
		}

		/// <summary>
		/// Reads seven fields starting at pos: base, markup, workers' comp type, workers' comp
		/// amount, fringe percent, fringe amount, and general liability percent. Dollar amounts are
		/// rounded to 2 places and the rest to 3, for example 12.3456 becomes 12.35 for base. A
		/// field that fails to parse leaves that value unchanged. Callers must supply at least pos
		/// + 7 fields.
		/// </summary>
		private static void FillLaborComponentAmounts( LaborComponentDoc labCmp, string[] attrs, int pos )
		{
			double	val;

			if( SysConvert.StringToDouble( attrs[pos++], out val ) )
			{
				labCmp.SetRawLabBase( SysMath.Round( val, 2 ) );
			}

			if( SysConvert.StringToDouble( attrs[pos++], out val ) )
			{
				labCmp.SetRawLabMarkup( SysMath.Round( val, 2 ) );
			}
			
			int	num;
		
			// The integer is cast to WorkersCompType as it stands, with no range check.
			if( SysConvert.StringToInt( attrs[pos++], out num ) )
			{
				labCmp.SetRawWorkersCompType( (WorkersCompType)num );
			}
		
			if( SysConvert.StringToDouble( attrs[pos++], out val ) )
			{
				labCmp.SetRawWorkersCompAmount( SysMath.Round( val, 3 ) );
			}
		
			if( SysConvert.StringToDouble( attrs[pos++], out val ) )
			{
				labCmp.SetRawFringeBenefitsPercent( SysMath.Round( val, 3 ) );
			}

			if( SysConvert.StringToDouble( attrs[pos++], out val ) )
			{
				labCmp.SetRawFringeBenefitsAmount( SysMath.Round( val, 3 ) );
			}

			if( SysConvert.StringToDouble( attrs[pos], out val ) )
			{
				labCmp.SetRawGeneralLiabilityPercent( SysMath.Round( val, 3 ) );
			}
		}

		public bool FillEquipmentComponentPricing( SplitPricingPLDoc splitPL, EquipmentComponentsDoc equCmps )
		{
			string[] vals = splitPL.EquipmentComponentPricesStr.Split( new char[] { ',' } );

			int numVals = vals.Length;

			if( 1 == numVals && vals[0].Length == 0 && 0 == equCmps.Count )
				numVals = 0;

			if( equCmps.Count != numVals )
				return false;

			if( 0 == numVals )
				return true;

			EquipmentComponentDoc			equCmp;
			string[]						attrs;

			// Any '|' in the first entry selects the keyed "code|price" form. Otherwise each entry
			// is a bare unit price, applied in collection order.
			if( vals[0].IndexOf( '|' ) >= 0 )
			{
				SysDictionary<string>			parsedCodes = new SysDictionary<string>();

				for( int i = 0 ; i < numVals ; ++i )
				{
					attrs = vals[i].Split( new char[] { '|' } );

					string compCode = attrs[0];

					if( ! equCmps.Get( compCode, out equCmp ) )
						return false;

					if( parsedCodes.Contains( compCode ) )
						return false;
				
					parsedCodes.Add( compCode );

					string val = attrs[1];

					double num;

					if( SysConvert.StringToDouble( val, out num ) )
					{
						equCmp.UnitPrice = SysMath.Round( num, 3 );
					}
				}
			}
			else
			{
				int nextPos = 0;

				if( equCmps.GetFirst( out equCmp ) )
				{
					do
					{
						string val = vals[nextPos++];

						double num;

						if( SysConvert.StringToDouble( val, out num ) )
						{
							equCmp.UnitPrice = SysMath.Round( num, 3 );
						}
					}
					while( equCmps.GetNext( ref equCmp ) );
				}
			}

			return	true;
		}

		private bool FillItemPricing( SplitPricingPLDoc splitPL )
		{
			string[] vals = splitPL.ItemPricesStr.Split( new char[] { ',' } );

			int numVals = vals.Length;

			// Split never returns an empty array, so this guard never fires. Unlike the component
			// loaders, the item entry count is not checked against the item list.
			if( 0 == numVals )
				return true;

			ItemDoc					item;
			ItemActivityDoc			itemAct;

			// In the keyed form, each entry is "fullActivityCode|marketConditions". An unknown
			// item or activity fails the load, and entries already applied keep their values.
			if( vals[0].IndexOf( '|' ) >= 0 )
			{
				for( int i = 0 ; i < numVals ; ++i )
				{
					string[] attrs = vals[i].Split( new char[] { '|' } );

					string itemCode = attrs[0];

					string classCode, serialCode, actCode;

					ItemActivityDoc.ExtractCodePieces( itemCode, out classCode, out serialCode, out actCode );

					if( ! GetItem( classCode, serialCode, out item ) )
						return false;

					if( ! item.Get( actCode, out itemAct ) )
						return false;

					string val = attrs[1];

					double num;

					if( SysConvert.StringToDouble( val, out num ) )
					{
						itemAct.MarketConditions = SysMath.Round( num, 2 );
					}
				}
			}
			else
			{
				int	nextPos = 0;

				// The positional form walks every activity of every item in GetCompleteItemList
				// order and consumes one value per activity. The string must therefore hold at
				// least that many entries, or the load fails.
				List<string>	complItemList = GetCompleteItemList();

				int listCount = complItemList.Count;

				for( int i = 0 ; i < listCount ; ++i )
				{
					string itemCode = complItemList[i];

					string classCode, serialCode;

					Item.ExtractCodePieces( itemCode, out classCode, out serialCode );

					// The result is not checked. An item code from the complete list is expected
					// to resolve.
					GetItem( classCode, serialCode, out item );

					if( item.GetFirst( out itemAct ) )
					{
						do
						{
							if( nextPos >= numVals )
								return false;

							string val = vals[nextPos++];

							double num;

							if( SysConvert.StringToDouble( val, out num ) )
							{
								itemAct.MarketConditions = SysMath.Round( num, 2 );
							}
						}
						while( item.GetNext( ref itemAct ) );
					}
				}
			}

			return	true;
		}
		
		private static bool FillLaborMinimumAmounts( [NotNull] SplitPricingPLDoc splitPL, [NotNull] PlMinimumsDoc labMins )
		{
			string[] vals = splitPL.LaborMinimumAmountsStr.Split( new char[] { ',' } );

			int numVals = vals.Length;

			// An empty string splits into one empty entry and is treated as "no minimums". The
			// collection is then left untouched and the load succeeds.
			if( 0 == numVals || ( 1 == numVals && vals[0].Length == 0 ) )
				return true;

			if( labMins.Count != numVals )
				return false;

			PlMinimumDoc			labMin;
			string[]				attrs;

			if( vals[0].IndexOf( '|' ) >= 0 )
			{
				SysDictionary<string>		parsedCodes = new SysDictionary<string>();

				for( int i = 0 ; i < numVals ; ++i )
				{
					attrs = vals[i].Split( new char[] { '|' } );

					string cmpCode = attrs[0];

					if( ! labMins.Get( cmpCode, out labMin ) )
						return false;

					if( parsedCodes.Contains( cmpCode ) )
						return false;
				
					parsedCodes.Add( cmpCode );

					string val = attrs[1];

					double num;

					if( SysConvert.StringToDouble( val, out num ) )
					{
						labMin.Amount = SysMath.Round( num, 2 );
					}
				}
			}
			else
			{
				int nextPos = 0;

				if( labMins.GetFirst( out labMin ) )
				{
					do
					{
						string val = vals[nextPos++];

						double num;

						if( SysConvert.StringToDouble( val, out num ) )
						{
							labMin.Amount = SysMath.Round( num, 2 );
						}
					}
					while( labMins.GetNext( ref labMin ) );
				}
			}

			return	true;
		}

		public PriceList( [NotNull] PLDoc plDoc )
		{
			_plDoc = plDoc;
			_cache = new Cache( plDoc );
		}

		public PriceList( [NotNull] PriceList peer )
		{
			// Deep-copies the peer's document, so edits to this instance do not reach the peer.
			// The cache is built from the copy.
			_plDoc = new PLDoc( peer.PLDoc );
			_cache = new Cache( _plDoc );
		}

		[NotNull]
		public PLDoc PLDoc
		{
			get
			{
				return	_plDoc;
			}
		}

		/// <summary>
		/// Whether the price list's document is non-English based.
		/// </summary>
		public bool IsNonEnglishBasedPL
		{
			get
			{
				return	_plDoc.NonEnglishBased;
			}
		}

		/// <summary>
		/// Built once on first call and kept afterward. Later translator changes or category edits
		/// are not reflected until _catList is cleared.
		/// </summary>
		public CategoryList GetCategoriesCache( [NotNull] IXm8State xm8State )
		{
			if( null == _catList )
			{
				_catList = new CategoryList();

				CategoryDoc		cat;

				if( _plDoc.Categories.GetFirst( out cat ) )
				{
					do
					{
						CategoryInfo	catInfo = new CategoryInfo();

						string	catCode = cat.Code;
						string	catDesc = cat.Desc;
						bool	isContents = cat.IsContents;

						catInfo.Code			= catCode;
						catInfo.Desc			= catDesc;
						catInfo.DisplayCode		= xm8State.Translator.CatCodeToDisplay( catCode );
						catInfo.DisplayDesc		= xm8State.Translator.CatDescToDisplay( catCode, catDesc );
						catInfo.IsContents		= isContents;

						_catList.Add( catInfo );
					}
					while( _plDoc.Categories.GetNext( ref cat ) );
				}
			}

			return	_catList;
		}

		/// <summary>
		/// Before the cache exists, returns the raw description, or the translated one when a
		/// translator is given. After the cache exists, always returns the cached display
		/// description and ignores the translator. An unknown code yields an empty string.
		/// </summary>
		public string GetCategoryDescription( string catCode, Translator translator = null )
		{
			if( null == _catList )
			{
				CategoryDoc		cat;

				if( _plDoc.Categories.GetFirst( out cat ) )
				{
					do
					{
						if( catCode == cat.Code )
						{
							if( null == translator )
							{
								return cat.Desc;
							}

							return translator.CatDescToDisplay( catCode, cat.Desc );
						}
					}
					while( _plDoc.Categories.GetNext( ref cat ) );
				}
			}
			else
			{
				foreach( CategoryInfo catInfo in _catList )
				{
					if( catInfo.Code == catCode )
					{
						return	catInfo.DisplayDesc;
					}
				}
			}

			return	"";
		}

		[NotNull]
		public static CategoryInfo CreateUsrCategoryInfo( [NotNull] Translator translator )
		{
			CategoryInfo	usrCatInfo = new CategoryInfo();

			usrCatInfo.Code			= MiscStrings.MILCategoryCode;
			usrCatInfo.Desc			= MiscStrings.MILCategoryDesc;

			usrCatInfo.DisplayCode	= translator.CatCodeToDisplay( usrCatInfo.Code );
			usrCatInfo.DisplayDesc	= translator.CatDescToDisplay( usrCatInfo.Code, usrCatInfo.Desc );

			usrCatInfo.IsContents	= true;
		
			return	usrCatInfo;
		}

		/// <summary>
		/// pl.GetSortedCatList returns a sorted list of all activity category codes the price list.  The sort is based on the category Desc.
		/// The category codes returned by this function can be directly used as the last parameter in the pl.ParseCpCode function.
		/// </summary>
		/// <returns>
		/// A sorted list of activity category codes contained this price list.
		/// </returns>
		[MethodCertified( TranslateInBusi = true )]
		[NotNull]
		public string[] GetSortedCatList( [NotNull] IXm8State xm8State )
		{
			Translator		translator = xm8State.Translator;

			CategoriesDoc	cats = _plDoc.Categories;

			CategoryDoc		cat;

			string[]		catCodes;

			// With translation active, codes are ordered by their display code, not by Desc as the
			// summary says. Without translation, they are returned in document order, unsorted.
			if( translator.TranslationActive )
			{
				SysSortedList <string, string>  slist = new SysSortedList <string, string> ();

				if( cats.GetFirst( out cat ) )
				{
					// SysSortedList keys must be unique, so two categories mapping to the same
					// display code would collide here.
					do
						slist.Add( translator.CatCodeToDisplay( cat.Code ), cat.Code );
					while( cats.GetNext( ref cat ) );
				}

				int slistCount = slist.Count;

				catCodes = new string[slist.Count];

				for( int i = 0 ; i < slistCount ; ++i )
					catCodes[i] = slist.Values[i];
			}
			else
			{
				int		catCount = cats.Count;

				catCodes = new string[catCount];

				int		catPos = 0;

				if( cats.GetFirst( out cat ) )
				{
					do
						catCodes[catPos++] = cat.Code;
					while( cats.GetNext( ref cat ) );
				}
			}

			return catCodes;
		}
	
		/// <summary>
		/// pl.GetSortedComponentList returns a sorted list of all component codes for the specified div.  The sort is based on the component Code.
		/// </summary>
		/// <returns>
		/// A sorted list of component codes for the specified div
		/// </returns>
		[MethodCertified( TranslateInBusi = true )]
		public string[] GetSortedComponentList( [NotNull] IXm8State xm8State, string div )
		{
			// Codes are ordered by their translated display code. An unrecognized div returns an
			// empty array.
			SysSortedList <string, string>  slist = new SysSortedList <string, string> ();

			Translator	translator	= xm8State.Translator;

			if( div == "L" )
			{
				LaborComponentsDoc		labCmps = _plDoc.Components.LaborComponents;

				LaborComponentDoc		labCmp;

				if( labCmps.GetFirst( out labCmp ) )
				{
					do
					{
						string			cmpCode = labCmp.Code;
					
						slist.Add( translator.CmpCodeToDisplay( div, cmpCode ), cmpCode );
					}
					while( labCmps.GetNext( ref labCmp ) );
				}
			}
			else if( div == "M" )
			{
				MaterialComponentsDoc	matCmps	= _plDoc.Components.MaterialComponents;

				MaterialComponentDoc	matCmp;

				if( matCmps.GetFirst( out matCmp ) )
				{
					do
					{
						string			cmpCode = matCmp.Code;

						slist.Add( translator.CmpCodeToDisplay( div, cmpCode ), cmpCode );
					}
					while( matCmps.GetNext( ref matCmp ) );
				}
			}
			else if( div == "E" )
			{
				EquipmentComponentsDoc	equCmps = _plDoc.Components.EquipmentComponents;

				EquipmentComponentDoc	equCmp;

				if( equCmps.GetFirst( out equCmp ) )
				{
					do
					{
						string			cmpCode = equCmp.Code;

						slist.Add( translator.CmpCodeToDisplay( div, cmpCode ), cmpCode );
					}
					while( equCmps.GetNext( ref equCmp ) );
				}
			}

			int slistCount = slist.Count;

			string[] cmpCodes = new string[slist.Count];

			for( int i = 0 ; i < slistCount ; ++i )
				cmpCodes[i] = slist.Values[i];

			return cmpCodes;
		}

		private void CmpFilterProgressFunc( int numProcessed )
		{
			// Progress counts beyond the expected total are dropped, so the callback never reports
			// more than 100 percent.
			if ( _curModifyCmpNotify != null )
				if ( numProcessed > _curModifyCmpTotalCount )
					return;

			if ( _curModifyCmpNotify != null )
				_curModifyCmpNotify( _curModifyCmpStep, numProcessed, _curModifyCmpTotalCount );
		}

		private static COMPONENT_TYPE DivTypeToComponentType( string div )
		{
			// at this time, this function is only called by private functions with validated args

			if ( div == "M" )
				return COMPONENT_TYPE.MATERIAL;

			// "H" is treated as labor here and in GetComponent. Any other div falls through to
			// equipment.
			if ( div == "L" || div == "H" )
				return COMPONENT_TYPE.LABOR;

			return COMPONENT_TYPE.EQUIPMENT;
		}

		public bool GetComponent( string div, string code, out ComponentDoc doc )
		{
			doc = null;

			// retrieve the associated pl document

			if( div == "L" || div == "H" )
			{
				LaborComponentDoc	labCmp;

				if( GetLaborComponent( code, out labCmp ) )
					doc = labCmp;
			}
			else if( div == "M" )
			{
				MaterialComponentDoc	matCmp;

				if( GetMaterialComponent( code, out matCmp ) )
					doc = matCmp;
			}
			else
			{
				EquipmentComponentDoc	equCmp;

				// Only "E" reaches the equipment lookup. Other unknown divs return false with doc
				// null.
				if( div == "E" && GetEquipmentComponent( code, out equCmp ) )
					doc = equCmp;
			}

			return	null != doc;
		}

		/// <summary>
		/// pl.GetItemActivitiesUsingComponent() returns a list of item activity descriptions from the supplied completeItemList (complete list of all item codes/activitie) when at least one component code in the supplied
		/// compCodes list matches a component in an activity from the completeItemList.
		/// </summary>
		/// <param name="type">
		/// The component type (labor, material or equipment) to match
		/// </param>
		/// <param name="compCodes">
		/// A list of component code strings.  These codes are matched against components for code in the completeItemList in the pl doc.
		/// </param>
		/// <param name="completeItemList">
		/// A non-null list of item code strings.  This list of items will have their activities inspected one at a time.  If one of there activities use a component that matches
		/// a component in the supplied compCodes, that itemactivity, prefixed with its item code will be added to a list to be returned to the caller.  If you want the complete list of
		/// item codes and item activities in both the M and I price list, you can call the pl.GetCompleteItemList() function.
		/// </param>
		/// <param name="startIndex">
		/// The index in completeItemList where processing starts.
		/// </param>
		/// <param name="count">
		/// If not -1, then its process count items in the list, starting at index.  If istStart + count is bigger than the completeItemList, it stops calculating when (startIndex + locationOfItem) >= completeItemList.Count
		/// </param>
		/// <returns>
		/// A list of itemActivity descriptions (strings) where each description is prefixed with the itemcode and is blank filled to 13 charactors
		/// </returns>
		private List<string> GetItemActivitiesUsingComponent( ItemTreeDoc.FilterProgressInfo progInfo, COMPONENT_TYPE type, List<string> compCodes, List<string> completeItemList, int startIndex, int count )
		{
			List<string>		actStrList = new List<string>();

			int complListCount = completeItemList.Count;

			// A negative count means "to the end of the list". The loop also stops at the list end
			// when startIndex plus count overruns it.
			if( count < 0 )
				count = complListCount;

			for( int i = 0 ; i < count && (startIndex + i) < complListCount; i++ )
			{
				if( null != progInfo )
					progInfo( ( startIndex + i + 1 ) );

				string			itemCode = completeItemList[startIndex + i];

				// Item codes are a 3-character class followed by the serial. Codes shorter than 3
				// characters throw.
				string			classCode = itemCode.Substring( 0, 3 );
				string			serialCode = itemCode.Substring( 3 );

				ItemDoc			item;
				ItemActivityDoc	itemAct;

				if( GetItem( classCode, serialCode, out item ) && item.GetFirst( out itemAct ) )
				{
					do
					{
						AssemblyList	actCompInfo = new AssemblyList();

						switch( type )
						{
							case COMPONENT_TYPE.LABOR:		GetLaborAssemblyListFromItemAct( itemAct, actCompInfo );		break;
							case COMPONENT_TYPE.MATERIAL:	GetMaterialAssemblyListFromItemAct( itemAct, actCompInfo );		break;
							case COMPONENT_TYPE.EQUIPMENT:	GetEquipmentAssemblyListFromItemAct( itemAct, actCompInfo );	break;
						}

						int compCount = compCodes.Count;

						for( int j = 0 ; j < compCount ; ++j )
						{
							bool		foundAct = false;

							string		compCode = compCodes[j];

							switch( type )
							{
								case COMPONENT_TYPE.LABOR:		foundAct = actCompInfo.ContainsLaborComponent( compCode );		break;
								case COMPONENT_TYPE.MATERIAL:	foundAct = actCompInfo.ContainsMaterialComponent( compCode );	break;
								case COMPONENT_TYPE.EQUIPMENT:	foundAct = actCompInfo.ContainsEquipmentComponent( compCode );	break;
							}

							if( foundAct )
							{
								// Pads the item code to 13 characters so the activity text starts
								// in a fixed column. For example, "ABC123" followed by act "R"
								// gives "ABC123       R".
								string	actDesc = itemCode.PadRight( 13 );	// blank filled at the end
								actDesc += itemAct.Act;						// actcode/activity desc concatenation

								actStrList.Add( actDesc );
								
								// One match is enough. Stop checking codes so each activity is
								// listed at most once.
								break;
							}
						}
					}
					while( item.GetNext( ref itemAct ) );
				}
			}

			return actStrList;
		}

		private bool UsesLaborComponent( ItemActivityDoc itemAct, string compCode )
		{
			AssemblyList	actCmpInfo = new AssemblyList();

			GetLaborAssemblyListFromItemAct( itemAct, actCmpInfo );

			return actCmpInfo.ContainsLaborComponent( compCode );
		}

		private bool UsesMaterialComponent( ItemActivityDoc itemAct, string compCode )
		{
			AssemblyList	actCmpInfo = new AssemblyList();

			GetMaterialAssemblyListFromItemAct( itemAct, actCmpInfo );

			return actCmpInfo.ContainsMaterialComponent( compCode );
		}

		private bool UsesEquipmentComponent( ItemActivityDoc itemAct, string compCode )
		{
			AssemblyList	actCmpInfo = new AssemblyList();

			GetEquipmentAssemblyListFromItemAct( itemAct, actCmpInfo );

			return actCmpInfo.ContainsEquipmentComponent( compCode );
		}
		
		/// <summary>
		/// Maps each item code to the component codes used across all its activities. Duplicates
		/// are kept. With baseServiceChargeOnly set, labor components whose BSCDesc is empty are
		/// left out.
		/// </summary>
		private Dictionary<string, List<string>> GetItemsUsingComponentType( string div, List<string> completeItemList, bool baseServiceChargeOnly )
		{
			COMPONENT_TYPE	type = DivTypeToComponentType( div );

			Dictionary<string, List<string>>	itemDivCompHash = new Dictionary<string, List<string>>();

			int complListCount = completeItemList.Count;

			for( int i = 0 ; i < complListCount ; ++i )
			{
				string			fullItemCode = completeItemList[i];

				string			classCode = fullItemCode.Substring( 0, 3 );
				string			serialCode = fullItemCode.Substring( 3 );

				ItemDoc			item;
				ItemActivityDoc	itemAct;

				if( GetItem( classCode, serialCode, out item ) && item.GetFirst( out itemAct ) )
				{
					do
					{
						AssemblyList	actCompInfo = new AssemblyList();
						List<AssemblyInstance>	comp = new List<AssemblyInstance>();

						switch( type )
						{
							case COMPONENT_TYPE.LABOR:		GetLaborAssemblyListFromItemAct( itemAct, actCompInfo );		comp = actCompInfo.LabAsmList;		break;
							case COMPONENT_TYPE.MATERIAL:	GetMaterialAssemblyListFromItemAct( itemAct, actCompInfo );		comp = actCompInfo.MatAsmList;		break;
							case COMPONENT_TYPE.EQUIPMENT:	GetEquipmentAssemblyListFromItemAct( itemAct, actCompInfo );	comp = actCompInfo.EquAsmList;		break;
						}

						LaborComponentDoc	labCmp;

						foreach( AssemblyInstance itemComp in comp )
						{
							if( itemDivCompHash.ContainsKey( fullItemCode ) )
							{
								if( ! baseServiceChargeOnly || type != COMPONENT_TYPE.LABOR )
								{
									itemDivCompHash[fullItemCode].Add( itemComp.contents.component );
								}
								else
								{
									// The lookup result is not checked, so the component code is
									// assumed to resolve to a labor component.
									GetLaborComponent( itemComp.contents.component, out labCmp );

									if( labCmp.BSCDesc.Length > 0 )
									{
										itemDivCompHash[fullItemCode].Add( itemComp.contents.component );
									}
								}
							}
							else
							{
								if( ! baseServiceChargeOnly || type != COMPONENT_TYPE.LABOR )
								{
									itemDivCompHash.Add( fullItemCode, new List<string> { itemComp.contents.component } );
								}
								else
								{
									GetLaborComponent( itemComp.contents.component, out labCmp );

									if( labCmp.BSCDesc.Length > 0 )
									{
										itemDivCompHash.Add( fullItemCode, new List<string> { itemComp.contents.component } );
									}
								}
							}
						}
					}
					while( item.GetNext( ref itemAct ) );
				}
			}
			
			return itemDivCompHash;
		}
		
		private bool DoAnyItemsUseComponent( string div, string compCode, List<string> completeItemList )
		{
			COMPONENT_TYPE	type = DivTypeToComponentType( div );

			int complListCount = completeItemList.Count;

			for( int i = 0 ; i < complListCount ; ++i )
			{
				string			fullItemCode = completeItemList[i];

				string			classCode = fullItemCode.Substring( 0, 3 );
				string			serialCode = fullItemCode.Substring( 3 );

				ItemDoc			item;
				ItemActivityDoc	itemAct;

				if( GetItem( classCode, serialCode, out item ) && item.GetFirst( out itemAct ) )
				{
					do
					{
						bool	foundComp = false;

						switch( type )
						{
							case COMPONENT_TYPE.LABOR:		foundComp = UsesLaborComponent( itemAct, compCode );		break;
							case COMPONENT_TYPE.MATERIAL:	foundComp = UsesMaterialComponent( itemAct, compCode );		break;
							case COMPONENT_TYPE.EQUIPMENT:	foundComp = UsesEquipmentComponent( itemAct, compCode );	break;
						}

						if( foundComp )
							return true;	// exit function
					}
					while( item.GetNext( ref itemAct ) );
				}
			}

			return false;
		}

		public double GetLaborBurden( [NotNull] LaborComponentDoc labCmp )
		{
			return GetLaborBurden( labCmp, labCmp.LabBase );
		}

		public double GetLaborBurden( LaborComponentDoc labCmp, double baseAmt )
		{
			// Burden is derived from the given base rather than the stored LabBase, so callers can
			// price a hypothetical base. The accumulated burden rate comes from the cache.
			return Calculate.CmpLabBrd(
				baseAmt,
				_cache.BaseBurdenAccumRate,
				labCmp.WorkersCompType,
				labCmp.WorkersCompAmount,
				labCmp.FringeBenefitsAmount,
				labCmp.FringeBenefitsPercent,
				labCmp.GeneralLiabilityPercent
				);
		}

		/// <summary>
		/// pl.SetLaborComponentCode sets the Code property of the specified LaborComponentDoc and updates
		/// the cached code lookup of the price list to the new code.
		/// </summary>
		public void SetLaborComponentCode( LaborComponentDoc labCmp, string newCode )
		{
			// The cache is updated while labCmp.Code still holds the old code, so this must run
			// before SetRawCode.
			_cache.ModifyLabCmpCode( labCmp.Code, newCode );

			labCmp.SetRawCode( newCode );
		}

		public void SetLaborComponentLabBase( LaborComponentDoc labCmp, double labBase )
		{
			labCmp.SetRawLabBase( labBase );

			// Any change to a rate input invalidates the cached labor prices. Every setter below
			// follows the same pattern of write first, then reset.
			_cache.ResetLaborComponentPrices();
		}

		public void SetLaborComponentLabMarkup( LaborComponentDoc labCmp, double labMarkup )
		{
			labCmp.SetRawLabMarkup( labMarkup );

			_cache.ResetLaborComponentPrices();
		}

		public void SetLaborComponentFringeBenefitsPercent( LaborComponentDoc labCmp, double percent )
		{
			labCmp.SetRawFringeBenefitsPercent( percent );

			_cache.ResetLaborComponentPrices();
		}

		public void SetLaborComponentFringeBenefitsAmount( LaborComponentDoc labCmp, double amount )
		{
			labCmp.SetRawFringeBenefitsAmount( amount );

			_cache.ResetLaborComponentPrices();
		}

		public void SetLaborComponentWorkersCompType( LaborComponentDoc labCmp, WorkersCompType type )
		{
			labCmp.SetRawWorkersCompType( type );

			_cache.ResetLaborComponentPrices();
		}

		public void SetLaborComponentWorkersCompAmount( LaborComponentDoc labCmp, double amt )
		{
			labCmp.SetRawWorkersCompAmount( amt );

			_cache.ResetLaborComponentPrices();
		}

		public void SetLaborComponentGeneralLiabilityPercent( LaborComponentDoc labCmp, double percent )
		{
			labCmp.SetRawGeneralLiabilityPercent( percent );

			_cache.ResetLaborComponentPrices();
		}

		public bool GetLaborComponent( string code, out LaborComponentDoc doc )
		{
			LaborComponentsDoc		labCmps = _plDoc.Components.LaborComponents;

			// A fresh document instance is filled on each call, so separate calls return distinct
			// objects for the same component.
			int			labCmpID = _cache.GetLabCmpIDFromCode( code );

			// IDs start at 1 to LastUsedLabCmpID.  0 is an invalid id, and negative means not found.

			if ( labCmpID < 0 )
			{
				doc = null;
				return false;
			}

			// at this point, we know the code is okay, we need to create a new instance of
			// a doc to contain the requested component and make the document point to its own doc object

			doc = new LaborComponentDoc();

			return	labCmps.GetDocFromID( LaborComponentDoc.GetStringID( labCmpID ), doc );
		}

		public void AddLaborComponent( LaborComponentDoc labCmp )
		{
			LaborComponentsDoc		labCmps = _plDoc.Components.LaborComponents;

			// figure out what the new ID will be

			int			newID = _cache.LastUsedLabCmpID + 1;

			// add its new code and id, which will make it validate as a duplicate if something
			// or someone tries to call pl.GetLaborComponent( can be one of the validation functions )

			_cache.AddLabCmpCode( labCmp.Code, newID );

			// the ID will be examined for being the default (non valid) before it sets it normally

			labCmp.ID = 0;

			// add it

			labCmps.Add( labCmp );

			// it allow the caller to continue to make modifications without huge loads of overhead to it

			labCmp.ID = newID;
		}
	}
}
