/*
 * Computes a house's quality points from estimate answers, room data and year built, and maps the
 * result onto quality tiers. Most per-feature Calculate methods reset one private points field,
 * derive it from question percentages, feature counts or QualityWizardPointSystem tables, log it
 * when _logCalcResults is set, and then call CalculateTotalQualityPoints so the total is
 * recomputed after every change. CalculateQualityPoints runs CalculateOverallQuality, then rounds
 * _totalQualityPoints up and caps it at 60. AdjustQualityPointsWithinSelectedRange then pulls that
 * total into the band of the chosen StructQuality and stores it in QualityPoints. Alongside this,
 * quality tags are compared and ordered, foundation construction defaults are set from profile and
 * state, and numeric text is evaluated with failures collected for one combined report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;

namespace XV
{
    public partial class XVDataRes : XVData
    {

        #region Class Member Variables

        /// <summary>
        /// Returns the number directly when the text parses as a double, so "12.5" gives 12.5
        /// without touching the evaluator; otherwise the text is evaluated as an expression. A null
        /// result means evaluation failed, and the text is then added to invalidExpressions, if a
        /// collection was given, so HandleInvalidExpressions can report every failure together
        /// afterwards.
        /// </summary>
        private double? EvalExpression(string value, ICollection<string> invalidExpressions)
        {
            double dValue;
            if(SysConvert.StringToDouble(value, out dValue))
            {
                return dValue;
            }
            // The calculator is built once and cached in _dataCalc; TotalSF is copied from
            // UserDefinedTotalSF only when it is created, and later calls here do not update it.
            if(null == _dataCalc)
            {
                _dataCalc = new XVDataResCalc(this){
                    TotalSF = UserDefinedTotalSF
                };
            }
			// A new handler and evaluator are made on each call around the shared cached
			// calculator, with all evaluator flags cleared.
			var eh = new ResEvalHandlerS(this, _dataCalc){ Flags = EvaluatorFlags.NoFlags };
            var xvme = new XVMathEvaluator(eh);
            double? rv = xvme.GetValue(value);
            if(!rv.HasValue)
            {
				// The Contains check keeps the collection free of duplicates, so an expression
				// that fails several times is listed once in the report.
				if(null != invalidExpressions && !invalidExpressions.Contains(value))
				{
					invalidExpressions.Add(value);
				}
            }

            return rv;
        }

		/// <summary>
		/// Lists every failed expression on its own line after the standard prefix. Interactive
		/// builds show the list in an error box; EldaVio builds write it to the calculation log
		/// between blank lines instead.
		/// </summary>
		private void HandleInvalidExpressions(IEnumerable<string> invalidExpressions)
		{
			string prefix = XVRS.UNABLE_TO_EVALUATE_EXPRESSIONS;
			string text = "";
			foreach(var invalidExpression in invalidExpressions)
			{
				// Each failed expression is preceded by a newline, so the first one lands on the
				// line after the prefix; an empty sequence leaves the message as the prefix alone.
				text += '\n' + invalidExpression;
			}
			string msg = prefix + text;
			if(!BuildType.IsEldaVio)
			{
				OnShowErrorBox(msg);
			}
			else
			{
				// The blank entries before and after set the message apart from the surrounding
				// lines in the calculation log.
				LogCalcResult("");
				LogCalcResult(msg);
				LogCalcResult("");
			}
		}

        /// <summary>
        /// Runs the check without forcing, so every comparison below is made but no percentage,
        /// basement value or change notification is written.
        /// </summary>
        public void CheckFoundationConstructionDefault()
        {
            CheckFoundationConstructionDefault(false);
       }

        /// <summary>
        /// Sets foundation construction percentages and PercentBasementFinished to defaults chosen
        /// first by structure profile and then by property state, writing them only when
        /// forceChange is true. The first matching rule wins: profile tag 5 gives 100% "B" with a
        /// fully finished basement; tags 6 or 7 give 50% "B" and 50% "CS", also fully finished;
        /// otherwise the state lists pick the crawl space tag, "CS" or "B" at 100% with no finished
        /// basement.
        /// </summary>
        public void CheckFoundationConstructionDefault(bool forceChange)
        {
            // changeValue simply mirrors forceChange.
            bool changeValue;
            if(forceChange)
                changeValue = true;
            else
                changeValue = false;

			// Profile tag 5 is tested first, so a structure mix that contains it takes this branch
			// even when tags 6 or 7 also have a share.
			if((GetPercentStructType(QualityWizardPointSystem.GetProfileTag(5)) > 0))
			{
				if(GetPercentFoundConstr("B") != 100)
				{
					if(changeValue)
					{
						// Clearing first leaves the new tag as the only foundation percentage;
						// without it, shares held by earlier tags would remain alongside the new
						// one.
						ClearFoundationConstructionPercentages();
						PutPercentFoundConstr("B", 100);
						// Changed and FinalNeedsRefresh are raised after each individual change,
						// so a single call can raise them twice, once for the foundation and once
						// for the basement.
						CommunicationInstance.Changed();
						CommunicationInstance.FinalNeedsRefresh();
					}
				}
				if(PercentBasementFinished != 100)
				{
					if(changeValue)
					{
						PercentBasementFinished = 100;
						CommunicationInstance.Changed();
						CommunicationInstance.FinalNeedsRefresh();
					}
				}
			}
			else if((GetPercentStructType(QualityWizardPointSystem.GetProfileTag(6)) > 0) ||
				(GetPercentStructType(QualityWizardPointSystem.GetProfileTag(7)) > 0))
			{
				// If either share is off, both are reset together, so a 60/40 split becomes 50/50.
				if((GetPercentFoundConstr("B") != 50) ||
					(GetPercentFoundConstr("CS") != 50))
				{
					if(changeValue)
					{
						ClearFoundationConstructionPercentages();
						PutPercentFoundConstr("B", 50);
						PutPercentFoundConstr("CS", 50);
						CommunicationInstance.Changed();
						CommunicationInstance.FinalNeedsRefresh();
					}
				}
				if(PercentBasementFinished != 100)
				{
					if(changeValue)
					{
						PercentBasementFinished = 100;
						CommunicationInstance.Changed();
						CommunicationInstance.FinalNeedsRefresh();
					}
				}
			}
			else
			{
				// The state is compared against two-letter codes with exact, case-sensitive string
				// equality; a null or lowercase value, or a code in neither list, falls through to
				// the final branch.
				string state = GetPropertyState();
				if((state == "GA") ||
					(state == "NC") ||
					(state == "SC") ||
					(state == "VA") ||
					(state == "AL") ||
					(state == "KY") ||
					(state == "MS") ||
					(state == "TN") ||
					(state == "OR") ||
					(state == "WA") ||
					(state == "HI"))
				{
					// States in this first list default to the crawl space tag constant at 100%.
					if(GetPercentFoundConstr(FOUNDATION_TYPE_TAG_CRAWLSPACE) != 100)
					{
						if(changeValue)
						{
							ClearFoundationConstructionPercentages();
							PutPercentFoundConstr(FOUNDATION_TYPE_TAG_CRAWLSPACE, 100);
							CommunicationInstance.Changed();
							CommunicationInstance.FinalNeedsRefresh();
						}
					}
					// Outside profiles 5, 6 and 7 the finished basement share is reset to zero
					// rather than 100.
					if(PercentBasementFinished != 0)
					{
						if(changeValue)
						{
							PercentBasementFinished = 0;
							CommunicationInstance.Changed();
							CommunicationInstance.FinalNeedsRefresh();
						}
					}
				}
				else if((state == "CA") ||
					(state == "FL") ||
					(state == "AR") ||
					(state == "LA") ||
					(state == "OK") ||
					(state == "TX") ||
					(state == "AZ") ||
					(state == "NV") ||
					(state == "NM"))
				{
					// States in this second list default to the "CS" tag at 100%.
					if(GetPercentFoundConstr("CS") != 100)
					{
						if(changeValue)
						{
							ClearFoundationConstructionPercentages();
							PutPercentFoundConstr("CS", 100);
							CommunicationInstance.Changed();
							CommunicationInstance.FinalNeedsRefresh();
						}
					}
					if(PercentBasementFinished != 0)
					{
						if(changeValue)
						{
							PercentBasementFinished = 0;
							CommunicationInstance.Changed();
							CommunicationInstance.FinalNeedsRefresh();
						}
					}
				}
				else
				{
					// Any other state, or none at all, defaults to the "B" tag at 100%.
					if(GetPercentFoundConstr("B") != 100)
					{
						if(changeValue)
						{
							ClearFoundationConstructionPercentages();
							PutPercentFoundConstr("B", 100);
							CommunicationInstance.Changed();
							CommunicationInstance.FinalNeedsRefresh();
						}
					}
					if(PercentBasementFinished != 0)
					{
						if(changeValue)
						{
							PercentBasementFinished = 0;
							CommunicationInstance.Changed();
							CommunicationInstance.FinalNeedsRefresh();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true when the home's quality tier is strictly above the selected one, or when
		/// the selected quality is unknown. Tiers run economy, standard, above average, custom,
		/// premium, and equal tiers return false. Example: selected standard with home custom
		/// returns true, while home standard returns false. A selected premium, minimal finish or
		/// unrecognised tag always returns false.
		/// </summary>
		public bool IsHomeQualityGreaterThanSelectedQuality(string homeQuality, string selectedQuality)
		{
			if(IsUnknownQualityTag(selectedQuality))
			{
				// Everything is okay
				return true;
			}

			if(IsEconomyQualityTag(selectedQuality))
			{
				if(IsStandardQualityTag(homeQuality) ||
					IsAboveAverageQualityTag(homeQuality) ||
					IsCustomQualityTag(homeQuality) ||
					IsPremiumQualityTag(homeQuality))
				{
					// Everything is okay
					return true;
				}
			}
			else if(IsStandardQualityTag(selectedQuality))
			{
				if(IsAboveAverageQualityTag(homeQuality) ||
					IsCustomQualityTag(homeQuality) ||
					IsPremiumQualityTag(homeQuality))
				{
					// Everything is okay
					return true;
				}
			}
			else if(IsAboveAverageQualityTag(selectedQuality))
			{
				if(IsCustomQualityTag(homeQuality) ||
					IsPremiumQualityTag(homeQuality))
				{
					// Everything is okay
					return true;
				}
			}
			else if(IsCustomQualityTag(selectedQuality))
			{
				if(IsPremiumQualityTag(homeQuality))
				{
					// Everything is okay
					return true;
				}
			}
			else if(IsPremiumQualityTag(homeQuality))
			{
				return false;
			}
			return false;
		}

		/// <summary>
		/// Orders quality tags as unknown, minimal finish, economy, standard, above average,
		/// custom, premium, returning 0 for identical strings, 1 when the first ranks higher and -1
		/// otherwise. Example: standard against economy returns 1, and economy against standard
		/// returns -1.
		/// </summary>
		public int CompareQualities(string firstQuality, string secondQuality)
		{
			if(firstQuality == secondQuality)
			{
				return 0;
			}
			// An unknown first tag returns -1 even when the second is also unknown but spelled
			// differently, because only identical strings reach the 0 result above.
			if(IsUnknownQualityTag(firstQuality))
			{
				return -1;
			}

			// Each branch below returns 1 only when the second tag sits in a strictly lower tier;
			// a second tag of the same tier written as a different string, or an unrecognised one,
			// gives -1.
			if(IsMinimalFinishQualityTag(firstQuality))
			{
				if(IsUnknownQualityTag(secondQuality))
				{
					return 1;
				}
				return -1;
			}

			if(IsEconomyQualityTag(firstQuality))
			{
				if(IsUnknownQualityTag(secondQuality) ||
					IsMinimalFinishQualityTag(secondQuality))
				{
					return 1;
				}
				return -1;
			}

			if(IsStandardQualityTag(firstQuality))
			{
				if(IsUnknownQualityTag(secondQuality) ||
					IsMinimalFinishQualityTag(secondQuality) ||
					IsEconomyQualityTag(secondQuality))
				{
					return 1;
				}
				return -1;
			}

			if(IsAboveAverageQualityTag(firstQuality))
			{
				if(IsUnknownQualityTag(secondQuality) ||
					IsMinimalFinishQualityTag(secondQuality) ||
					IsEconomyQualityTag(secondQuality) ||
					IsStandardQualityTag(secondQuality))
				{
					return 1;
				}
				return -1;
			}

			if(IsCustomQualityTag(firstQuality))
			{
				if(IsUnknownQualityTag(secondQuality) ||
					IsMinimalFinishQualityTag(secondQuality) ||
					IsEconomyQualityTag(secondQuality) ||
					IsStandardQualityTag(secondQuality) ||
					IsAboveAverageQualityTag(secondQuality))
				{
					return 1;
				}
				return -1;
			}

			// Premium outranks every other tier, so any non-identical second tag yields 1.
			if(IsPremiumQualityTag(firstQuality))
			{
				return 1;
			}

			// A first tag that matches no tier compares as lower than anything else.
			return -1;
		}

        /// <summary>
        /// Count Quality Points
        /// </summary>
        /// <returns></returns>
        public float CalculateQualityPoints()
        {
			// The heading is logged before the overall quality run, so any entries that run writes
			// appear under it.
			LogCalcResult("");
			LogCalcResult("Calculating Total House Quality Points");
			LogCalcResult("--------------------------------------");
			LogCalcResult("");
            // The overall run gets true as its first argument and the condo flag from IsCondoBWI;
            // the total is then read back from _totalQualityPoints.
            CalculateOverallQuality(true, IsCondoBWI);
			// The total is rounded up to a whole point and capped at 60, with no lower bound
			// applied here. Example: 37.2 becomes 38, and 63.5 becomes 64 and then 60.
			_totalQualityPoints = (float)Math.Ceiling((double)_totalQualityPoints);
			if(_totalQualityPoints > 60)
				_totalQualityPoints = 60;
			return _totalQualityPoints;
        }

		/// <summary>
		/// Forces QualityPoints into the band for the current StructQuality without changing
		/// _totalQualityPoints. A total below the band start becomes the start rounded up, a total
		/// above the band end becomes the end, and a total inside the band is kept unchanged.
		/// </summary>
		public void AdjustQualityPointsWithinSelectedRange()
		{
			double adjustedQualityPoints;
			float structQualityStart;
			float structQualityEnd;
			// Band ends are floored, so the economy band is 0 to 12, "A" 12.1 to 26, "H" 26.1 to
			// 38, "C" 38.1 to 50 and "P" 50.1 to 60. An unmatched StructQuality gives the band 0
			// to 0, which sends every total to 0.
			switch(StructQuality)
			{
			case QUALITY_TAG_ECONOMY:
				// Example: a total of 12.05 under economy lies above the floored end of 12 and is
				// pulled down to 12, while the same total under "A" lies below 12.1 and is raised
				// to 13.
				structQualityStart = 0;
				structQualityEnd = (float)Math.Floor(12.1f);
				break;
			case "A":
				structQualityStart = 12.1f;
				structQualityEnd = (float)Math.Floor(26.1f);
				break;
			case "H":
				structQualityStart = 26.1f;
				structQualityEnd = (float)Math.Floor(38.1f);
				break;
			case "C":
				structQualityStart = 38.1f;
				structQualityEnd = (float)Math.Floor(50.1f);
				break;
			case "P":
				structQualityStart = 50.1f;
				structQualityEnd = 60;
				break;
			default:
				structQualityStart = 0;
				structQualityEnd = 0;
				break;
			}

			// Comparisons go through SysMath.CompareFloats, whose -1 result marks a total below
			// the band start.
			if(SysMath.CompareFloats(_totalQualityPoints, structQualityStart) == -1)
			{
				// Rounding the start up turns 12.1 into 13, so a low total under "A" lands on 13.
				// Example: with StructQuality "H" and a total of 20, the result is 27.
				adjustedQualityPoints = Math.Ceiling(structQualityStart);
			}
			else if((SysMath.CompareFloats(_totalQualityPoints, structQualityStart) >= 0) && (SysMath.CompareFloats(_totalQualityPoints, structQualityEnd) <= 0))
			{
				adjustedQualityPoints = _totalQualityPoints;
			}
			else
			{
				// Example: with StructQuality "H" and a total of 40, the result is the band end of
				// 38.
				adjustedQualityPoints = structQualityEnd;
			}
			
			// The clamp keeps the stored value within 0 to 60 whatever the band values are.
			adjustedQualityPoints = Math.Max(adjustedQualityPoints, 0);
			adjustedQualityPoints = Math.Min(adjustedQualityPoints, 60);
			QualityPoints = adjustedQualityPoints;
		}

        /// <summary>
        /// Calculate Year Built Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateYearBuiltPoints(bool isCondo)
        {
            // Runs roofing and the year-built dependent calculators in a fixed order. The crown
            // molding, exposed beam, eight foot door and arch top door calculators are not part of
            // this sequence.
            CalculateRoofingPoints();
            CalculateAverageCeilingHeightPoints(isCondo);
            CalculateMasonryFireplacePoints(isCondo);
            CalculateZeroClearanceFireplacePoints(isCondo);
            CalculateBuiltInBookcasePoints(isCondo);
            CalculateWalkInClosetPoints(isCondo);
            CalculateOrnateStaircasePoints(isCondo);
            CalculateCentralVacuumSystemPoints(isCondo);

            // Every calculator above already refreshes the total; this call repeats it once all of
            // them have run.
            CalculateTotalQualityPoints();        // after all year built quality point calculations
        }

        /// <summary>
        /// Calculate Year Built Square Footage Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateSquareFootagePoints(bool isCondo)
        {
            // Square footage points come from the QualityWizardPointSystem table for
            // UserDefinedTotalSF and the condo flag.
            _sfQualityPoints = 0;
			int totalSquareFoot = UserDefinedTotalSF;
			_sfQualityPoints = QualityWizardPointSystem.CalculateSquareFootagePoints(totalSquareFoot, isCondo);
			// _logCalcResults gates only the log line; the points are computed and stored either
			// way.
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for square footage == {1}", _sfQualityPoints, totalSquareFoot));
			}
            // Profile points depend on the same square footage, so they are recomputed here;
            // CalculateProfilePoints refreshes the total itself, and the next line refreshes it
            // again.
            CalculateProfilePoints(isCondo);
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Year Built Profile Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateProfilePoints(bool isCondo)
        {
            // Profile points use the square footage with selector 0 when any profile of the first
            // group ("1", "1.5", split level, bi-level, "4LS") has a share, with selector 1 when
            // any of "2" to "4" has one, and otherwise stay 0. The first group wins when both are
            // present. Example: 60% "1" and 40% "2" uses selector 0.
            _profileQualityPoints = 0;
			int totalSquareFoot = UserDefinedTotalSF;
			if(GetPercentStructType("1") > 0 || GetPercentStructType("1.5") > 0 || GetPercentStructType(PROFILE_TAG_SPLIT_LEVEL) > 0 || GetPercentStructType(PROFILE_TAG_BI_LEVEL) > 0 || GetPercentStructType("4LS") > 0)
            {
                // 1 ST or 1.5 ST or Split Level or Bi-Level or 4 Level Split Profile
                string description = "";

                // The description serves only the log line; it is built even when logging is off
                // and lists each present profile as its percent, a percent sign, its description
                // and a trailing space.
                if(GetPercentStructType("1") > 0)
                {
					description += GetPercentStructType("1");
                    description += "% ";
                    description += GetStructTypeDesc("1");
                    description += " ";
                }
                if(GetPercentStructType("1.5") > 0)
                {
					description += GetPercentStructType("1.5");
                    description += "% ";
                    description += GetStructTypeDesc("1.5");
                    description += " ";
                }
                if(GetPercentStructType(PROFILE_TAG_SPLIT_LEVEL) > 0)
                {
					description += GetPercentStructType(PROFILE_TAG_SPLIT_LEVEL);
                    description += "% ";
                    description += GetStructTypeDesc(PROFILE_TAG_SPLIT_LEVEL);
                    description += " ";
                }
                if(GetPercentStructType(PROFILE_TAG_BI_LEVEL) > 0)
                {
					description += GetPercentStructType(PROFILE_TAG_BI_LEVEL);
                    description += "% ";
                    description += GetStructTypeDesc(PROFILE_TAG_BI_LEVEL);
                    description += " ";
                }
                if(GetPercentStructType("4LS") > 0)
                {
					description += GetPercentStructType("4LS");
                    description += "% ";
                    description += GetStructTypeDesc("4LS");
                    description += " ";
                }

                // With the mix in the example above, the log lists only the "1" share, because the
                // second group is never examined.
                _profileQualityPoints = QualityWizardPointSystem.CalculateProfilePoints(totalSquareFoot, 0);
				if(_logCalcResults)
				{
					LogCalcResult(string.Format("QP + {0} points for square footage == {1} and profile = {2}", _profileQualityPoints, totalSquareFoot, description));
				}
            }
            else if(GetPercentStructType("2") > 0 || GetPercentStructType("2.5") > 0 || GetPercentStructType("3") > 0 || GetPercentStructType("3.5") > 0 || GetPercentStructType("4") > 0)
            {
                // 2 ST or 2.5 ST or 3 ST or 3.5 ST or 4 ST Profile
                string description = "";

                if(GetPercentStructType("2") > 0)
                {
					description += GetPercentStructType("2");
                    description += "% ";
                    description += GetStructTypeDesc("2");
                    description += " ";
                }
                if(GetPercentStructType("2.5") > 0)
                {
					description += GetPercentStructType("2.5");
                    description += "% ";
                    description += GetStructTypeDesc("2.5");
                    description += " ";
                }
                if(GetPercentStructType("3") > 0)
                {
					description += GetPercentStructType("3");
                    description += "% ";
                    description += GetStructTypeDesc("3");
                    description += " ";
                }
                if(GetPercentStructType("3.5") > 0)
                {
					description += GetPercentStructType("3.5");
                    description += "% ";
                    description += GetStructTypeDesc("3.5");
                    description += " ";
                }
                if(GetPercentStructType("4") > 0)
                {
					description += GetPercentStructType("4");
                    description += "% ";
                    description += GetStructTypeDesc("4");
                    description += " ";
                }

                _profileQualityPoints = QualityWizardPointSystem.CalculateProfilePoints(totalSquareFoot, 1);
				if(_logCalcResults)
				{
					LogCalcResult(string.Format("QP + {0} points for square footage == {1} and profile = {2}", _profileQualityPoints, totalSquareFoot, description));
				}
            }
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Foundation Shape Points
        /// </summary>
        /// <returns></returns>
        public void CalculateFoundationShapePoints()
        {
            // Foundation shape points are the Qwp of the section 66 question whose tag equals the
            // loaded shape. Unlike the other calculators, this one neither logs nor refreshes the
            // total afterwards.
            _foundationShapeQualityPoints = 0;

            // Condo BWI estimates return here with 0 points.
            if(IsCondoBWI) return;

            string answer = GetLoadedShape;

            // evaluate the answers and count their quality points
            var secQuestions = GetQuestions( 66 ); // 66 Foundation Shape
            ABPairSet filterSec = new ABPairSet();
            int secQuestionCt = secQuestions.Count;
            CreateSectionFilter(filterSec, xvDataQuestSectTags[66]); // 66 Foundation Shape
            for(int questionCt = 0; questionCt < secQuestionCt; ++questionCt)
            {
                Question quest = secQuestions[questionCt];
                string questionTag = quest.Tag;
                // string.Equals is ordinal and case-sensitive; if several questions match, the
                // last one wins, and no match leaves 0.
                if(string.Equals(questionTag, answer))
                {
                    _foundationShapeQualityPoints = quest.Qwp;
                }
            }
        }

        /// <summary>
        /// Calculate Roofing Quality Points
        /// </summary>
        /// <returns></returns>
        public void CalculateRoofingPoints()
        {
            _roofingQualityPoints = 0;

            // Each roof covering question's percentage is read from the XpertVars symbol table of
            // the project info through the section filter built below.
            var questions = GetQuestions( 10 );
            var infoDoc = ((ProjectDoc)EstData).Info;
            var symbolTable = infoDoc.XpertVars;
            ABPairSet filterSec = new ABPairSet();
            int questionCount = questions.Count;
            CreateSectionFilter(filterSec, xvDataQuestSectTags[10]);

            // Initialize quality point variables
            double maxPercentage = 0;
            int pointsForMostPrevalentRoofCovering = 0;
            string descriptionForMostPrevalentRoofCovering = "";

            for(int questionCt = 0; questionCt < questionCount; ++questionCt)
            {
                string questionTag = questions[questionCt].Tag;
                ABPair symbolTablePair = new ABPair(questionTag, 0.0);
                symbolTable.GetAnswer(filterSec, symbolTablePair);
                var percentage = symbolTablePair.Answer.GetDouble();
                
                // maxPercentage stays 0, so any covering with a positive percentage is a
                // candidate, and the candidate with the most points is kept rather than the one
                // with the largest share. Example: 70% of a 3-point covering and 30% of a 5-point
                // covering give 5 points and the second description. On a tie in points, the
                // earlier question is kept.
                if((percentage > 0) && (percentage >= maxPercentage))
                {
                    int questionPoints = GetQualityPointsByTag(ResQuestSection.RoofCovering, questionTag);
                    // Points must strictly exceed the best so far, which starts at 0, so a
                    // covering worth 0 or fewer points never sets the result and the description
                    // stays empty.
                    if(questionPoints > pointsForMostPrevalentRoofCovering)
                    {
                        pointsForMostPrevalentRoofCovering = questionPoints;
                        _roofingQualityPoints = questionPoints;
                        descriptionForMostPrevalentRoofCovering = questions[questionCt].Desc;
                    }
                }
            }
			if(_logCalcResults)
			{
				LogCalcResult("QP + {0:D} points for most prevelant Roof Covering = {1}", _roofingQualityPoints, descriptionForMostPrevalentRoofCovering);
			}
            // The total is refreshed so it includes the new roofing points.
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Exterior Wall Finish Quality Points
        /// </summary>
        /// <returns></returns>
        public void CalculateExteriorWallFinishPoints()
        {
            _exteriorWallFinishQualityPoints = 0;

            var questions = GetQuestions( 9 );
            var infoDoc = ((ProjectDoc)EstData).Info;
            var symbolTable = infoDoc.XpertVars;
            ABPairSet filterSec = new ABPairSet();
            int questionCount = questions.Count;
            CreateSectionFilter(filterSec, xvDataQuestSectTags[9]);

            // Initialize quality point variables
            double maxPercentage = 0;
            int pointsForMostPrevalentExteriorWallFinish = 0;
            string descriptionForMostPrevalentExteriorWallFinish = "";

            for(int questionCt = 0; questionCt < questionCount; ++questionCt)
            {
                string questionTag = questions[questionCt].Tag;
                ABPair symbolTablePair = new ABPair(questionTag, 0.0);
                symbolTable.GetAnswer(filterSec, symbolTablePair);
                var percentage = symbolTablePair.Answer.GetDouble();
                
                // The selection works as in roofing: any positive share is a candidate, the
                // highest points win, and a tie keeps the earlier question.
                if((percentage > 0) && (percentage >= maxPercentage))
                {
                    int questionPoints = GetQualityPointsByTag(ResQuestSection.ExteriorWallFinish, questionTag);
                    if(questionPoints > pointsForMostPrevalentExteriorWallFinish)
                    {
                        pointsForMostPrevalentExteriorWallFinish = questionPoints;
                        _exteriorWallFinishQualityPoints = questionPoints;
                        descriptionForMostPrevalentExteriorWallFinish = questions[questionCt].Desc;
                    }
                }
            }
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for most prevelant Exterior Wall Finish = {1}", _exteriorWallFinishQualityPoints, descriptionForMostPrevalentExteriorWallFinish));
			}
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Floor Covering Quality Points
        /// </summary>
        /// <returns></returns>
        public void CalculateFloorCoveringPoints()
        {
            _floorCoveringQualityPoints = 0;

			var questions = GetQuestions(3);
            var infoDoc = ((ProjectDoc)EstData).Info;
            var symbolTable = infoDoc.XpertVars;
            ABPairSet filterSec = new ABPairSet();
            int questionCount = questions.Count;
			CreateSectionFilter(filterSec, xvDataQuestSectTags[3]); // 03 Floor Covering

            // Initialize quality point variables
            double maxPercentage = 0;
            int pointsForMostPrevalentFloorCovering = 0;
            string descriptionForMostPrevalentFloorCovering = "";

            for(int questionCt = 0; questionCt < questionCount; ++questionCt)
            {
                string questionTag = questions[questionCt].Tag;
				// The "CPT" question is skipped entirely, so its share can never set the floor
				// covering points.
				if(questionTag != "CPT")
				{
					ABPair symbolTablePair = new ABPair(questionTag, 0.0);
					symbolTable.GetAnswer(filterSec, symbolTablePair);
					var percentage = symbolTablePair.Answer.GetDouble();
                
					if((percentage > 0) && (percentage >= maxPercentage))
					{
						int questionPoints = GetQualityPointsByTag(ResQuestSection.FloorCovering, questionTag);
						if(questionPoints > pointsForMostPrevalentFloorCovering)
						{
							pointsForMostPrevalentFloorCovering = questionPoints;
							_floorCoveringQualityPoints = questionPoints;
							descriptionForMostPrevalentFloorCovering = questions[questionCt].Desc;
						}
					}
				}
            }
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for most prevelant Floor Covering = {1}", _floorCoveringQualityPoints, descriptionForMostPrevalentFloorCovering));
			}
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Countertop Quality Points
        /// </summary>
        /// <returns></returns>
        public void CalculateCountertopPoints()
        {
            _countertopQualityPoints = 0;

            var questions = GetQuestions( 7 );
            var infoDoc = ((ProjectDoc)EstData).Info;
            var symbolTable = infoDoc.XpertVars;
            ABPairSet filterSec = new ABPairSet();
            int questionCount = questions.Count;
            CreateSectionFilter(filterSec, xvDataQuestSectTags[7]);

            // Initialize quality point variables
            double maxPercentage = 0;
            int pointsForMostPrevalentKitchenCountertop = 0;
            string descriptionForMostPrevalentKitchenCountertop = "";

            for(int questionCt = 0; questionCt < questionCount; ++questionCt)
            {
                string questionTag = questions[questionCt].Tag;
                ABPair symbolTablePair = new ABPair(questionTag, 0.0);
                symbolTable.GetAnswer(filterSec, symbolTablePair);
                var percentage = symbolTablePair.Answer.GetDouble();
                
                if((percentage > 0) && (percentage >= maxPercentage))
                {
                    // Points are looked up under ResQuestSection.CounterVanityTops by the question
                    // tag; as above, the highest points among the positive shares win.
                    int questionPoints = GetQualityPointsByTag(ResQuestSection.CounterVanityTops, questionTag);
                    if(questionPoints > pointsForMostPrevalentKitchenCountertop)
                    {
                        pointsForMostPrevalentKitchenCountertop = questionPoints;
                        _countertopQualityPoints = questionPoints;
                        descriptionForMostPrevalentKitchenCountertop = questions[questionCt].Desc;
                    }
                }
            }
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for most prevelant Kitchen Countertop = {1}", _countertopQualityPoints, descriptionForMostPrevalentKitchenCountertop));
			}
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Average Ceiling Height Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateAverageCeilingHeightPoints(bool isCondo)
        {
            // Points come from the QualityWizardPointSystem table for the whole-number average
            // wall height and YearBuilt.
            _averageCeilingHeightQualityPoints = 0;

			// Walk XVRooms:  Get the height of each room, add them together and divide by the number of rooms
			int avgCeilingHeight = GetAverageWallHeight();
			int yearBuilt = YearBuilt;
			// Calculate the points this combination is worth and add them to the score
            _averageCeilingHeightQualityPoints = QualityWizardPointSystem.CalculateAvgCeilingHeightPoints(avgCeilingHeight, yearBuilt);
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for year built == {1} and average ceiling height = {2}", _averageCeilingHeightQualityPoints, yearBuilt, avgCeilingHeight));
			}
            CalculateTotalQualityPoints();
        }

		// Walk XVRooms:  Get the height of each room, add them together and divide by the number of rooms
        public int GetAverageWallHeight()
        {
            // Averages GetRoomHeight over the rooms whose IDs are marked after MarkAll and rounds
            // the result to a whole number. Example: marked rooms with heights 8, 9 and 10 give 9.
            // With no rooms at all, AverageWallHeightNotFromRooms is used instead; with rooms
            // present but none marked, the average stays 0.
            var xvRoomsDoc = new XVRoomsDoc(XVRooms);
            XVRoomDoc xvroomsdoc = new XVRoomDoc( );
            var groupMarks = new GroupMarks();
            xvRoomsDoc.MarkAll(groupMarks);
            double avgCeilingHgt = 0.0;
            if(xvRoomsDoc.GetFirst(xvroomsdoc))
            {
                double total = 0;
                int ntotal = 0;
                // The same XVRoomDoc instance is passed to GetNext as both arguments, so the loop
                // reuses one object throughout.
                do
                {
                    if(groupMarks.IsMarked(xvroomsdoc.ID))
                    {
                        total += GetRoomHeight(xvroomsdoc.ID);
                        ++ntotal;
                    }
                } while(xvRoomsDoc.GetNext(xvroomsdoc, xvroomsdoc));

                // The count guard avoids dividing by zero when no room is marked.
                if(ntotal > 0)
                {
                    avgCeilingHgt = total / ntotal;
                }
            }
            else
            {
                avgCeilingHgt = AverageWallHeightNotFromRooms;
            }
            int avgCeilingHgtRounded = SysMath.RoundDoubleToInt(avgCeilingHgt);
            return avgCeilingHgtRounded;
        }

        /// <summary>
        /// Calculate Masonry Fireplace Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateMasonryFireplacePoints(bool isCondo)
        {
            _masonryFireplaceQualityPoints = 0;
            // Masonry fireplaces ("FIR" in the fireplaces section) earn 5 each, or 4 for condos,
            // from 1940 on, and 1 each before 1940. Example: two fireplaces in a non-condo built
            // in 1955 give 10.
            int pointsPerMasonryFireplace = 0;
            int fireplaceCount = GetCountForTag(ResQuestSection.Fireplaces, "FIR");

            // Together the two year checks cover every year, so the per-item value is always set
            // by one of them.
            if(YearBuilt >= 1940)
            {
                if(isCondo)
                    pointsPerMasonryFireplace = 4;
                else
                    pointsPerMasonryFireplace = 5;
            }
            else if(YearBuilt < 1940)
            {
                if(isCondo)
                    pointsPerMasonryFireplace = 1;
                else
                    pointsPerMasonryFireplace = 1;
            }
            _masonryFireplaceQualityPoints = pointsPerMasonryFireplace * fireplaceCount;
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for Masonry Fireplace count = {1} with {2} points for each Masonry Fireplace and for year built >= {3}", _masonryFireplaceQualityPoints, fireplaceCount, pointsPerMasonryFireplace, 1940));
			}
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Zero Clearance Fireplace Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateZeroClearanceFireplacePoints(bool isCondo)
        {
            _zeroClearanceFireplaceQualityPoints = 0;
            // Zero clearance fireplaces ("ZFIR") earn 3 each, or 2 for condos, from 1940 on, and 2
            // each before 1940. Example: one fireplace in a non-condo built in 1930 gives 2.
            int pointsPerZeroClearanceFireplace = 0;
            int fireplaceCount = GetCountForTag(ResQuestSection.Fireplaces, "ZFIR");

            if(YearBuilt >= 1940)
            {
                if(isCondo)
                    pointsPerZeroClearanceFireplace = 2;
                else
                    pointsPerZeroClearanceFireplace = 3;
            }
            else if(YearBuilt < 1940)
            {
                if(isCondo)
                    pointsPerZeroClearanceFireplace = 2;
                else
                    pointsPerZeroClearanceFireplace = 2;
            }
            _zeroClearanceFireplaceQualityPoints = pointsPerZeroClearanceFireplace * fireplaceCount;
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for Zero Clearance Fireplace count = {1} with {2} points for each Zero Clearance Fireplace and for year built >= {3}", _zeroClearanceFireplaceQualityPoints, fireplaceCount, pointsPerZeroClearanceFireplace, 1940));
			}
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Built-In Bookcase Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateBuiltInBookcasePoints(bool isCondo)
        {
            // Built-in bookcases ("BB" in interior features) earn 2 each from 1940 on and 1 each
            // before 1940, with the same values for condos and other homes.
            _builtInBookcaseQualityPoints = 0;
            int pointsPerBuiltInBookcase = 0;
            int builtInBookcaseCount = GetCountForTag(ResQuestSection.InteriorFeatures, "BB");

            if(isCondo)
            {
                if(YearBuilt >= 1940)
                    pointsPerBuiltInBookcase = 2;
                else if(YearBuilt < 1940)
                    pointsPerBuiltInBookcase = 1;
            }
            else
            {
                if(YearBuilt >= 1940)
                    pointsPerBuiltInBookcase = 2;
                else if(YearBuilt < 1940)
                    pointsPerBuiltInBookcase = 1;
            }
            _builtInBookcaseQualityPoints = pointsPerBuiltInBookcase * builtInBookcaseCount;
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for Built In Bookcase count = {1} with {2} points for each Built In Bookcase and for year built >= {3}", _builtInBookcaseQualityPoints, builtInBookcaseCount, pointsPerBuiltInBookcase, 1940));
			}
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Walk-In Closet Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateWalkInClosetPoints(bool isCondo)
        {
			// Walk-in closets are counted as rooms of type WIC; the first earns 1 point, or 2 for
			// condos, and each further closet earns 2, whatever the year built.
			_walkInClosetQualityPoints = 0;
			int pointsFirstWalkInCloset = 0;
			int pointsAdditionalWalkInCloset = 0;
			int walkInClosetCount = GetWalkInClosetCount();

			if(YearBuilt >= 1940)						// Year Built >= 1940
			{
				if(isCondo)
				{
					pointsFirstWalkInCloset = 2;
					pointsAdditionalWalkInCloset = 2;
				}
				else
				{
					pointsFirstWalkInCloset = 1;
					pointsAdditionalWalkInCloset = 2;
				}
			}
			else if(YearBuilt < 1940)					// Year Built < 1940
			{
				if(isCondo)
				{
					pointsFirstWalkInCloset = 2;
					pointsAdditionalWalkInCloset = 2;
				}
				else
				{
					pointsFirstWalkInCloset = 1;
					pointsAdditionalWalkInCloset = 2;
				}
			}

			// Example: three closets in a non-condo give 1 + 2 × 2 = 5 points, and no closets give
			// 0.
			if(walkInClosetCount >= 1)
			{
				_walkInClosetQualityPoints = pointsFirstWalkInCloset;
				// From here walkInClosetCount holds only the additional closets, and that is the
				// count the log line reports.
				walkInClosetCount--;
			}
			_walkInClosetQualityPoints += pointsAdditionalWalkInCloset * walkInClosetCount;
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for Walk In Closet count = {1} with {2} points for the first Walk In Closet and {3} points for additional Walk In Closets and for year built >= {4}", _walkInClosetQualityPoints, walkInClosetCount, pointsFirstWalkInCloset, pointsAdditionalWalkInCloset, 1940));
			}
            CalculateTotalQualityPoints();
        }

		/// <summary>
		/// Counts every room whose Type is WIC and stores the count in _valuationWalkInClosetCount
		/// as well as returning it.
		/// </summary>
		public int GetWalkInClosetCount()
		{
			var xvRoomsDoc = new XVRoomsDoc(XVRooms);
			XVRoomDoc roomDoc = new XVRoomDoc();
			var groupMarks = new GroupMarks();
			xvRoomsDoc.MarkAll(groupMarks);
			// The field is reset first, so repeated calls do not accumulate earlier counts.
			_valuationWalkInClosetCount = 0;
			if(xvRoomsDoc.GetFirst(roomDoc))
			{
				do 
				{
					GroupingType groupingType = roomDoc.Type;
					if(groupingType == GroupingType.WIC)
					{
						_valuationWalkInClosetCount++;
					}
				} while(xvRoomsDoc.GetNext(roomDoc, roomDoc));
			}
			return _valuationWalkInClosetCount;
		}

        /// <summary>
        /// Calculate Ornate Staircase Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateOrnateStaircasePoints(bool isCondo)
        {
            // Ornate staircases ("OS" in home systems) earn 4 each in both year ranges. Example:
            // two staircases give 8.
            _ornateStaircaseQualityPoints = 0;
            int pointsPerOrnateStaircase = 0;
            int ornateStaircaseCount = GetCountForTag(ResQuestSection.HomeSystems, "OS");

            if(YearBuilt >= 1940)
            {
                pointsPerOrnateStaircase = 4;
            }
            else if(YearBuilt < 1940)
            {
                pointsPerOrnateStaircase = 4;
            }
            
			_ornateStaircaseQualityPoints = pointsPerOrnateStaircase * ornateStaircaseCount;
			if(_logCalcResults)
			{
				LogCalcResult(string.Format("QP + {0} points for Ornate Staircase count = {1} with {2} points for each Ornate Staircase and for year built >= {3}", _ornateStaircaseQualityPoints, ornateStaircaseCount, pointsPerOrnateStaircase, 1940));
			}
            CalculateTotalQualityPoints();
        }

        /// <summary>
        /// Calculate Central Vacuum System Quality Points
        /// </summary>
        /// <param name="isCondo"></param>
        public void CalculateCentralVacuumSystemPoints(bool isCondo)
        {
            // Central vacuum systems ("CV" in home systems) earn 1 each in both year ranges.
            _centralVacuumSystemQualityPoints = 0;
            int pointsPerCentralVacuumSystem = 0;
            int centralVacuumSystemCount = GetCountForTag(ResQuestSection.HomeSystems, "CV");

            if(YearBuilt >= 1940)
            {
                pointsPerCentralVacuumSystem = 1;
            }
            else if(YearBuilt < 1940)
            {
                pointsPerCentralVacuumSystem = 1;
            }
            
			_centralVacuumSystemQualityPoints = pointsPerCentralVacuumSystem * centralVacuumSystemCount;
			if(_logCalcResults)
			{
				LogCalcResult("QP + {0:D} points for Central Vacuum System count = {1:D} with {2:D} points for each Central Vacuum System and for year built >= {3:D}", _centralVacuumSystemQualityPoints, centralVacuumSystemCount, pointsPerCentralVacuumSystem, 1940);
			}
            CalculateTotalQualityPoints();
        }

		/// <summary>
		/// Crown molding is counted per room feature and earns a fractional 0.25 each, so the field
		/// holds a float. Example: six rooms with crown molding give 1.5.
		/// </summary>
		public void CalculateCrownMoldingPoints(bool isCondo)
        {
            _crownMoldingQualityPoints = 0;
            float pointsPerCrownMolding = 0;
            int crownMoldingCount = GetRoomFeatureCount(ROOM_FEATURE_CROWN_MOLDINGS);

            if(YearBuilt >= 1940)
            {
                pointsPerCrownMolding = 0.25f;
            }
            else if(YearBuilt < 1940)
            {
                pointsPerCrownMolding = 0.25f;
            }

			// The float product is stored without rounding; CalculateQualityPoints rounds the
			// overall total up to a whole point later.
			_crownMoldingQualityPoints = pointsPerCrownMolding * crownMoldingCount;
			if(_logCalcResults)
			{
				LogCalcResult("QP + {0:F} points for Crown Molding count = {1:D} with {2:F} points for each Crown Molding and for year built >= {3:D}", _crownMoldingQualityPoints, crownMoldingCount, pointsPerCrownMolding, 1940);
			}
            CalculateTotalQualityPoints();
        }

		/// <summary>
		/// Exposed beams are counted per room feature at 0.1 each. Example: three rooms give about
		/// 0.3 in float arithmetic.
		/// </summary>
		public void CalculateExposedBeamPoints(bool isCondo)
        {
            _exposedBeamQualityPoints = 0;
            float pointsPerExposedBeam = 0;
            int exposedBeamCount = GetRoomFeatureCount(ROOM_FEATURE_DECORATIVE_BEAMS);

            if(YearBuilt >= 1940)
            {
                pointsPerExposedBeam = 0.1f;
            }
            else if(YearBuilt < 1940)
            {
                pointsPerExposedBeam = 0.1f;
            }

			_exposedBeamQualityPoints = pointsPerExposedBeam * exposedBeamCount;
			if(_logCalcResults)
			{
				LogCalcResult("QP + {0:F} points for Exposed Beam count = {1:D} with {2:F} points for each Exposed Beam and for year built >= {3:D}", _exposedBeamQualityPoints, exposedBeamCount, pointsPerExposedBeam, 1940);
			}
            CalculateTotalQualityPoints();
        }

		/// <summary>
		/// Eight foot doors ("8" in interior features) earn 0.25 each. Example: four doors give 1.
		/// </summary>
		public void CalculateEightFootDoorPoints(bool isCondo)
        {
            _eightFootDoorQualityPoints = 0;
            float pointsPerEightFootDoor = 0;
            int eightFootDoorCount = GetCountForTag(ResQuestSection.InteriorFeatures, "8");

            if(YearBuilt >= 1940)
            {
                pointsPerEightFootDoor = 0.25f;
            }
            else if(YearBuilt < 1940)
            {
                pointsPerEightFootDoor = 0.25f;
            }

			_eightFootDoorQualityPoints = pointsPerEightFootDoor * eightFootDoorCount;
			if(_logCalcResults)
			{
				LogCalcResult("QP + {0:F} points for Eight Foot Doors count = {1:D} with {2:F} points for each Eight Foot Door and for year built >= {3:D}", _eightFootDoorQualityPoints, eightFootDoorCount, pointsPerEightFootDoor, 1940);
			}
            CalculateTotalQualityPoints();
        }

		/// <summary>
		/// Arched top exterior doors are counted by TAG_ARCHED_TOP_EXT_DOORS in interior features
		/// and earn 0.25 each. Example: two doors give 0.5.
		/// </summary>
		public void CalculateArchTopDoorPoints(bool isCondo)
        {
            _archTopDoorQualityPoints = 0;
            float pointsPerArchTopDoor = 0;
            int archTopDoorCount = GetCountForTag(ResQuestSection.InteriorFeatures, TAG_ARCHED_TOP_EXT_DOORS);

            if(YearBuilt >= 1940)
            {
                pointsPerArchTopDoor = 0.25f;
            }
            else if(YearBuilt < 1940)
            {
                pointsPerArchTopDoor = 0.25f;
            }

			_archTopDoorQualityPoints = pointsPerArchTopDoor * archTopDoorCount;
			if(_logCalcResults)
			{
				LogCalcResult("QP + {0:F} points for Arch Top Doors count = {1:D} with {2:F} points for each Arch Top Door and for year built >= {3:D}", _archTopDoorQualityPoints, archTopDoorCount, pointsPerArchTopDoor, 1940);
			}
            CalculateTotalQualityPoints();
        }

        #endregion
    }
}
