using System;
using System.Collections.Generic;

using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;

using Core.Rpt.Data;

namespace Ixrerio.Rpt.PLAB
{
	/// <summary>
	/// Answer class for Component Compare AB
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class PLCompareComponentsAB : PLCompareBaseAB
	{
		// target object for pl actions
		private PLCompareComponentResults _results;

		/// <summary>
		/// This is filled on the first pass of an item-activity loop and read on later passes. It
		/// is one field shared by labour, material and equipment loops, so two such loops cannot
		/// run interleaved on one instance.
		/// </summary>
		private List<string> _itemActList;	// item acts which use component
		private Translator _translator;

		/// <summary>
		/// The results and translator are kept for the life of this provider. Every question
		/// indexes into these same result lists.
		/// </summary>
		public PLCompareComponentsAB( PLCompareMergeInfo info, PLCompareComponentResults results, Translator translator ) : base( info )
		{
			_results = results;
			_translator = translator;
		}

		protected override ABStatus GetValue( [NotNull] ABPair filter )
		{
			// The top-level filter is validated before the chain is walked. Any status other than
			// Ok is passed back unchanged.
			ABStatus status = AnswerBase.TopLevelFilterCheck( filter );
			if ( status != ABStatus.OK )
				return status;

            ABPair filter2 = filter.Next;
			// Both question routes need at least one filter after the top one.
			if ( filter2 == null ) return ABStatus.NotHandled;

            ABID qid = (ABID) filter.AnswerID;

			switch ( qid )
			{
				case ABID.ABPL_Cmp_Num:				return this.GetValueFromComponent( filter2 );
				case ABID.PLPriceListJoin:			return this.GetValueFromPriceList( filter2 );
			}

            return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromComponent( ABPair filter )
		{
			// A single component type is needed, so an all-answers filter cannot be resolved to
			// one value.
			if ( filter.Answer.AllAnswers ) return ABStatus.InvalidAnswer;
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_ID ) return ABStatus.NotHandled;
			if ( !( filter.Answer.Answer is string ) ) return ABStatus.InvalidAnswerType;

			string cmpUsage = filter.Answer.GetString();

			// ignore if the only question in answer set is ABPL_ComponentType
			ABPair filter2 = filter.Next;

			// With no filter after the component type, only the count question is valid. Any other
			// question needs a component number.
			if ( filter2 == null )
			{
				// handle number of components query
			    if ( this.QuestionID == ABID.ABPL_Count )
				{
					switch ( cmpUsage )
					{
						case "L":		this._answer = _results.LaborComponentResults.Count; return ABStatus.OK;
						case "M":		this._answer = _results.MaterialComponentResults.Count; return ABStatus.OK;
						case "E":		this._answer = _results.EquipmentComponentResults.Count; return ABStatus.OK;
					}

					// Component types other than L, M or E are rejected for the count question.
					return ABStatus.InvalidAnswer;
				}

				return ABStatus.NotHandled;
			}

			switch ( cmpUsage )
			{
				case "L":		return this.GetValueFromLaborComponent( filter2 );
				case "M":		return this.GetValueFromMaterialComponent( filter2 );
				case "E":		return this.GetValueFromEquipmentComponent( filter2 );
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromLaborComponent( ABPair filter )
		{
			if ( filter.Answer.AllAnswers ) return ABStatus.InvalidAnswer;
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_Num ) return ABStatus.NotHandled;
			
			ABPair filter2 = filter.Next;
			if ( filter2 == null ) return ABStatus.NotHandled;

			int cmpNum = filter.Answer.GetInt();
			// The index must fall inside the labour results. An out-of-range number gives
			// InvalidAnswer instead of throwing on the list access below.
			if ( cmpNum < 0 || cmpNum >= _results.LaborComponentResults.Count ) return ABStatus.InvalidAnswer;

			return GetValueFromLaborComponent( filter2, cmpNum );
		}

		private ABStatus GetValueFromLaborComponent( ABPair filter, int cmpNum )
		{
			if ( filter.Answer.AllAnswers ) return ABStatus.InvalidAnswer;
			if ( (ABID)filter.Question.QuestionID != ABID.PLPriceListJoin ) return ABStatus.NotHandled;

			// ignore if the only question in answer set is ABPL_Price
			ABPair filter2 = filter.Next;
			// The price list join must be the last filter. Any extra filter below it is rejected.
			if ( filter2 != null ) return ABStatus.NotHandled;

			switch ( (ABID) filter.AnswerID )
			{
				case ABID.PL_Pro_PriceList: 		return GetValueFromLaborComponent( _info.Source, cmpNum );
				case ABID.PL_Tgt_PriceList: 		return GetValueFromLaborComponent( _info.Target, cmpNum );
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromLaborComponent( PriceList priceList, int cmpNum )
		{
			LaborComponentDoc cdoc; 
			PLCompareLaborComponentResult cmp = _results.LaborComponentResults[cmpNum];
			string code = cmp.Code;

			// handle "Exists In" question before looking up CDOC (if not found, use "1 = no" to show N/A
			if ( this.QuestionID == ABID.PLCompareExistsIn )
			{
				PLCompareExistsIn existsIn = cmp.ExistsIn;
				if ( priceList == _info.Source ) this._answer = ( existsIn == PLCompareExistsIn.Source || existsIn == PLCompareExistsIn.Both );
				else _answer = ( existsIn == PLCompareExistsIn.Target || existsIn == PLCompareExistsIn.Both );
				return ABStatus.OK;
			}

			// A component missing from this price list answers NotFound rather than an
			// error, so every field except Exists In shows nothing for that side.
			if ( !priceList.GetLaborComponent( code, out cdoc ) ) return ABStatus.NotFound;

			switch ( this.QuestionID )
			{
				// The component type letter is passed so that the translator can tell apart codes
				// that repeat across labour, material and equipment.
				case ABID.PLCmpCode:		this._answer = _translator.CmpCodeToDisplay( "L", cdoc.Code ); return ABStatus.OK;
				case ABID.PLCmpDesc:		this._answer = _translator.CmpDescToDisplay( "L", cdoc.Code, cdoc.Desc ); return ABStatus.OK;
				// Unit codes are passed through the translator for display, not shown raw.
				case ABID.PLCmpUnit:		string unitDisplay = _translator.UnitCodeToDisplay( cdoc.Unit ); this._answer = unitDisplay; return ABStatus.OK;
				// The unit price is rebuilt from base, burden and markup, and the burden comes
				// from the price list. So the same component can price differently in the source
				// and the target even with equal base and markup.
				case ABID.PLCmpUnitPrice:	this._answer = ( Calculate.Lab( cdoc.LabBase, priceList.GetLaborBurden( cdoc ), cdoc.LabMarkup ) ); return ABStatus.OK;	// compute price for this comparison
				case ABID.PLCmpUnitBase:	this._answer = ( cdoc.LabBase ); return ABStatus.OK;
				// The burden is taken from the price list, not from the component document,
				// matching the value used in the unit price above.
				case ABID.PLCmpUnitBurden:	this._answer = ( priceList.GetLaborBurden( cdoc ) ); return ABStatus.OK;
				case ABID.PLCmpUnitMarkup:	this._answer = ( cdoc.LabMarkup ); return ABStatus.OK;
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromMaterialComponent( ABPair filter )
		{
			if ( filter.Answer.AllAnswers ) return ABStatus.InvalidAnswer;
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_Num ) return ABStatus.NotHandled;

			// ignore if the only question in answer set is ABPL_Component
			ABPair filter2 = filter.Next;
			if ( filter2 == null ) return ABStatus.NotHandled;

			int cmpNum = filter.Answer.GetInt();
			// This applies the same bounds rule to the material results.
			if ( cmpNum < 0 || cmpNum >= _results.MaterialComponentResults.Count ) return ABStatus.InvalidAnswer;

			return this.GetValueFromMaterialComponent( filter2, cmpNum );
		}

		private ABStatus GetValueFromMaterialComponent( ABPair filter, int cmpNum )
		{
			if ( filter.Answer.AllAnswers ) return ABStatus.InvalidAnswer;
			if ( (ABID)filter.Question.QuestionID != ABID.PLPriceListJoin ) return ABStatus.NotHandled;

			// ignore if the only question in answer set is ABPL_Price
			ABPair filter2 = filter.Next;
			if ( filter2 != null ) return ABStatus.NotHandled;

			switch ( (ABID) filter.AnswerID )
			{
				case ABID.PL_Pro_PriceList: 	return GetValueFromMaterialComponent( _info.Source, cmpNum );
				case ABID.PL_Tgt_PriceList: 	return GetValueFromMaterialComponent( _info.Target, cmpNum );
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromMaterialComponent( PriceList pl, int cmpNum )
		{
			PLCompareMaterialComponentResult cmp = _results.MaterialComponentResults[cmpNum];
			// handle "Exists In" question before looking up CDOC (if not found, use "1 = no" to show N/A
			if ( this.QuestionID == ABID.PLCompareExistsIn )
			{
				PLCompareExistsIn existsIn = cmp.ExistsIn;
				if ( pl == _info.Source ) this._answer = ( existsIn == PLCompareExistsIn.Source || existsIn == PLCompareExistsIn.Both );
				else _answer = ( existsIn == PLCompareExistsIn.Target || existsIn == PLCompareExistsIn.Both );
				return ABStatus.OK;
			}

			string code = cmp.Code;
			MaterialComponentDoc cdoc;
			if ( !pl.GetMaterialComponent( code, out cdoc ) ) return ABStatus.NotFound;

			switch ( this.QuestionID )
			{
				case ABID.PLCmpCode:			this._answer = _translator.CmpCodeToDisplay( "M", cdoc.Code ); return ABStatus.OK;
				case ABID.PLCmpDesc:			this._answer = _translator.CmpDescToDisplay( "M", cdoc.Code, cdoc.Desc ); return ABStatus.OK;
				case ABID.PLCmpUnit:			string unitDisplay = cdoc.Unit; unitDisplay = _translator.UnitCodeToDisplay( unitDisplay ); this._answer = unitDisplay; return ABStatus.OK;
				// Material and equipment carry a stored unit price. Only labour is computed from
				// its parts.
				case ABID.PLCmpUnitPrice:		this._answer = cdoc.UnitPrice; return ABStatus.OK;
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromEquipmentComponent( ABPair filter )
		{
			if ( filter.Answer.AllAnswers ) return ABStatus.InvalidAnswer;
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_Num ) return ABStatus.NotHandled;

			// ignore if the only question in answer set is ABPL_Component
			ABPair filter2 = filter.Next;
			if ( filter2 == null ) return ABStatus.NotHandled;

			int cmpNum = filter.Answer.GetInt();
			// This applies the same bounds rule to the equipment results.
			if ( cmpNum < 0 || cmpNum >= _results.EquipmentComponentResults.Count ) return ABStatus.InvalidAnswer;

			return GetValueFromEquipmentComponent( filter2, cmpNum );
		}

		private ABStatus GetValueFromEquipmentComponent( ABPair filter, int cmpNum )
		{
			if ( filter.Answer.AllAnswers ) return ABStatus.InvalidAnswer;
			if ( (ABID)filter.Question.QuestionID != ABID.PLPriceListJoin ) return ABStatus.NotHandled;

			// ignore if the only question in answer set is ABPL_Price
			ABPair filter2 = filter.Next;
			if ( filter2 != null ) return ABStatus.NotHandled;

			switch ( (ABID) filter.AnswerID )
			{
				case ABID.PL_Pro_PriceList: 		return GetValueFromEquipmentComponent( _info.Source, cmpNum );
				case ABID.PL_Tgt_PriceList: 		return GetValueFromEquipmentComponent( _info.Target, cmpNum );
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromEquipmentComponent( PriceList pl, int cmpNum )
		{
			PLCompareEquipmentComponentResult cmp = _results.EquipmentComponentResults[cmpNum];
			// handle "Exists In" question before looking up CDOC (if not found, use "1 = no" to show N/A
			if ( this.QuestionID == ABID.PLCompareExistsIn )
			{
				PLCompareExistsIn existsIn = cmp.ExistsIn;
				if ( pl == _info.Source ) this._answer = ( existsIn == PLCompareExistsIn.Source || existsIn == PLCompareExistsIn.Both );
				else _answer = ( existsIn == PLCompareExistsIn.Target || existsIn == PLCompareExistsIn.Both );
				return ABStatus.OK;
			}

			string code = cmp.Code;
			EquipmentComponentDoc cdoc;
			if ( !pl.GetEquipmentComponent( code, out cdoc ) ) return ABStatus.NotFound;

			switch ( this.QuestionID )
			{
				case ABID.PLCmpCode:		this._answer = _translator.CmpCodeToDisplay( "E", cdoc.Code ); return ABStatus.OK;
				case ABID.PLCmpDesc:		this._answer = _translator.CmpDescToDisplay( "E", cdoc.Code, cdoc.Desc ); return ABStatus.OK;
				case ABID.PLCmpUnit:		string unitDisplay = cdoc.Unit; unitDisplay = _translator.UnitCodeToDisplay( unitDisplay ); this._answer = unitDisplay; return ABStatus.OK;
				case ABID.PLCmpUnitPrice:	this._answer = cdoc.UnitPrice; return ABStatus.OK;
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Calculate next value for question given answer ID
		///
		/// Only valid answer is ABPL_Cmp_Num, which means route to helper
		/// function on the component type
		/// </summary>
		/// <param name="filter">ABPair containing the component question</param>
		/// <returns>ABStatus</returns>
		protected override ABStatus GetNextValue( [NotNull] ABPair filter )
		{
			// the only valid ABPL_Component answer is ABPL_Cmp_Num
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Component ) return ABStatus.NotHandled;

			ABPair filter2 = filter.Next;
			if ( filter2 == null ) return ABStatus.NotHandled;

            ABID qid = (ABID) filter.AnswerID;

			switch ( qid )
			{
				case ABID.ABPL_Cmp_Num:		return GetNextValueFromComponent( filter2 );
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Calculate next value for component given filter, switching on component type
		/// </summary>
		/// <param name="filter">ABPair containing cmp type filter</param>
		/// <returns>ABStatus</returns>
		public ABStatus GetNextValueFromComponent( ABPair filter )
		{
			// must be ABPL_Cmp_ID
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_ID ) return ABStatus.NotHandled;

			// component type must be a string
			if ( !( filter.Answer.Answer is string ) ) return ABStatus.InvalidAnswerType;

			string cmpUsage = filter.Answer.GetString();				// component type filter

			// look for Num filter so we know which component list (and num) to start with
			ABPair filter2 = filter.Next;

			// With no number filter, the loop walks the component indices of the chosen type. With
			// a number, it walks the item activities that use that component.
			if ( filter2 == null )	// no numbers!
			{
				// No number, switch on component usage, returning first component number for that list
				switch ( cmpUsage )
				{
					case "L":			return this.GetNextValueFromLaborComponent();
					case "M":			return this.GetNextValueFromMaterialComponent();
					case "E":			return this.GetNextValueFromEquipmentComponent();
				}

				return ABStatus.NotHandled;
			}

			switch ( cmpUsage )
			{
				case "L":				return this.GetNextValueFromLaborComponent( filter2 );
				case "M":				return this.GetNextValueFromMaterialComponent( filter2 );
				case "E":				return this.GetNextValueFromEquipmentComponent( filter2 );
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Increment loop for Labor component numbers
		/// </summary>
		/// <returns>ABStatus</returns>
		private ABStatus GetNextValueFromLaborComponent()
		{
			return GetNextValueFromComponent( _results.LaborComponentResults );
		}

		/// <summary>
		/// Increment loop for Material component numbers
		/// </summary>
		/// <returns>ABStatus</returns>
		private ABStatus GetNextValueFromMaterialComponent()
		{
			return GetNextValueFromComponent( _results.MaterialComponentResults );
		}

		/// <summary>
		/// Increment loop for Equipment component numbers
		/// </summary>
		/// <returns>ABStatus</returns>
		private ABStatus GetNextValueFromEquipmentComponent()
		{
			return GetNextValueFromComponent( _results.EquipmentComponentResults );
		}

		/// <summary>
		/// This is shared by all three component types. It returns the next index whose result is
		/// not merged, or EndOfList once the list is used up.
		/// </summary>
		private ABStatus GetNextValueFromComponent( PLCompareResultsBase cmpResults )
		{
			int n;

			// find first unmerged component (if first time through loop and list not empty)
			if ( _abEnum.ItemNum == 0 ) n = 0;
		    else n = (int) _abEnum.LastAnswer + 1;

			for ( int count = cmpResults.Count; n < count; ++n )
			{
				// Merged components are skipped, so the numbers handed out can have gaps. Callers
				// must use the returned index with the result list and not treat it as a running
				// position.
				if ( !cmpResults[n].Merged )
				{
					this._abEnum.LastAnswer = n;
					_answer = n;
					return ABStatus.OK;
				}
			}

			return ABStatus.EndOfList;
		}

		/// <summary>
		/// Labor/Material/Equipment component values require two filters
		/// 
		/// ABPL_Cmp_ID   [whatever - we only check for ABPL_LaborComponent]
		///   ABPL_Cmp_Num
		///     ABPL_Component
		///       ABPL_Price
		///         ABPL_Cmp_Item  [ABPL_Cmp_ID to distinguish between L/E/M]
		///           ABPL_Item_ID
		///             ActivityID
		/// 
		/// In other words, Context-switch to item act question pair, still in loop,
		/// then rest of the activty question
		/// </summary>
		/// <param name="filter">ABPair containing cmp number</param>
		/// <returns>ABStatus</returns>
		private ABStatus GetNextValueFromLaborComponent( ABPair filter )
		{
			// must be ABPL_Cmp_Num
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_Num ) return ABStatus.NotHandled;

			int cmpNum = filter.Answer.GetInt();

			ABPair filter2 = filter.Next;
			// A missing price list filter ends the loop quietly instead of reporting a bad
			// question.
			if ( filter2 == null ) return ABStatus.EndOfList;	// no more questions?

			return GetNextValueFromLaborComponent( cmpNum, filter2 );
		}

		/// <summary>
		/// The price list join answer chooses whether item activities come from the source or the
		/// target list.
		/// </summary>
		private ABStatus GetNextValueFromLaborComponent( int cmpNum, ABPair filter )
		{
			// must be ABPL_PriceListJoin (to get to PriceList)
			if ( (ABID)filter.Question.QuestionID != ABID.PLPriceListJoin ) return ABStatus.NotHandled;

			ABPair filter2 = filter.Next;
			// more questions? Recurse into proper price list
			if ( filter2 == null ) return ABStatus.EndOfList;

			switch ( (ABID) filter.AnswerID )
			{
				case ABID.PL_Pro_PriceList: 		return GetNextValueFromLaborComponent( cmpNum, _info.Source );
				case ABID.PL_Tgt_PriceList: 		return GetNextValueFromLaborComponent( cmpNum, _info.Target );
			}

			return ABStatus.NotHandled;
		}

		public ABStatus GetNextValueFromLaborComponent( int cmpNum, PriceList pl )
		{
			PLCompareLaborComponentResult cmp = _results.LaborComponentResults[cmpNum];
			string cmpCode = cmp.Code;

			// build list on first pass through by fetching all activities which use this cmpcode.
			int itemNum = _abEnum.ItemNum;
			// The list of item activities is built only when ItemNum is 0. Later calls index into
			// the list saved from that first call. So the component and price list must stay the
			// same across one loop, or the answers will come from the wrong list.
			if ( itemNum == 0 )
			{
				_itemActList = new List<string>();
				// Matching item activities for this component code are appended to the new list.
				pl.GetItemActivitiesUsingLaborComponent( null, cmpCode, _itemActList, 0, -1 );
			}

			// Once the index runs past the end of the saved list, the loop ends. An empty result
			// on the first pass ends it at once.
			if ( _itemActList == null || _abEnum.ItemNum >= _itemActList.Count ) return ABStatus.EndOfList;

			_answer = _itemActList[itemNum];
			// LastAnswer here holds the activity string, not a component index. This differs from
			// the component loop above.
			this._abEnum.LastAnswer = this._answer;

			return ABStatus.OK;
		}

		private ABStatus GetNextValueFromMaterialComponent( ABPair filter )
		{
			// must be ABPL_Cmp_Num
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_Num ) return ABStatus.NotHandled;

			int cmpNum = filter.Answer.GetInt();

			ABPair filter2 = filter.Next;
			if ( filter2 == null ) return ABStatus.EndOfList;	// no more questions?

			return this.GetNextValueFromMaterialComponent( cmpNum, filter2 );
		}

		private ABStatus GetNextValueFromMaterialComponent( int cmpNum, ABPair filter )
		{
			// must be ABPL_PriceListJoin (to get to PriceList)
			if ( (ABID)filter.Question.QuestionID != ABID.PLPriceListJoin ) return ABStatus.NotHandled;

			ABPair filter2 = filter.Next;
			// more questions? Recurse into proper price list
			if ( filter2 == null ) return ABStatus.EndOfList;

			switch ( (ABID) filter.AnswerID )
			{
				case ABID.PL_Pro_PriceList: 		return GetNextValueFromMaterialComponent( cmpNum, _info.Source );
				case ABID.PL_Tgt_PriceList: 		return GetNextValueFromMaterialComponent( cmpNum, _info.Target );
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetNextValueFromMaterialComponent( int cmpNum, PriceList pl )
		{
			PLCompareMaterialComponentResult cmp = _results.MaterialComponentResults[cmpNum];
			string cmpCode = cmp.Code;

			int itemNum = _abEnum.ItemNum;
			if ( itemNum == 0 )
			{
				_itemActList = new List<string>();
				pl.GetItemActivitiesUsingMaterialComponent( null, cmpCode, _itemActList, 0, -1 );	
			}

			if ( _itemActList == null || itemNum >= _itemActList.Count ) return ABStatus.EndOfList;

			_answer = this._itemActList[itemNum];
			this._abEnum.LastAnswer = this._answer;

			return ABStatus.OK;
		}

		private ABStatus GetNextValueFromEquipmentComponent( ABPair filter )
		{
			// must be ABPL_Cmp_Num
			if ( (ABID)filter.Question.QuestionID != ABID.ABPL_Cmp_Num ) return ABStatus.NotHandled;

			int cmpNum = filter.Answer.GetInt();

			ABPair filter2 = filter.Next;
			if ( filter2 == null ) return ABStatus.EndOfList;	// no more questions?

			return this.GetNextValueFromEquipmentComponent( cmpNum, filter2 );
		}

		private ABStatus GetNextValueFromEquipmentComponent( int cmpNum, ABPair filter )
		{
			// must be ABPL_PriceListJoin (to get to PriceList)
			if ( (ABID)filter.Question.QuestionID != ABID.PLPriceListJoin ) return ABStatus.NotHandled;

			ABPair filter2 = filter.Next;
			// more questions? Recurse into proper price list
			if ( filter2 == null ) return ABStatus.EndOfList;

			switch ( (ABID) filter.AnswerID )
			{
				case ABID.PL_Pro_PriceList: 		return GetNextValueFromEquipmentComponent( cmpNum, _info.Source );
				case ABID.PL_Tgt_PriceList: 		return GetNextValueFromEquipmentComponent( cmpNum, _info.Target );
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetNextValueFromEquipmentComponent( int cmpNum, PriceList pl )
		{
			PLCompareEquipmentComponentResult cmp = _results.EquipmentComponentResults[cmpNum];
			string cmpCode = cmp.Code;

			int itemNum = _abEnum.ItemNum;
			if ( itemNum == 0 )
			{
				_itemActList = new List<string>();
				pl.GetItemActivitiesUsingEquipmentComponent( null, cmpCode, _itemActList, 0, -1 );
			}

			if ( _itemActList == null || itemNum >= _itemActList.Count ) return ABStatus.EndOfList;

			_answer = _itemActList[itemNum];
			this._abEnum.LastAnswer = this._answer;

			return ABStatus.OK;
		}
	}
}
