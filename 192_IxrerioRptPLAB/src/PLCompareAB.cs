/*
 * Answers report questions about a comparison between two price lists, a source and a target, by
 * walking a chain of ABPair filters and writing the result into the inherited _answer field.
 * GetValue and GetNextValue check the question ID of each pair in turn and dispatch on its answer
 * ID or answer string. The chain can reach a price list's header, a whole burden or
 * supporting-event result list, or one indexed result read from the list chosen by a final Sources
 * pair. PLCompareMerge runs each comparison on first use and its result is cached in a field. Item
 * and component filters are passed whole to two helper answer objects, which receive the same
 * cached results and translator.
 */
using System;

using Core.Data;
using Core.Sys;
using Core.Interface.ITables;

using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Rpt.PLAB
{
	/// <summary>
	/// Base class that holds the comparison's merge info and answers header questions (name,
	/// description, modified date, user) about either price list.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public abstract class PLCompareBaseAB : Core.Rpt.Data.AnswerBase
	{
		/// <summary>
		/// Set once by the constructor; supplies the Source and Target lists that a Sources pair
		/// chooses between.
		/// </summary>
		protected PLCompareMergeInfo		_info;
		
		protected PLCompareBaseAB( PLCompareMergeInfo info )
		{
			_info		= info;
		}
		
		/// <summary>
		/// Handles the last pair of a chain. It must be a Sources question with no pair after it,
		/// and its answer ID picks the list: PriceList gives _info.Source and SourcesThruTarget
		/// gives _info.Target. The overload below then answers from that list according to
		/// QuestionID.
		/// </summary>
		protected ABStatus GetValueFromPriceList( ABPair filter )
		{
			if ( filter.Answer.AllAnswers )	return ABStatus.WildcardNotSupported; //just punt.

			if ( (ABID)filter.Question.QuestionID != ABID.Sources ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			
			ABPair next = filter.Next;
			if ( next != null )	return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			
			switch ( filter.AnswerID )
			{
				case (int)ABID.PriceList:
					return GetValueFromPriceList( _info.Source );

				case (int)ABID.SourcesThruTarget:
					return GetValueFromPriceList( _info.Target );

				default:
					return ABStatus.NotHandled;
			}
		}
		
		/// <summary>
		/// Only Name, Description, ModifiedDate and UserName are answered; any other question is
		/// NotHandled, and _answer is left unchanged.
		/// </summary>
		protected ABStatus GetValueFromPriceList( PriceList pl )
		{
			Ixrerio.Data.PLDoc.PLInfoDoc info = pl.PLDoc.PLInfo;
			
			// The switch is on the question being asked, not on the filter, so the same list can
			// answer any of the four header questions.
			switch ( QuestionID )
			{
				case ABID.Name:
					_answer		= info.Name;
					break;

				case ABID.Description:
					_answer		= info.Desc;
					break;

				case ABID.ModifiedDate:
					_answer		= info.Modified;
					break;

				case ABID.UserName:
					_answer		= info.User;
					break;

				default:
					return ABStatus.NotHandled;
			}
			
			return ABStatus.OK;
		}
	} // and of class definition.

	/// <summary>
	/// Description of PLCompareAB.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class PLCompareAB : PLCompareBaseAB
	{
		/// <summary>
		/// Turns codes into display text for descriptions and names, and is handed on to both
		/// helper answer objects.
		/// </summary>
		private readonly Ixrerio.Interface.ITables.Translator	_translator;
		
		/// <summary>
		/// Built from _info in the constructor; its comparison results are kept in the four fields
		/// below once computed.
		/// </summary>
		private readonly Ixrerio.Busi.PL.PLCompareMerge			_plCompare;
		
		/// <summary>
		/// Each of these four fields stays null until its property is first read, so a query that
		/// touches only burdens runs only the burden comparison.
		/// </summary>
		private Ixrerio.Busi.PL.PLCompareComponentResults		_compResults;
		private Ixrerio.Busi.PL.PLCompareBurdenResults			_burdenResults;
		private	Ixrerio.Busi.PL.PLCompareSupportingEventResults	_supEvtResults;
		private	Ixrerio.Busi.PL.PLCompareAllItemResults			_itmResults;
		
		/// <summary>
		/// Helper answer objects for the item and component filters, each created on first use.
		/// </summary>
		private PLCompareItemsAB							_itemsAB;
		private PLCompareComponentsAB						_componentsAB;
		
		public PLCompareAB( Ixrerio.Busi.PL.PLCompareMergeInfo info, Ixrerio.Interface.ITables.Translator translator ) : base( info )
		{
			_translator		= translator;
			_plCompare		= new PLCompareMerge( _info );
		}

		/// <summary>
		/// Runs the component comparison with a null argument on the first read and returns the
		/// cached object on later reads.
		/// </summary>
		private Ixrerio.Busi.PL.PLCompareComponentResults ComponentResults
		{
			get
			{
				if ( _compResults == null )
				{
					_compResults = _plCompare.CompareComponents( null );
				}
				return _compResults;
			}
		}
		
		private Ixrerio.Busi.PL.PLCompareBurdenResults BurdenResults
		{
			get
			{
				if ( _burdenResults == null )
				{
					_burdenResults = _plCompare.CompareBurdens( null );
				}
				return _burdenResults;
			}
		}
		
		private Ixrerio.Busi.PL.PLCompareSupportingEventResults SupEvtResults
		{
			get
			{
				if ( _supEvtResults == null )
				{
					_supEvtResults = _plCompare.CompareSupportingEvents( null );
				}
				return _supEvtResults;
			}
		}
		
		private Ixrerio.Busi.PL.PLCompareAllItemResults ItemResults
		{
			get
			{
				if ( _itmResults == null )
				{
					_itmResults = _plCompare.CompareItems( null );
				}
				return _itmResults;
			}
		}
		
		private PLCompareItemsAB CompareItemsAB
		{
			get
			{
				if( _itemsAB == null )
				{
					// Reading ItemResults here runs the item comparison if it has not run yet, so
					// building the helper also fills that cache.
					_itemsAB = new PLCompareItemsAB( _info, ItemResults, _translator );
				}
				return _itemsAB;
			}
		}
		
		private PLCompareComponentsAB CompareComponentsAB
		{
			get
			{
				if( _componentsAB == null )
				{
					// Reading ComponentResults here likewise fills the component cache before the
					// helper gets it.
					_componentsAB = new PLCompareComponentsAB( _info, ComponentResults, _translator );
				}
				return _componentsAB;
			}
		}
		
		/// <summary>
		/// Entry point for single values. Item and component filters go to their helpers, which set
		/// _answer through the out argument. Any other chain must start with the compare question
		/// and have a further pair. The first pair's answer ID then picks the header, burden or
		/// supporting-event branch, and the following pair is passed on.
		/// </summary>
		protected override ABStatus GetValue( [NotNullAttribute] ABPair filter )
		{
			if ( filter.AnswerID == (int)ABID.CompareItemsFilter )
			{
				return this.CompareItemsAB.GetValue( filter, _question, out _answer );
			}
			
			if ( filter.AnswerID == (int)ABID.CompareComponentsFilter )
			{
				return this.CompareComponentsAB.GetValue( filter, _question, out _answer );
			}
			
			if ( (ABID)filter.Question.QuestionID != ABID.ABPLCompareQ ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			
			ABPair next = filter.Next;
			if ( next == null )	return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			
			// Example: ABPLCompareQ=Burdens, Burdens=BurdensLabor, ABPLCompareA=2,
			// Sources=PriceList reaches GetValueFromBurdenTaxLabor with the index pair. It then
			// answers for labor burden result 2 as seen in the source list.
			switch( filter.AnswerID )
			{
				case (int)ABID.Sources:
					return GetValueFromPriceList( next );

				case (int)ABID.Burdens:
					return GetValueFromBurdenTaxes( next );
					
				case (int)ABID.SupportingEvents:
					return GetValueFromSptEvents( next );
					
				default:
					return ABStatus.NotHandled;
			}
		}
		
		/// <summary>
		/// If no pair follows, the question is about a whole burden list and only Count is
		/// answered. Otherwise the following pair starts the index and Sources part, and the burden
		/// kind picks the handler.
		/// </summary>
		private ABStatus GetValueFromBurdenTaxes( ABPair filter )
		{
			if ( filter.Answer.AllAnswers )	return ABStatus.WildcardNotSupported; //just punt.

			if ( (ABID)filter.Question.QuestionID != ABID.Burdens ) return ABStatus.NotHandled; // this code does not depend upon a parameter on the probe.
			
			ABPair next = filter.Next;
			if ( next == null )
			{
				switch( filter.AnswerID )
				{
					case (int)ABID.BurdensLabor:
						return GetValueFromPLCompareResultsBase( this.BurdenResults.LaborBurdenResults );
						
					case (int)ABID.BurdensWorkersCompWC:
						return GetValueFromPLCompareResultsBase( this.BurdenResults.WorkersCompResults );
						
					case (int)ABID.BurdensFringeBen:
						return GetValueFromPLCompareResultsBase( this.BurdenResults.FringeBenefitsResults );
						
					case (int)ABID.BurdensGenLiability:
						return GetValueFromPLCompareResultsBase( this.BurdenResults.GeneralLiabilityResults );
						
					default:
						return ABStatus.NotHandled;
				}
			}
			
			switch( filter.AnswerID )
			{
				case (int)ABID.BurdensLabor:
					return GetValueFromBurdenTaxLabor( next );

				case (int)ABID.BurdensWorkersCompWC:
					return GetValueFromBurdenTaxWorkersComp( next );
					
				case (int)ABID.BurdensFringeBen:
					return GetValueFromBurdenTaxFringeBen( next );
					
				case (int)ABID.BurdensGenLiability:
					return GetValueFromBurdenTaxGenLiability( next );
					
				default:
					return ABStatus.NotHandled;
			}
		}
		
		private ABStatus GetValueFromBurdenTaxLabor( ABPair filter )
		{
			PLCompareResultBase result;
			PriceList 			pl;
			PLCompareExistsIn	existsIn;
			
			ABStatus status = this.GetResultsBaseInfo( filter, this.BurdenResults.LaborBurdenResults, out result, out pl, out existsIn );
			if ( status != ABStatus.OK ) return status;
			
			// The cast throws InvalidCastException if an entry of LaborBurdenResults is of another
			// type.
			PLCompareLaborBurdenResult liresult = (PLCompareLaborBurdenResult)result;
			
			switch( this.QuestionID )
			{
				case ABID.Description:
					_answer = _translator.BurdenTaxDescToDisplay( liresult.Type );
					break;
				case ABID.BurdenTaxRateAmount:
					// The rate stays 0 when the result is absent from the chosen list or the list
					// has no burden tax of that type. For a result whose ExistsIn is Target, asked
					// against PriceList, the test fails and the answer is 0.
					double rate = 0;
					
					if ( ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both ) )
					{
						Ixrerio.Data.PLDoc.BurdenTaxDoc burTaxDoc;
						if ( pl.PLDoc.BurdenTaxes.Get( liresult.Type, out burTaxDoc ) )
						{
							rate = burTaxDoc.Rate;
						}
					}
					
					_answer = rate;
					break;
				case ABID.ExistsIn:
					// True when the result is in the chosen list alone or in both lists.
					_answer = ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both );
					break;
				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}
		
		private ABStatus GetValueFromBurdenTaxWorkersComp( ABPair filter )
		{
			PLCompareResultBase result;
			PriceList 			pl;
			PLCompareExistsIn	existsIn;
			
			ABStatus status = this.GetResultsBaseInfo( filter, this.BurdenResults.WorkersCompResults, out result, out pl, out existsIn );
			if ( status != ABStatus.OK ) return status;

			double rate;
			Ixrerio.Data.PLDoc.LaborComponentDoc labCmp;
			
			// Every answer here is keyed by the result's Code. The three rate questions read the
			// same labor component document through GetLaborCmpDoc and give 0 when it isn't found
			// in the chosen list.
			switch( this.QuestionID )
			{
				case ABID.Description:
					_answer = _translator.CmpCodeToDisplay( "L", ((PLCompareWorkersCompResult)result).Code );
					break;
				
				case ABID.ExistsIn:
					_answer = ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both );
					break;
				
				// Amount and percent share the one WorkersCompAmount field, and the component's
				// WorkersCompType decides which question receives it while the other reads 0. For
				// example, a Percent-type component with WorkersCompAmount 5 answers 5 to the
				// percent question and 0 to the amount question.
				case ABID.BurdenWorkersCompAmount:
					rate = 0;
					if ( GetLaborCmpDoc( result, existsIn, pl, ((PLCompareWorkersCompResult)result).Code, out labCmp ) )
					{
						rate = labCmp.WorkersCompType == Ixrerio.Data.WorkersCompType.Amount ? labCmp.WorkersCompAmount : 0;
					}

					_answer = rate;
					break;
					
				case ABID.BurdenWorkersCompPercent:
					rate = 0;
					if ( GetLaborCmpDoc( result, existsIn, pl, ((PLCompareWorkersCompResult)result).Code, out labCmp ) )
					{
						rate = labCmp.WorkersCompType == Ixrerio.Data.WorkersCompType.Percent ? labCmp.WorkersCompAmount : 0;
					}
					_answer = rate;
					break;
				
				// False both for an Amount-type component and when no component is found.
				case ABID.BurdenWorkersCompWCType:
					bool isPercentType = false;
					if ( GetLaborCmpDoc( result, existsIn, pl, ((PLCompareWorkersCompResult)result).Code, out labCmp ) )
					{
						isPercentType = labCmp.WorkersCompType == Ixrerio.Data.WorkersCompType.Percent;
					}
					_answer = isPercentType;
					break;
				
				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}
		
		private ABStatus GetValueFromBurdenTaxFringeBen( ABPair filter )
		{
			PLCompareResultBase result;
			PriceList 			pl;
			PLCompareExistsIn	existsIn;
			
			ABStatus status = this.GetResultsBaseInfo( filter, this.BurdenResults.FringeBenefitsResults, out result, out pl, out existsIn );
			if ( status != ABStatus.OK ) return status;

			double rate;
			Ixrerio.Data.PLDoc.LaborComponentDoc labCmp;
			
			// As in the workers' comp handler, values come from the labor component named by the
			// result's Code and read 0 when that component is absent from the chosen list.
			switch( this.QuestionID )
			{
				case ABID.Description:
					_answer = _translator.CmpCodeToDisplay( "L", ((PLCompareFringeBenefitsResult)result).Code );
					break;
				
				case ABID.ExistsIn:
					_answer = ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both );
					break;
				
				case ABID.BurdenFringeAmount:
					rate = 0;
					if ( GetLaborCmpDoc( result, existsIn, pl, ((PLCompareFringeBenefitsResult)result).Code, out labCmp ) )
					{
						rate = labCmp.FringeBenefitsPercent;
					}

					_answer = rate;
					break;
				case ABID.BurdenFringePercent:
					double rate2 = 0;
					if ( GetLaborCmpDoc( result, existsIn, pl, ((PLCompareFringeBenefitsResult)result).Code, out labCmp ) )
					{
						rate2 = labCmp.FringeBenefitsAmount;
					}

					_answer = rate2;
					break;
				
				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}
		
		private ABStatus GetValueFromBurdenTaxGenLiability( ABPair filter )
		{
			PLCompareResultBase result;
			PriceList 			pl;
			PLCompareExistsIn	existsIn;
			
			ABStatus status = this.GetResultsBaseInfo( filter, this.BurdenResults.GeneralLiabilityResults, out result, out pl, out existsIn );
			if ( status != ABStatus.OK ) return status;

			Ixrerio.Data.PLDoc.LaborComponentDoc labCmp;
			
			// Only ExistsIn, Description and the amount question are answered. The amount comes
			// from the labor component of the result's Code and is 0 when that component is
			// absent.
			switch( this.QuestionID )
			{
				case ABID.ExistsIn:
					_answer = ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both );
					break;
				
				case ABID.Description:
					_answer = _translator.CmpCodeToDisplay( "L", ((PLCompareGeneralLiabilityResult)result).Code );
					break;
				
				case ABID.BurdenGenLiabilityAmount:
					double rate = 0;
					if ( GetLaborCmpDoc( result, existsIn, pl, ((PLCompareGeneralLiabilityResult)result).Code, out labCmp ) )
					{
						rate = labCmp.GeneralLiabilityPercent;
					}

					_answer = rate;
					break;
				
				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}
		
		/// <summary>
		/// Same shape as the burden branch, except that the answer string picks the kind ("L", "M"
		/// or "E") in place of an answer ID. Any other string is NotHandled.
		/// </summary>
		private ABStatus GetValueFromSptEvents( ABPair filter )
		{
			if ( filter.Answer.AllAnswers )	return ABStatus.WildcardNotSupported; //just punt.

			if ( (ABID)filter.Question.QuestionID != ABID.SupportingEvents ) return ABStatus.NotHandled;
			
			ABPair next = filter.Next;

			String sType = (String) filter.Answer.GetString();
			// With no further pair only Count of the chosen list is answered; otherwise the
			// following pair must be the index and Sources part.
			if ( next == null )
			{
				switch( sType )
				{
					case "L":
						return GetValueFromPLCompareResultsBase( this.SupEvtResults.LaborSupportingEventResults );
					
					case "M":
						return GetValueFromPLCompareResultsBase( this.SupEvtResults.MaterialSupportingEventResults );
					
					case "E":
						return GetValueFromPLCompareResultsBase( this.SupEvtResults.EquipmentSupportingEventResults );
					
					default:
						return ABStatus.NotHandled;
				}
			}
			
			switch( sType )
			{
				case "L":
					return GetValueFromSptEventsLabor( next );
					
				case "M":
					return GetValueFromSptEventsMaterial( next );
					
				case "E":
					return GetValueFromSptEventsEquipment( next );
					
				default:
					return ABStatus.NotHandled;
			}
		}
		
		private ABStatus GetValueFromSptEventsLabor( ABPair filter )
		{
			PLCompareResultBase result;
			PriceList 			pl;
			PLCompareExistsIn	existsIn;
			
			ABStatus status = this.GetResultsBaseInfo( filter, this.SupEvtResults.LaborSupportingEventResults, out result, out pl, out existsIn );
			if ( status != ABStatus.OK ) return status;

			PLCompareLaborSupportingEventResult lseResult = (PLCompareLaborSupportingEventResult)result;
			
			Ixrerio.Data.LaborEfficienciesType lsEff;
			double rate;
			Ixrerio.Data.PLDoc.LaborSupportingEventDoc lassDoc;

			switch( this.QuestionID )
			{
				case ABID.ExistsIn:
					_answer = ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both );
					break;
				
				case ABID.Name:
					_answer = _translator.SptCodeToDisplay( "L", lseResult.Code );
					break;
				
				// These three questions share one lookup and differ only in the efficiency type
				// passed to GetRate: RSRWithFactor for SptMultiplierOPS, RSRWithBreakout for
				// SptOTX and NewConstruction for SptDTX.
				case ABID.SptMultiplierOPS:
				case ABID.SptOTX:
				case ABID.SptDTX:
					lsEff = Ixrerio.Data.LaborEfficienciesType.RSRWithFactor;
					if ( this.QuestionID == ABID.SptOTX )
					{
						lsEff = Ixrerio.Data.LaborEfficienciesType.RSRWithBreakout;
					}
					else if ( this.QuestionID == ABID.SptDTX )
					{
						lsEff = Ixrerio.Data.LaborEfficienciesType.NewConstruction;
					}
					rate = 0;
					// The rate is 0 if the result is absent from the chosen list or the list has
					// no labor supporting event with that code.
					if ( ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both ) )
					{
						if ( pl.GetLaborSupportingEvent( lseResult.Code, out lassDoc ) )
						{
							rate = lassDoc.GetRate( lsEff );
						}
					}
					_answer = rate;
					break;
					
				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}
		
		private ABStatus GetValueFromSptEventsMaterial( ABPair filter )
		{
			PLCompareResultBase result;
			PriceList 			pl;
			PLCompareExistsIn	existsIn;
			
			ABStatus status = this.GetResultsBaseInfo( filter, this.SupEvtResults.MaterialSupportingEventResults, out result, out pl, out existsIn );
			if ( status != ABStatus.OK ) return status;

			PLCompareMaterialSupportingEventResult mseResult = (PLCompareMaterialSupportingEventResult)result;
			
			double rate;
			Ixrerio.Data.PLDoc.MaterialSupportingEventDoc msseDoc;
			
			switch( this.QuestionID )
			{
				case ABID.Name:
					_answer = _translator.SptCodeToDisplay( "M", mseResult.Code );
					break;
				
				// The rate is 0 unless the result is present in the chosen list and that list has
				// a material supporting event with the result's Code.
				case ABID.SptRate:
					rate = 0;
					if ( ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both ) )
					{
						if ( pl.GetMaterialSupportingEvent( mseResult.Code, out msseDoc ) )
						{
							rate = msseDoc.Rate;
						}
					}
					_answer = rate;
					break;
					
				case ABID.ExistsIn:
					_answer = ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both );
					break;

				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}
		
		private ABStatus GetValueFromSptEventsEquipment( ABPair filter )
		{
			PLCompareResultBase result;
			PriceList 			pl;
			PLCompareExistsIn	existsIn;
			
			ABStatus status = this.GetResultsBaseInfo( filter, this.SupEvtResults.EquipmentSupportingEventResults, out result, out pl, out existsIn );
			if ( status != ABStatus.OK ) return status;

			PLCompareEquipmentSupportingEventResult eseResult = (PLCompareEquipmentSupportingEventResult)result;
			
			double rate;
			Ixrerio.Data.PLDoc.EquipmentSupportingEventDoc eseDoc;
			
			switch( this.QuestionID )
			{
				case ABID.Name:
					_answer = _translator.SptCodeToDisplay( "E", eseResult.Code );
					break;
				
				// The same presence test and 0 default as the material rate, using the list's
				// equipment supporting events.
				case ABID.SptRate:
					rate = 0;
					if ( ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both ) )
					{
						if ( pl.GetEquipmentSupportingEvent( eseResult.Code, out eseDoc ) )
						{
							rate = eseDoc.Rate;
						}
					}
					_answer = rate;
					break;
					
				case ABID.ExistsIn:
					_answer = ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both );
					break;

				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}
		
		/// <summary>
		/// Used when the chain stops at a result list; the only answer it gives is Count, the
		/// number of entries in that list.
		/// </summary>
		private ABStatus GetValueFromPLCompareResultsBase( PLCompareResultsBase results )
		{
			switch ( QuestionID )
			{
				case ABID.Count:
					_answer		= results.Count;
					break;

				default:
					return ABStatus.NotHandled;
			}
			
			return ABStatus.OK;
		}
		
		/// <summary>
		/// Searches for the labor component only when the result is present in the chosen list,
		/// alone or in both. Otherwise it returns false with labCmp null, and callers fall back to
		/// 0 without searching.
		/// </summary>
		private static bool GetLaborCmpDoc(
			PLCompareResultBase result
			, PLCompareExistsIn existsIn
			, PriceList pl
			, string cmpCode, out Ixrerio.Data.PLDoc.LaborComponentDoc labCmp
		)
		{
			if ( ( result.ExistsIn == existsIn ) || ( result.ExistsIn == PLCompareExistsIn.Both ) )
			{
				return pl.GetLaborComponent( cmpCode, out labCmp );
			}
			
			labCmp = null;
			return false;
		}
		
		/// <summary>
		/// Shared first step of every per-result handler. The pair must be ABPLCompareA with an int
		/// answer, which is used as the index into results, and the pair after it must select the
		/// price list. On OK, result, pl and existsIn are all set. On any other status the out
		/// values may be left at null and Both, and callers return that status unchanged.
		/// </summary>
		private ABStatus GetResultsBaseInfo(
			ABPair filter, PLCompareResultsBase results
			, out PLCompareResultBase result, out PriceList pl, out PLCompareExistsIn existsIn
		)
		{
			result	= null;
			pl		= null;
			existsIn = PLCompareExistsIn.Both;
			
			ABPair next = filter.Next;
			// A chain that ends at the index pair names no list, so there is nothing to read yet
			// and the status is IncompleteFilter rather than an error.
			if ( next == null )	return ABStatus.IncompleteFilter;
			
			if ( (ABID)filter.Question.QuestionID != ABID.ABPLCompareA ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			// Checked before GetInt, so a non-int answer is reported as InvalidAnswerType.
			if ( ! ( filter.Answer.Answer is int ) ) return ABStatus.InvalidAnswerType;
			
			int idx = filter.Answer.GetInt();

			// The index comes from the questionnaire, so a value at or past Count is reported as
			// NotFound instead of indexing past the results.
			if ( idx >= results.Count ) return ABStatus.NotFound;
			
			result = results[idx];
			
			return this.GetPriceListExistsIn( next, out pl, out existsIn );
		}
		
		/// <summary>
		/// Turns the final Sources pair into a list and the ExistsIn value that counts as present
		/// in it, besides Both. PriceList gives Source and SourcesThruTarget gives Target. A pair
		/// after it, or any other answer ID, is NotHandled.
		/// </summary>
		private ABStatus GetPriceListExistsIn( ABPair filter, out PriceList pl, out PLCompareExistsIn existsIn )
		{
			pl		= null;
			existsIn = PLCompareExistsIn.Both;

			ABPair next = filter.Next;
			if ( next != null ) return ABStatus.NotHandled;
			
			if ( (ABID)filter.Question.QuestionID != ABID.Sources ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			
			switch ( filter.AnswerID )
			{
				case (int)ABID.PriceList:
					pl = _info.Source;
					existsIn = PLCompareExistsIn.Source;
					break;

				case (int)ABID.SourcesThruTarget:
					pl = _info.Target;
					existsIn = PLCompareExistsIn.Target;
					break;

				default:
					return ABStatus.NotHandled;
			}
			
			return ABStatus.OK;
		}

		/// <summary>
		/// Enumeration counterpart of GetValue. Item and component filters go to the helpers
		/// together with the shared _abEnum. A compare pair followed by a Burdens or
		/// SupportingEvents pair lists the indices of one result list, and a Sources answer is
		/// NotHandled here.
		/// </summary>
		protected override ABStatus GetNextValue( [NotNullAttribute] ABPair filter )
		{
			if ( filter.AnswerID == (int)ABID.CompareComponentsFilter )
			{
				return this.CompareComponentsAB.GetNextValue( filter, _question, this._abEnum, out _answer );
			}
			else if ( filter.AnswerID == (int)ABID.CompareItemsFilter )
			{
				return this.CompareItemsAB.GetNextValue( filter, _question, this._abEnum, out _answer );
			}

			if ( (ABID)filter.Question.QuestionID != ABID.ABPLCompareQ ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;

			ABPair next = filter.Next;
			// Without a category pair after the compare pair there is nothing to enumerate, so
			// this is IncompleteFilter rather than an error.
			if ( next == null )	return ABStatus.IncompleteFilter;
			
			switch( filter.AnswerID )
			{
				case (int)ABID.Burdens:
					return GetNextValueFromBurdenTaxes( filter.Next );
					
				case (int)ABID.SupportingEvents:
					return GetNextValueFromSptEvents( filter.Next );
					
				default:
					return ABStatus.NotHandled;
			}
		}
		
		/// <summary>
		/// The category pair must be the last one and the question asked must be ABPLCompareA. The
		/// values enumerated are therefore indices that a later GetValue chain can use in its index
		/// pair.
		/// </summary>
		private ABStatus GetNextValueFromBurdenTaxes( ABPair filter )
		{
			if ( (ABID)filter.Question.QuestionID != ABID.Burdens ) return ABStatus.NotHandled; // this code does not depend upon a parameter on the probe.
			
			ABPair next = filter.Next;
			if ( next != null ) return ABStatus.NotHandled; // so far the next parameter of burden taxes does not exist;
			
			if ( this.QuestionID != ABID.ABPLCompareA ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			
			switch( filter.AnswerID )
			{
				case (int)ABID.BurdensLabor:
					return GetNextValueFromResultsBase( this.BurdenResults.LaborBurdenResults );
					
				case (int)ABID.BurdensWorkersCompWC:
					return GetNextValueFromResultsBase( this.BurdenResults.WorkersCompResults );
					
				case (int)ABID.BurdensFringeBen:
					return GetNextValueFromResultsBase( this.BurdenResults.FringeBenefitsResults );
					
				case (int)ABID.BurdensGenLiability:
					return GetNextValueFromResultsBase( this.BurdenResults.GeneralLiabilityResults );
					
				default:
					return ABStatus.NotHandled;
			}
		}
		
		/// <summary>
		/// Same checks as the burden version; the "L", "M" or "E" string picks the result list.
		/// </summary>
		private ABStatus GetNextValueFromSptEvents( ABPair filter )
		{
			if ( (ABID)filter.Question.QuestionID != ABID.SupportingEvents ) return ABStatus.NotHandled;
			
			ABPair next = filter.Next;
			if ( next != null ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;
			
			if ( this.QuestionID != ABID.ABPLCompareA ) return ABStatus.NotHandled; // not value to put to the answer, because it is the question parameter;

			String sType = (String) filter.Answer.GetString();
			switch( sType )
			{
				case "L":
					return GetNextValueFromResultsBase( this.SupEvtResults.LaborSupportingEventResults );
					
				case "M":
					return GetNextValueFromResultsBase( this.SupEvtResults.MaterialSupportingEventResults );
					
				case "E":
					return GetNextValueFromResultsBase( this.SupEvtResults.EquipmentSupportingEventResults );
					
				default:
					return ABStatus.NotHandled;
			}
		}
		
		private ABStatus GetNextValueFromResultsBase( PLCompareResultsBase results )
		{
			// ItemNum walks the results from 0. Once it reaches Count the enumeration stops with
			// EndOfList; for 3 results the answers are 0, 1 and 2.
			if ( _abEnum.ItemNum >= results.Count ) return ABStatus.EndOfList;
			// The answer is the current position itself, not the result at that position.
			_answer = _abEnum.ItemNum;
			
			return ABStatus.OK;
		}
	}
}
