/*
 * Works out the quantity of each price-list item for a residential estimate and logs the inputs
 * behind each room's results. CalculateQuantitiesForResidential first runs the shared
 * CalculateQuantities pass, which advances the item index and counts the structure items. It then
 * walks the remaining items room by room. It reloads room data and the shared symbol tree when the
 * room changes, and refreshes the dimension variables when the room size changes, before it
 * evaluates each item's formula. AssignDefaultValue stores a default answer in a room's expert
 * variables, and LogRoomQuestionSection writes a section's positive answers to the calculation
 * log.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Data;

using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

namespace XV
{
	public partial class XVDataRes : XVData
	{
		//////////////////////////////////////////////////////////////////
		//
		//	AssignDefaultValue()
		//
		private void AssignDefaultValue( [NotNull] XVRoomDoc pRoom, string section, string tag, int value )
		{
			// GetQuestionSectionIndex returns -1 for a section name it does not know; in that case
			// an error box is shown and nothing is stored.
			int questionSectionIndex =	GetQuestionSectionIndex( section ) ;
			int curAnswer = 0 ;

			if ( questionSectionIndex == -1 )
			{
				OnShowErrorBox( Ixrerio.Data.XVRes.XVRS.UNKNOWN_QUESTION_SECTION_0_IN_DEFAULT_ROOM_DATA( section ) ) ;
				return ;
			}

			// A value of -1 leaves the stored answer at 0; any other value, including 0, is stored
			// as given.
			if ( value != -1 )
				curAnswer = value ;

			// The default is written only when the section applies to this room and the user has
			// not edited this tag in it, so user edits are never overwritten.
			if ( DoesQuestionSectionApply( questionSectionIndex, pRoom ) &&
				 !pRoom.GetTagEditedForQuestionSection( questionSectionIndex, tag ) )
			{
				// For section index 7 in a kitchen, the default is also skipped once that section
				// has been edited and QualityWizardKitchenCountertopMaterial holds text.
				if ( questionSectionIndex == 7 && pRoom.Type == GroupingType.Kitchen && pRoom.GetQuestionSectionEdited( 7 ) && !string.IsNullOrEmpty( QualityWizardKitchenCountertopMaterial ) )
					return;

				ABPairSet filterPair	= new ABPairSet() ;
				ABPair	questPair		= new ABPair( tag, curAnswer ) ;

				// The answer is saved under a filter built from the section name, which is the
				// same kind of filter the logging code uses to read it back.
				CreateSectionFilter( filterPair, section ) ;
				pRoom.XpertVars.SaveAnswer( filterPair, questPair ) ;
			}
		}


		//////////////////////////////////////////////////////////////////
		//
		//	CalculateQuantitiesForResidential()
		//
		private bool CalculateQuantitiesForResidential( PLItemArray plItems, XVDataResCalc dataCalc, ref string pErrStr )
		{
			// The first pass reads from the start of the list and leaves index on the first item
			// it did not handle; the room loop below resumes from there.
			ResEvalHandlerS sEvalHandler = new ResEvalHandlerS( this, dataCalc ) ;
			int index = 0 ;
			int structureItems = 0 ;
			
			if ( !CalculateQuantities( plItems, sEvalHandler, ref pErrStr, ref index, ref structureItems, false ) )
				return false ;

			// curRoomId starts at 0, so an item whose RoomID is 0 does not trigger a room lookup
			// and uses the blank curRoom. curRoomSize starts at -1, so the first item always loads
			// dimension variables.
			int	roomItems		= 0 ;
			int	curRoomId		= 0 ;
			var	curRoom			= new XVRoomDoc() ;
			int	curRoomSize		= -1 ;

			// All dimension variables start at zero and are filled by FillDimensioningVars for
			// each room size before any formula is evaluated.
			var dimVars = new DimVars
			{
				C = 0.0,
				F = 0.0,
				HH = 0.0,
				PC = 0.0,
				PF = 0.0,
				LL = 0.0,
				LW = 0.0,
				SY = 0.0,
				W = 0.0,
				WC = 0.0,
				SW = 0.0,
				WW = 0.0,
				NumberOfCars = 0,
				NumberOfStories = 0
			};
			// The symbol tree is shared with resEvalHandler, so refilling it on a room change
			// changes what later formulas see.
			var symbolTree3Doc = new ABSymbolTree3Doc() ;
			var resEvalHandler = new ResEvalHandler( this, dataCalc, symbolTree3Doc, dimVars ) ;

			int plItemsCount = plItems.Count ;

			// loop thru all PLItems
			for ( ; index < plItemsCount ; index++ )
			{
				var plItem = plItems[ index ] ;
				
				// Progress text is updated on items 0, 20, 40 and so on, rather than on every
				// item.
				if ( index % 20 == 0 )
				{
					string numberProcessingString = string.Format( "Items = {0}", index ) ;
					OnCalcProgressSetLine2Text( numberProcessingString ) ;
				}

				// get current room
				if ( plItem.RoomID != curRoomId )
				{
					// A room is loaded only when the RoomID differs from the previous item's
					// RoomID, so items are expected to arrive grouped by room. If a room reappears
					// after another room, it is loaded again.
					curRoomId = plItem.RoomID ;
					var room = new XVRoomDoc() ;
					if ( !XVRooms.GetFromID( curRoomId, room ) )
					{
						OnShowErrorBox( XVRS.UNABLE_TO_FIND_ROOM_IN_CALCULATEQUANTITIES ) ;
						return false ;
					}

					LogCalcResult( $"    Room = {room.Desc}" ) ;

					// The found room's data is copied into curRoom, which is reused for every
					// room.
					curRoom.Assign( room ) ;
					resEvalHandler.RoomCount = 1 ;
					// Resetting the size to -1 makes the size check below reload dimensions for
					// the new room even when its size value matches the previous room's.
					curRoomSize = -1 ;

					// The tree is emptied before loading, so symbols from the previous room cannot
					// leak into this room's formulas.
					symbolTree3Doc.Empty() ;
					symbolTree3Doc.Assign( curRoom.XpertVars ) ;
				}

				// fetch new dimVars if room size has changed
				if ( plItem.RoomSize != curRoomSize )
				{
					curRoomSize = plItem.RoomSize ;
					FillDimensioningVars( ref dimVars, dataCalc, curRoom, curRoomSize, ref resEvalHandler );

					LogCalcResult( $"        Size = {curRoom.RoomSizeValues.GetUIName( curRoomSize )}" ) ;
					LogCalcResult( string.Format( SysLang.CULTURE_INFO_ENGLISH_US, "            LL = {0:F2}, WW = {1:F2}, HH = {2:F2}, C = {3:F2}", dimVars.LL, dimVars.WW, dimVars.HH, dimVars.C ) ) ;
					LogCalcResult( string.Format( SysLang.CULTURE_INFO_ENGLISH_US, "            F = {0:F2}, PC = {1:F2}, PF = {2:F2}, LW = {3:F2}", dimVars.F, dimVars.PC, dimVars.PF, dimVars.LW ) ) ;
					LogCalcResult( string.Format( SysLang.CULTURE_INFO_ENGLISH_US, "            SY = {0:F2}, W = {1:F2}, WC = {2:F2}, SW = {3:F2}", dimVars.SY, dimVars.W, dimVars.WC, dimVars.SW ) ) ;
					LogCalcResult( "" ) ;

					GroupingType roomType = curRoom.Type ;

					if ( GroupingRoutines.IsAttachedType( roomType ) )
					{
						LogRoomQuestionSection( curRoom, ResQuestSection.AttachedExteriorWallType, true ) ;
						LogRoomQuestionSection( curRoom, ResQuestSection.AttachedExteriorWallFinish, true ) ;
						LogRoomQuestionSection( curRoom, ResQuestSection.AttachedRoofCovering, true ) ;
					}

					if ( roomType == GroupingType.Garage || roomType == GroupingType.Carport )
					{
						// A carport has no subtype of its own, so the first garage subtype tag is
						// logged for it.
						string garageSubtype	= ( roomType == GroupingType.Garage ) ? curRoom.GarageSubtype : xvDataGarageSubTypeTags[ 0 ] ;
						int livingSpaceAbove	= curRoom.GetVarS32( TAG_LIVING_SPACE_ABOVE ) ;

						LogCalcResult( $"            Subtype = {garageSubtype}" ) ;
						LogCalcResult( $"            Living Space Above = {livingSpaceAbove}" ) ;
						LogCalcResult( "" ) ;

						if ( roomType == GroupingType.Carport )
						{
							LogRoomQuestionSection( curRoom, ResQuestSection.CarportStorage, true ) ;
							LogCalcResult( $"            Number of Carport Walls = {curRoom.CarportWalls}" ) ;
							LogCalcResult( "" ) ;
						}
					}
					else if ( roomType == GroupingType.Deck )
					{
						// The built-in bench answer is read from the section whose tag is at index
						// 27 and defaults to 0 if no answer is found.
						ABPairSet secFilterPair = new ABPairSet();
						ABPair builtInBenchesPair = new ABPair( "BIB", 0 );
						int builtInBenches ;

						CreateSectionFilter( secFilterPair, xvDataQuestSectTags[ 27 ] );
						curRoom.XpertVars.GetAnswer( secFilterPair, builtInBenchesPair ) ;

						builtInBenches = builtInBenchesPair.Answer.GetInt() ;

						LogCalcResult( $"            SF = {curRoom.TotalSF}" ) ;

						LogRoomQuestionSection( curRoom, ResQuestSection.DeckFloorCovering, true ) ;

						LogCalcResult( $"            Percent Covered = {curRoom.Covered}" ) ;
						LogCalcResult( $"            Percent Enclosed = {curRoom.Enclosed}" ) ;
						LogCalcResult( $"            Deck Shape = {curRoom.DeckShape}" ) ;
						LogCalcResult( $"            Deck Height = {curRoom.DeckHeight}" ) ;
						LogCalcResult( $"            Deck Levels = {curRoom.DeckLevels}" ) ;
						LogCalcResult( $"            Built in Benches = {builtInBenches}" ) ;
						LogCalcResult( "" ) ;
					}
					else if ( roomType == GroupingType.Porch )
					{
						LogCalcResult( $"            SF = {curRoom.TotalSF}" ) ;

						LogRoomQuestionSection( curRoom, ResQuestSection.PorchFloorCovering, true ) ;

						LogCalcResult( $"            Percent Covered = {curRoom.Covered}" ) ;
						LogCalcResult( $"            Percent Enclosed = {curRoom.Enclosed}" ) ;
						LogCalcResult( "" ) ;
					}
					else if ( roomType == GroupingType.ScreenedLanai || roomType == GroupingType.Sunroom || roomType == GroupingType.Greenhouse )
					{
						LogCalcResult( $"            SF = {curRoom.TotalSF}" ) ;

						if ( roomType == GroupingType.ScreenedLanai )
						{
							LogCalcResult( $"            Lanai Height = {curRoom.LanaiHeight}" ) ;
							LogCalcResult( $"            Built Over Pool = {curRoom.BuiltOverPool}" ) ;

							LogRoomQuestionSection( curRoom, ResQuestSection.LanaiQuality, false, true ) ;
						}
						else
						{
							if ( curRoom.Heated )
							{
								LogCalcResult( "            Heated = true" ) ;
							}
							else
							{
								LogCalcResult( "            Heated = false" ) ;
							}
						}

						LogCalcResult( "" ) ;
					}
					else if ( roomType == GroupingType.PoolSpa )
					{
						LogCalcResult( $"            SF = {curRoom.TotalSF}" ) ;


						LogRoomQuestionSection( curRoom, ResQuestSection.PoolMaterial, true ) ;


						LogCalcResult( "" ) ;
					}
					else if ( roomType == GroupingType.OutdoorKitchen )
					{
						LogRoomQuestionSection( curRoom, ResQuestSection.OutdoorCountertopMaterial, true ) ;
						LogRoomQuestionSection( curRoom, ResQuestSection.OutdoorAppliances, false ) ;
						LogRoomQuestionSection( curRoom, ResQuestSection.OutdoorFloorCovering, true ) ;

						LogCalcResult( $"            Number of outdoor fireplaces = {curRoom.OutdoorFireplaces}" ) ;
						LogCalcResult( $"            Percent Covered = {curRoom.Covered}" ) ;
						LogCalcResult( $"            Percent Enclosed = {curRoom.Enclosed}" ) ;
						LogCalcResult( "" ) ;
					}
				}

				// calc quantity
				double qty ;
				try
				{
					// The item's formula is evaluated against the current room's symbols and
					// dimension variables.
					qty = ( double ) Evaluator.Calculate( plItem.Calc, resEvalHandler ) ;

				}
				catch ( EvaluatorErrorException )
				{
					// On a failed evaluation, the message is appended to pErrStr if the caller
					// supplied one, and otherwise shown in a box. Either way the whole calculation
					// stops, and the quantities already set on earlier items stay in place.
					string str = string.Format( "Unable to evaluate {0}\n", plItem.Calc ) ;

					if ( pErrStr != null )
					{
						pErrStr = pErrStr + str ;
					}
					else
					{
						OnShowErrorBox( str ) ;
					}
					return false ;
				}


				// round quantity and set into PLItem
				qty = SysMath.Round( qty, 2 ) ;
				// The quantity is rounded to two decimal places and stored on the item even when
				// it is zero or negative.
				plItem.Qty = qty ;

				// if qty is more than zero, we bump our item count
				if ( SysMath.CompareDoubles( qty, 0 ) > 0 )
				{
					// Only positive quantities are logged and counted as room items.
					LogPLItemString( plItem, true ) ;
					roomItems++ ;
				}
			}

			// reset our item count label.
			OnCalcProgressSetLine2Text( "" ) ;

			// debug log some final item counts...
			LogCalcResult( $"Number of Structure items = {structureItems}" ) ;
			LogCalcResult( $"Number of Room items = {roomItems}" ) ;

			return true ;
		}
        #region Logging

        /// <summary>
        /// The shorter overload logs percentages or plain values but never the description-only
        /// form.
        /// </summary>
        private void LogRoomQuestionSection( XVRoomDoc pCurRoom, ResQuestSection questionSection, bool isPercent )
		{
			LogRoomQuestionSection( pCurRoom, questionSection, isPercent, false ) ;
		}

        /// <summary>
        /// Collects each question in the section whose stored answer is above zero, then logs them
        /// in question order. descOnly takes priority over isPercent: with isPercent an answer of
        /// 40 logs as "Section: Desc = 40%", and with descOnly it logs as "Section = Desc".
        /// </summary>
        private void LogRoomQuestionSection(XVRoomDoc pCurRoom, ResQuestSection questionSection, bool isPercent, bool descOnly)
        {
            var questionAnswers = new List<KeyValuePair<string, int>>();

            Questions questions = GetQuestions((int)questionSection);
            ABPairSet secFilterPair = new ABPairSet();

            int numQuestions = questions.Count;

            CreateSectionFilter(secFilterPair, xvDataQuestSectTags[(int)questionSection]);

            for (int i = 0; i < numQuestions; i++)
            {
                string questTag = questions[i].Tag;
                string questDesc = questions[i].Desc;

                // A new filter and answer pair are built for each question, so one question's
                // lookup result is never carried into the next.
                ABPairSet curSecFilterPair = new ABPairSet();
                ABPair curAnsPair = new ABPair(questTag, 0);

                CreateSectionFilter(curSecFilterPair, xvDataQuestSectTags[(int)questionSection]);

                if (pCurRoom.XpertVars.GetAnswer(curSecFilterPair, curAnsPair))
                {
                    int curAns = curAnsPair.Answer.GetInt();

                    // CompareDoubles returns 1 when the answer is greater than zero, so answers of
                    // zero or below are left out of the log.
                    if (SysMath.CompareDoubles(curAns, 0) == 1)
                    {
                        questionAnswers.Add(new KeyValuePair<string, int>(questDesc, curAns));
                    }
                }
            }

            string sectionDesc = GetQuestionSectionDesc((int)questionSection);

            foreach (KeyValuePair<string, int> curAns in questionAnswers)
            {
                if (descOnly)
                {
                    LogCalcResult($"            {sectionDesc} = {curAns.Key}");
                }
                else if (isPercent)
                {
                    LogCalcResult($"            {sectionDesc}: {curAns.Key} = {curAns.Value}%");
                }
                else
                {
                    LogCalcResult($"            {sectionDesc}: {curAns.Key} = {curAns.Value}");
                }
            }
        }
        #endregion
    }
}
