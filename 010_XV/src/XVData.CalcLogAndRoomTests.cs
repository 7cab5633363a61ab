/*
 * Gathers price-list items for a secondary occupancy, writes a readable calculation log and
 * evaluates room condition strings for XVData. The gather method runs a fixed sequence of per-area
 * gatherers into one PLItemArray and stops at the first one that fails. Every logging helper
 * builds text and passes it to LogCalcResult, which is the only method here that appends to the
 * shared _calcResults buffer, so its gate controls all logging. Room conditions are split into OR
 * groups and '&'-separated parts, each part goes to TestRoomPart, and the percents of passing
 * parts are multiplied together. TestRoomVar and TestRoomVarSharedResidentialAndMH each compare
 * one variable tag and its expression against properties of an XVRoomDoc.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using XV;

namespace XV
{
	public abstract partial class XVData
	{
        /// <summary>
        /// This function get and extract items for secondary occupancy.
        /// </summary>
        /// <param name="calcInputData">Calculation input data.</param>
        /// <param name="plItems">The items gathered.</param>
        /// <param name="secondaryOccupancyTag">The tag of secondary occupancy.</param>
        /// <param name="secondaryOccupancyAttached">Whether secondary occupancy is attached.</param>
        /// <param name="secondaryOccuapncyFloorSystemApplies">Whether the floor system applies to secondary occupancy.</param>
        /// <returns>Returns the value if its success to get and extract items for secondary occupancy.</returns>
        protected bool GatherAndExtractItemsForSecondaryOccupancy(ABSymbolTree3Doc calcInputData, PLItemArray plItems, string secondaryOccupancyTag, bool secondaryOccupancyAttached, bool secondaryOccuapncyFloorSystemApplies)
        {
            // Commercial square-footage jobs take a separate path: only the square-footage
            // gatherer runs and its result is returned, so none of the per-area steps below are
            // reached.
            if(IsCommercial && IsSquareFootageUse())
                return GatherAndExtractItemsForSquareFootageUse(calcInputData, plItems);

            // Every step adds to the same plItems, and a false result ends the whole gather at
            // once. Items from earlier steps stay in plItems and later steps never run. The order
            // below is the order in which items are added.
            if (!GatherAndExtractItemsForSecondaryOccupancyFoundation(calcInputData, plItems, secondaryOccupancyTag, secondaryOccupancyAttached))
                return false;

            if (!GatherAndExtractItemsForSecondaryOccupancySupportingWalls(calcInputData, plItems, secondaryOccupancyAttached))
                return false;

            // Interior wall systems are gathered only for commercial jobs, so residential jobs go
            // straight from supporting walls to exterior finish.
            if(IsCommercial)
                if (!GatherAndExtractItemsForSecondaryOccupancyInteriorWallSystems(calcInputData, plItems))
                    return false;

            if (!GatherAndExtractItemsForSecondaryOccupancyExteriorWallFinish(calcInputData, plItems, secondaryOccupancyAttached))
                return false;

			if (!GatherAndExtractItemsForSecondaryOccupancyRoofCovering			( calcInputData, plItems, secondaryOccupancyAttached))
				return false;

			if (!GatherAndExtractItemsForSecondaryOccupancyRoofStructure( calcInputData, plItems, secondaryOccupancyAttached))
				return false;

            // Only the floor-system step receives the floor-system-applies flag. The steps after
            // it take the occupancy tag instead of the attached flag.
            if (!GatherAndExtractItemsForSecondaryOccupancyFloorSystem(calcInputData, plItems, secondaryOccupancyAttached, secondaryOccuapncyFloorSystemApplies))
                return false;

			if (!GatherAndExtractItemsForSecondaryOccupancyAllDefaultItems( calcInputData, plItems, secondaryOccupancyTag))
				return false;

			if (!GatherAndExtractItemsForSecondaryOccupancyCommonFeatures(calcInputData, plItems, secondaryOccupancyTag))
				return false;

			if (!GatherAndExtractItemsForSecondaryOccupancySystems( calcInputData, plItems, secondaryOccupancyTag))
				return false;
            
            // Balconies, like interior walls, are gathered only for commercial jobs, and this is
            // the last step.
            if(IsCommercial)
                if (!GatherAndExtractItemsForSecondaryOccupancyBalconies(calcInputData, plItems, secondaryOccupancyTag))
                    return false;

            // Reached only when every step that ran returned true.
            return true;
        }

        /// <summary>
        /// Appends one formatted line to _calcResults. Logging is always on for EldaVio builds.
        /// Other builds log only when __debug.txt exists under the local data path or
        /// DebugMode.LogXVCalc is set.
        /// </summary>
        protected void LogCalcResult(string resultFmt, params object[] args)
        {
            // Outside those builds, the File.Exists check runs on every call. Either the debug
            // file or the flag is enough to let the line through.
            if (!BuildType.IsEldaVio)
            {
                string debugFileName = Paths.LocalDataPath;
                debugFileName = System.IO.Path.Combine(debugFileName, "__debug.txt");
                if (!File.Exists(debugFileName) && !DebugMode.LogXVCalc)
                    return;
            }

            // A null or empty format writes only the newline, so LogCalcResult("") gives a blank
            // line. Formatting uses the en-US culture, so decimals use a period whatever the
            // machine settings.
            if (!string.IsNullOrEmpty(resultFmt))
            {
                _calcResults.Append(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, resultFmt, args));
            }

            // Every call ends its entry with one "\n", so text that already ends in its own
            // newline gets an extra line break.
            _calcResults.Append("\n");
        }

        /// <summary>
        /// Builds one block of text from the four balcony collections and logs it, then a blank
        /// line. A collection with at least one entry adds a tab-indented heading and one
        /// double-tab line per entry. An empty collection adds nothing.
        /// </summary>
        protected void LogCalcResultForBalconies(XVBalconiesDoc balconies, string balconiesstring)
        {
            XVBalconyInfosDoc infos = balconies.Infos;
            XVBalconyBuiltInBenchesDoc benches = balconies.BuiltInBenches;
            XVBalconyStaircasesDoc staircases = balconies.Staircases;
            XVBalconyOthersDoc others = balconies.Others;

            XVBalconyInfoDoc info;
            // GetFirst fills info and reports whether there is an entry. GetNext advances the same
            // variable, so the do-while handles the first entry before it asks for the next.
            if (infos.GetFirst(out info))
            {
                string infostr = "\tBalcony Infos =\n";

                do
                {
                    double numvalue = info.Value;
                    string materialdesc = info.MaterialDesc;
                    string railingdesc = info.RailingDesc;
                    string sizedesc = info.SizeDesc;

                    string resultinfo = "\t\t";
                    // Each info line holds the value, material, railing and size, separated by
                    // single spaces. For example, value 2 starts the line with "\t\t2 ".
                    resultinfo += numvalue;
                    resultinfo += " ";
                    resultinfo += materialdesc;
                    resultinfo += " ";
                    resultinfo += railingdesc;
                    resultinfo += " ";
                    resultinfo += sizedesc;
                    resultinfo += "\n";

                    infostr += resultinfo;
                }
                while (infos.GetNext(ref info));

                // balconiesstring is the method's own copy of the caller's string. The text
                // gathered here is logged below and does not reach the caller.
                balconiesstring += infostr;
            }

            XVBalconyBuiltInBenchDoc benchdoc;
            if (benches.GetFirst(out benchdoc))
            {
                string infostr = "\tBalcony Benches =\n";

                do
                {
                    double numvalue = benchdoc.Value;
                    string desc = benchdoc.Desc;

                    // Benches, staircases and others share a shorter line of value, a space and
                    // the description.
                    string resultinfo = "\t\t";
                    resultinfo += numvalue;
                    resultinfo += " ";
                    resultinfo += desc;
                    resultinfo += "\n";

                    infostr += resultinfo;
                }
                while (benches.GetNext(ref benchdoc));

                balconiesstring += infostr;
            }

            XVBalconyStaircaseDoc staircasedoc;
            if (staircases.GetFirst(out staircasedoc))
            {
                string infostr = "\tBalcony Staircases =\n";

                do
                {
                    double numvalue = staircasedoc.Value;
                    string desc = staircasedoc.Desc;

                    string resultinfo = "\t\t";
                    resultinfo += numvalue;
                    resultinfo += " ";
                    resultinfo += desc;
                    resultinfo += "\n";

                    infostr += resultinfo;
                }
                while (staircases.GetNext(ref staircasedoc));

                balconiesstring += infostr;
            }

            XVBalconyOtherDoc otherdoc;
            if (others.GetFirst(out otherdoc))
            {
                string infostr = "\tBalcony Others =\n";

                do
                {
                    double numvalue = otherdoc.Value;
                    string desc = otherdoc.Desc;

                    string resultinfo = "\t\t";
                    resultinfo += numvalue;
                    resultinfo += " ";
                    resultinfo += desc;
                    resultinfo += "\n";

                    infostr += resultinfo;
                }
                while (others.GetNext(ref otherdoc));

                balconiesstring += infostr;
            }
            // The whole block is passed to LogCalcResult as its format string, and the empty call
            // after it adds a blank separator line.
            LogCalcResult(balconiesstring);
            LogCalcResult("");
        }

        /// <summary>
        /// Logs desc followed by a comma-separated list of the descriptions of the section's
        /// questions whose answer, read as an integer, is above zero.
        /// </summary>
        protected void LogCalcResultForGlobal(int section, string sectionTag, string desc)
        {
            string globalQuests = "";
            Questions quests = GetQuestions(section);
            // Answers come from the project's XpertVars tree. EstData must be a ProjectDoc, or the
            // cast throws InvalidCastException.
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;

            // CreateSectionFilter fills where with the section tag, and the loop reuses that
            // filter for every question lookup.
            ABPairSet where = new ABPairSet();

            int questionSize = quests.Count;

            CreateSectionFilter(where, sectionTag);

            for (int i = 0; i < questionSize; i++)
            {
                var question = quests[i];
                string questTag = question.Tag;
                string questDesc = question.Desc;

                // Each answer is looked up by the question's tag under the section filter and then
                // read back from the pair.
                ABPair pair = new ABPair(questTag, 0.0);
                inputData.GetAnswer(where, pair);

                int value = pair.Answer.GetInt();

                // Zero and negative answers are skipped.
                if (value > 0)
                {
                    // For the "BGL" question the count goes in front of the description, so an
                    // answer of 2 gives "2 " followed by the description. Other questions show
                    // only their description.
                    if (string.Equals(questTag, "BGL"))
                    {
                        //Add # to the beginning
                        questDesc = string.Format("{0} {1}", value, questDesc);
                    }

                    // ", " goes before every entry except the first, so two answers A and B give
                    // "A, B" with no trailing comma.
                    if (!string.IsNullOrEmpty(globalQuests))
                    {
                        //Add comma
                        char seperatorChar = ',';
                        globalQuests = string.Format("{0}{1} ", globalQuests, seperatorChar);
                    }

                    globalQuests = globalQuests + questDesc;
                }
            }

            var logmsg = desc;
            logmsg += globalQuests;
            LogCalcResult(logmsg);
        }

        /// <summary>
        /// Shorthand that logs the section with each value labelled as a percent.
        /// </summary>
        protected void LogCalcResultForQuestionSection(int section, string sectionTag, string desc)
        {
            LogCalcResultForQuestionSection(section, sectionTag, desc, true);
        }

        /// <summary>
        /// Logs desc followed by each question in the section whose answer, read as a double, is
        /// above zero. Each entry shows the value, an optional "percent" word and the description.
        /// </summary>
        protected void LogCalcResultForQuestionSection(int section, string sectionTag, string desc, bool isPercent)
        {
            Questions quests = GetQuestions(section, true);
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;

            ABPairSet where = new ABPairSet();

            int questionSize = quests.Count;

            CreateSectionFilter(where, sectionTag);

            string questions = "";
            List<string> strList = new List<string>();
            for (int i = 0; i < questionSize; i++)
            {
                Question quest = quests[i];
                string questTag = quest.Tag;
                string questDesc = quest.Desc;

                ABPair pair = new ABPair(questTag, 0.0);
                inputData.GetAnswer(where, pair);

                double value = pair.Answer.GetDouble();

                if (value > 0)
                {
                    // Values print with the en-US culture, so 12.5 prints as "12.5", and with
                    // isPercent the entry reads "12.5 percent " followed by the description.
                    string valstr = value.ToString(SysLang.CULTURE_INFO_ENGLISH_US);

                    strList.Add(valstr + (isPercent ? " percent " : " ") + questDesc);
                }
            }
            // Entries are joined with ", ", except that the last one is joined with " and ". One
            // entry stands alone, two give "a and b", and three give "a, b and c". An empty list
            // leaves only desc in the message.
            int count = strList.Count;
            for (int i = 0; i < count; i++)
            {
                if (i == 0)
                    questions = strList[i];
                else if (i != count - 1)
                    questions = questions + ", " + strList[i];
                else
                    questions = questions + " and " + strList[i];
            }

            var logmsg = desc;
            logmsg += questions;
            LogCalcResult(logmsg);
        }
        
        /// <summary>
        /// Logs the header, then one line per item in the form tag = percent, each on a new line
        /// indented by fifteen spaces.
        /// </summary>
        protected void LogCalcResultForSecondaryOccupancyQuestionSection(XVQuestionSectionItemsInfoDoc items, string header)
        {
            string logmsg = header;
            // A single item document is created and reused. GetFirst fills it, and GetNext is
            // given that same object both as the current entry and as the one to fill.
            XVQuestionSectionItemInfoDoc item = items.CreateItemInfoDoc();
            if (items.GetFirst(item))
            { 
                do
                {
                    // The en-US culture keeps the percent's decimal point fixed. When the
                    // collection is empty, only the header is logged.
                    logmsg = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "{0}\n               {1} = {2}", logmsg, item.Tag, item.Percent);
                }
                while(items.GetNext(item, item));
            }
            LogCalcResult(logmsg);
        }

        #region XV parameters

        /// <summary>
        /// Logs str followed by the seconds between startTime and now, with three decimals.
        /// </summary>
        protected void LogTimeResult(string str, XWDateTime startTime)
        {
            XWDateTime endTime = new XWDateTime(true);

            // Each time becomes milliseconds since midnight, built from its hour, minute, second
            // and millisecond, and the date is not used. Example: start 10:15:02.250 gives
            // 36,902,250 and end 10:15:04.000 gives 36,904,000, so the 1,750 ms difference logs as
            // 1.750.
            int endMiliSec = (endTime.Millisecond + endTime.Second * 1000 + endTime.Minute * 60 * 1000 + endTime.Hour * 60 * 60 * 1000);
            int startMiliSec = (startTime.Millisecond + startTime.Second * 1000 + startTime.Minute * 60 * 1000 + startTime.Hour * 60 * 60 * 1000);

            double sec = (endMiliSec - startMiliSec) / 1000.0;

            // str becomes part of the format string, and LogCalcResult inserts the seconds through
            // the {0:F3} placeholder.
            var logmsg = str + "{0:F3}";
            LogCalcResult(logmsg, sec);
        }

        #region Label logging

        protected void LogPLItemString(PLItem plItem)
        {
            LogPLItemString(plItem, false);
        }

        protected void LogPLItemString(PLItem plItem, bool isRoomItem)
        {
            LogPLItemString(plItem, 0, isRoomItem);
        }

        /// <summary>
        /// Writes one line for a price-list item: indentation, then category, selection and action.
        /// Next comes either quantity and price, or the calculation text and quantity. Labor factor
        /// and alternate labor code follow when they are present.
        /// </summary>
        protected void LogPLItemString(PLItem plItem, double price, bool isRoomItem)
        {
            // Room items are indented twelve spaces and other items four, so room items nest under
            // the others in the log.
            string heading = (isRoomItem ? "            " : "    ");

            string Labelstr = string.Format("{0}{1} {2} {3}", heading, plItem.Cat, plItem.Sel, plItem.Act);
            // A price of zero, which both shorter overloads pass, selects the calculation form
            // instead of the price form.
            bool isPriceAvailable = (price > 0);

            // Example: quantity 3 and price 12.5 add " Q = 3.00 P = 12.50".
            if (isPriceAvailable)
            {
                string quantityStr = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " Q = {0:F2}", plItem.Qty);
                Labelstr += quantityStr;

                var priceStr = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " P = {0:F2}", price);

                Labelstr += priceStr;
            }
            else
            {
                // Without a price, the calculation text, if any, comes before the quantity. With
                // no text and quantity 3 this adds " = 3.00".
                Labelstr += (string.IsNullOrEmpty(plItem.Calc) ? "" : (" " + plItem.Calc));
                string quantityStr = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " = {0:F2}", plItem.Qty);
                Labelstr += quantityStr;
            }

            // Labor factor and alternate labor code are added only when set, in that order, after
            // either form.
            if (plItem.LaborFactor > 0)
            {
                string laborFactorStr = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " (Labor Factor = {0:F2})", plItem.LaborFactor);

                Labelstr += laborFactorStr;
            }

            if (!string.IsNullOrEmpty(plItem.AltLaborCode))
            {
                string altgrpStr = string.Format(" (Alt Labor Code = {0})", plItem.AltLaborCode);

                Labelstr += altgrpStr;
            }

            LogCalcResult(Labelstr);
        }

        #endregion Label Logging
        #endregion XV parameters
        #region Placeholders

		/// <summary>
		/// "ALL" always excludes without evaluation. Any other value goes to TestConditional with
		/// include starting as false, and only its return value is used.
		/// </summary>
		public virtual bool TestForExclude	( string value )	
		{
			if ( value == "ALL" )
				return true ;

			bool	include	= false	;
			return TestConditional	( value, ref include )	;
		}

		/// <summary>
		/// Works like TestForExclude, except that include starts as true before TestConditional
		/// runs. "ALL" includes without evaluation.
		/// </summary>
		public virtual bool TestForInclude	( string value )	
		{
			if ( value == "ALL" )
				return true ;

			bool	include	= true	;
			return TestConditional	( value, ref include )	;
		}

		#region Room Tests
		/// <summary>
		/// Returns true when any OR group of cond passes, and sets percentage to the product of
		/// that group's part percents, scaled to 100. Parts are tested with no room and size 0.
		/// </summary>
		protected bool TestAggregateRoomConditional	( string cond, ref double percentage, ABSymbolTree3Doc pInputData )	
		{
			// percentage is reset to 100 here and again at the start of each OR group, so a group
			// that fails partway leaves no partial product behind.
			percentage						= 100		;

			List<string> orPiece			= GetOrPieces(cond)	;
			
			//	For each OR
			int numOrPieces					= orPiece.Count	;
			for ( int orNum = 0 ; orNum < numOrPieces ; orNum ++ ) 
			{
				percentage			= 100							;
				bool		found	= true							;
				string		str		= orPiece[orNum]				;
				int			ampPos	= 0								;
				double		ipercent	= 0						;
				
				//	For each AND
				int			pos		;
				// Each '&' ends one part, and ampPos moves past it so the next search starts after
				// the separator. "&&" or a leading '&' produces an empty part, which is passed to
				// TestRoomPart as it is.
				while( ( pos = str.IndexOf( '&', ampPos ) ) != -1 )
				{
					string andPiece	= str.Substring( ampPos, pos - ampPos )	;
					if ( ! TestRoomPart( null, 0, andPiece, ref ipercent, pInputData ) )
					{
						found	= false;
						break	;
					}

					// Percents combine by multiplication. Parts that report 50 and 80 give
					// 100*50/100 = 50, then 50*80/100 = 40.
					percentage	= ( percentage * ipercent ) / 100	;

					ampPos		= pos + 1							;
				}
				
				//	The last item or only one item.
				if ( found )
				{
					// The final part is the text after the last '&', or the whole group when it
					// has none. The group succeeds only if this part passes too.
					string andPiece2	= str.Substring( ampPos )	;
					if ( TestRoomPart( null, 0, andPiece2, ref ipercent, pInputData ) )
					{
						percentage	= ( percentage * ipercent ) / 100	;
						// The first passing group decides the result, and later groups are not
						// tested.
						return true									;
					}
				}
			}

			// When no group passes, the result is false and percentage keeps whatever the last
			// group multiplied before its failing part.
			return false;
		}

		/// <summary>
		/// Uses the same OR/AND evaluation as TestAggregateRoomConditional, but for one room and
		/// its size. pLastFailedCond names a part text that counts as failed without being tested.
		/// </summary>
		protected bool TestRoomConditional( XVRoomDoc pRoom, int roomSize, string cond, ref double percentage, ABSymbolTree3Doc pInputData, string pLastFailedCond )
		{
            percentage = 100;

			List<string> orPiece = GetOrPieces(cond) ;
			
			//	For each OR
			int numOrPieces		 = orPiece.Count	 ;
			for( int orNum = 0 ; orNum < numOrPieces ; orNum ++ ) 
			{
				bool		found		= true						;
				string		str			= orPiece[ orNum ] ;
				percentage				= 100							;
				// Look for AND
				int			ampPos		= 0								;
				double		ipercent	= 0								;
				
				//	For each AND
				int			pos			;

				while( ( pos = str.IndexOf( '&', ampPos ) ) != -1 )
				{
					string	andPiece = str.Substring( ampPos, pos - ampPos );
					// A part equal to pLastFailedCond fails its group at once, and TestRoomPart is
					// not called. When pLastFailedCond is null this check is off.
					if ( pLastFailedCond != null && pLastFailedCond == andPiece )
					{
						found = false;
						break;
					}

					if ( ! TestRoomPart( pRoom, roomSize, andPiece, ref ipercent, pInputData ) )
					{
						// pLastFailedCond is a string parameter, so recording the failing part
						// here updates the method's own copy. Later OR groups in this same call
						// then compare against it.
						if ( pLastFailedCond != null )
						{
							pLastFailedCond = andPiece;
						}

						found = false;
						break;
					}

					percentage = ( percentage * ipercent ) / 100 ;

					ampPos = pos + 1;
				}
				
				//	The last item or only one item.
				if ( found )
				{
					string andPiece2 = str.Substring( ampPos );
					if ( pLastFailedCond != null && pLastFailedCond == andPiece2 )
					{
						found = false;
					}
					if( found ) 
					{
						if ( TestRoomPart( pRoom, roomSize, andPiece2, ref ipercent, pInputData ) )
						{
							percentage = ( percentage * ipercent ) / 100 ;
							return true;
						}
						if ( pLastFailedCond != null )
						{
							pLastFailedCond = andPiece2;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Passes no input data and no failed-part text, so every part is tested.
		/// </summary>
		protected bool TestRoomConditional( XVRoomDoc pRoom, int roomSize, string cond, ref double percentage )	
		{
			return TestRoomConditional( pRoom, roomSize, cond, ref percentage, null, null );
		}

		#endregion Room Tests
		// Tests a variable. If the test applies, result will be set to passed. The
		// function returns false if an error occurs
		protected virtual bool TestRoomVar( XVRoomDoc pRoom, int roomSize, string var, ref string expr, ref bool result )
		{
			// result starts false, so any branch that returns without setting it reports no match.
			// The return value means the variable was handled, not that it matched.
			result = false;
			switch( var )
			{
				// "PASS" matches only the expression "3". Any other expression breaks out, and the
				// method returns false.
				case "PASS":
					if ( expr == "3" ) {
						result = true;
						return true;
					}
					break;
				case "RT":
				{
					// For these four room types, the expression "BTH" matches at once. For these
					// types with any other expression, and for all other types, control continues
					// to the lookup below.
					GroupingType type = pRoom.Type;
					switch( type ) 
					{
						case GroupingType.Bed:
						case GroupingType.BonusRoom:
						case GroupingType.WorkRoom:
						case GroupingType.FamilyRoom:
						{
							if ( expr == "BTH" ) 
							{
								result = true;
								return true;
							}
							break;
						}
					}
					// The expression must be a known room type tag or "BTH", otherwise an error
					// box is shown and false is returned. "BTH" on any other room type reaches the
					// comparison with typeMap -1 and does not match.
					int			typeMap		= RoomTypeIHValues.LookupTag( expr )	;
					if ( ( typeMap == -1 ) && expr != "BTH" ){
						OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER( expr, var ) )	;
						return false																;
					}
					// The comparison runs only for types that IsAllowedGrpType accepts. For other
					// types result stays false, but the method still returns true.
					if ( IsAllowedGrpType( ( int ) type ) ) 
					{
						result = ( int ) type == typeMap					;
					}
					return true;
				}
				case "RS":
				{
					// Size tags are looked up in the room's own size table, and the index found is
					// compared with roomSize.
					int			sizeMap		= pRoom.RoomSizeValues.LookupTag( expr );
					if ( sizeMap == -1 ){
						OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER( expr, var ) )	;
						return false																;
					}

					result = sizeMap == roomSize;
					return true;
				}
				// "RQ" is accepted but never matches, because result stays false.
				case "RQ":
					return true;
				case "RQP":
				{
					// Matches when the room's quality points lie within the parsed range, both
					// ends included. With min 10 and max 20, the values 10, 15.5 and 20 all match.
					int min, max, pos=0;
					double points = pRoom.RoomQualityPoints;
					ParseIntegerRange( out min, out max, ref pos, ref expr );
					result = ((points >= min) && (points <= max));
					return true;
				}
			}
			// A variable with no case here returns false, and result stays false.
			return false;
		}

        /// <summary>
        /// Handles a shared set of room variable tags. processed is false only when var matches
        /// none of the cases, and then the return value and result are both false.
        /// </summary>
        protected bool TestRoomVarSharedResidentialAndMH([NotNull]XVRoomDoc pRoom, int roomSize, string var, ref string expr, out bool result, out bool processed)
        {
            result = false;
            processed = true;

            switch (var)
            {
                case "BOP":
                {
                    // "TRUE" matches a set flag and "FALSE" a cleared one. Any other expression
                    // leaves result false but still returns true.
                    bool value = pRoom.BuiltOverPool;
                    if (string.Equals(expr, "TRUE"))
                    {
                        result = value;
                    }
                    else if (string.Equals(expr, "FALSE"))
                    {
                        result = !value;
                    }
                    return true;
                }
                case "COV":
                {
                    int start, end, pos = 0;
                    // The range cases share one pattern: the expression is parsed into start and
                    // end, and it matches when the room value lies between them, both ends
                    // included. Start 1 and end 3 match 1, 2 and 3, but not 0 or 4.
                    ParseIntegerRange(out start, out end, ref pos, ref expr);
                    int value = pRoom.Covered;
                    if ((value >= start) && (value <= end))
                    {
                        result = true;
                    }
                    return true;
                }
                // This case label is the AGR_DIM_BY_DH constant rather than a literal, and it is
                // compared against the room's deck height.
                case XVData.AGR_DIM_BY_DH:
                {
                    int start, end, pos = 0;
                    ParseIntegerRange(out start, out end, ref pos, ref expr);
                    int value = pRoom.DeckHeight;
                    if ((value >= start) && (value <= end))
                    {
                        result = true;
                    }
                    return true;
                }
                case "DL":
                {
                    int start, end, pos = 0;
                    ParseIntegerRange(out start, out end, ref pos, ref expr);
                    int value = pRoom.DeckLevels;
                    if ((value >= start) && (value <= end))
                    {
                        result = true;
                    }
                    return true;
                }
                case "DS":
                {
                    // The lookup only checks that the tag is a known deck shape. The match itself
                    // compares the expression text with the room's DeckShape string.
                    int deckShapeMap = DeckShapeValues.LookupTag(expr);
                    if (deckShapeMap == -1)
                    {
                        OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                        // processed stays true here, so an unknown value counts as handled but
                        // failed, unlike a variable with no case.
                        processed = true;
                        return false;
                    }
                    result = (expr == pRoom.DeckShape);
                    return true;
                }
                case "ENC":
                {
                    int start, end, pos = 0;
                    ParseIntegerRange(out start, out end, ref pos, ref expr);
                    int value = pRoom.Enclosed;
                    if ((value >= start) && (value <= end))
                    {
                        result = true;
                    }
                    return true;
                }
                case "GST":
                {
                    // Garage subtype works the same way: it is checked against
                    // GarageSubTypeValues, then compared as text with the room's GarageSubtype.
                    int garageSubTypeMap = GarageSubTypeValues.LookupTag(expr);
                    if (garageSubTypeMap == -1)
                    {
                        OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                        processed = true;
                        return false;
                    }
                    result = (expr == pRoom.GarageSubtype);
                    return true;
                }
                case "HEAT":
                {
                    bool value = pRoom.Heated;
                    if (string.Equals(expr, "TRUE"))
                    {
                        result = value;
                    }
                    else if (string.Equals(expr, "FALSE"))
                    {
                        result = !value;
                    }
                    return true;
                }
                case "LH":
                {
                    int start, end, pos = 0;
                    ParseIntegerRange(out start, out end, ref pos, ref expr);
                    int value = pRoom.LanaiHeight;
                    if ((value >= start) && (value <= end))
                    {
                        result = true;
                    }
                    return true;
                }
                case "NCW":
                {
                    int start, end, pos = 0;
                    ParseIntegerRange(out start, out end, ref pos, ref expr);
                    int value = pRoom.CarportWalls;
                    if ((value >= start) && (value <= end))
                    {
                        result = true;
                    }
                    return true;
                }
                case "OFP":
                {
                    int start, end, pos = 0;
                    ParseIntegerRange(out start, out end, ref pos, ref expr);
                    int value = pRoom.OutdoorFireplaces;
                    if ((value >= start) && (value <= end))
                    {
                        result = true;
                    }
                    return true;
                }
            }

            // Only variables that match none of the cases reach here.
            processed = false;
            return false;
        }

		#endregion Placeholders
	}
}
