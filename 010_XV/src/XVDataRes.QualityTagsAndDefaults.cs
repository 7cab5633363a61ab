/*
 * Resolves named shared variables to numbers taken from an XVDataResCalc and from this object, so
 * a caller can read measured totals, counts and structure values by name. It also converts
 * structure-quality tags to and from list positions and reads the answered entry of a question
 * section. The Okay…/PutReapply… pair decides whether style, foundation or non-foundation defaults
 * must be applied again. The remaining members handle below-grade rooms, build default window and
 * fireplace rows from conditional data blocks and question answers, and fill a multi-room info
 * array with area fractions for marked rooms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Core.Sys;
using Core.Data;
using Core.Interface;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using pj = Ixrerio.Data.ProjDoc;

using Ixrerio.Busi.EstimateData;

namespace XV
{
  public partial class XVDataRes : XVData
  {
  /*
  ------------------------------------------------------
  GetSharedVariable - get shared variable value        
  ------------------------------------------------------
  */
  public bool GetSharedVariable(XVDataResCalc dataCalc, string @var, out double retVal)
	{
		// retVal is cleared first, so every path that ends in the final return false leaves it at
		// 0.
		retVal = 0;
		// Upper-casing makes names case-insensitive, so "epw3" and "EPW3" resolve the same way.
		// The name must not be empty, because the switch reads its first character and an empty
		// string throws IndexOutOfRangeException there.
		string varName = @var.ToUpper();
    // Dispatches on the first letter, and each case then matches the rest of the name. Any case
    // that falls through to break ends at the final return false.
    switch (varName[0])
    {
    case 'A':
      // For 'A' the whole remaining suffix must match exactly, so a bare "A" gives an empty suffix
      // and fails. "APH" divides AvgHeightOfPosts by 12; for example, 96 gives 8.0.
      switch (varName.Substring(1))
      {
      // Average height of posts
      case "PH":
        retVal = AvgHeightOfPosts/12d;
        return true;
      case "TT_SF":
        retVal = dataCalc.AtticSF;
        return true;
      case "TTF_SF":
        retVal = dataCalc.FinishedAtticSF;
        return true;
      }
      break;
    case 'C':
      // Only the one-letter name "C" is accepted; a longer name beginning with C fails.
      if (varName.Length > 1) break;
      // Count of closets
      retVal = dataCalc.TotalC;
      return true;
    case 'E':
      // Exterior perimeter wall
      if (varName.Substring(1) == "PW")
      {
        // The bare name "EPW" returns slot 1 of EPW, not a sum of all slots. This differs from
        // "IPW" below, which adds ten slots.
        retVal = dataCalc.EPW[1];
        return true;
      }
      // Exterior perimeter wall, specific type
      if ((string.Compare(varName, 1, "PW", 0, 2) == 0) &&
          (varName[3] >= '0' && varName[3] <= '9'))
      {
        // The digit at index 3 selects the EPW slot, so "EPW4" reads EPW[4]. Characters after that
        // digit are not examined.
        int type = varName[3] - '0';

        retVal = dataCalc.EPW[type];
        return true;
      }
      // Exterior perimeter Wall Height
      if (varName.Substring(1) == "WH")
      {
        retVal = dataCalc.ExteriorWallHeight;
        return true;
      }
      break;
    case 'F':
			// Finished SF
			if (varName.Length == 1)
			{
				// The single letter "F" returns the overall finished total rather than any slot of
				// FinishedSF.
				retVal = dataCalc.TotalFinishedSF;
				return true;
			}
			// Finished SF, type in 0-9
			if (varName[1] >= '0' && varName[1] <= '9')
			{
				// A digit right after F selects a FinishedSF slot. "F3" reads slot 3, and
				// "F2TO5"-style names take the range branch below.
				int type = varName[1]-'0';

				if (varName.Length == 2)
				{
					retVal = dataCalc.FinishedSF[type];
					return true;
				}
				else if (string.Compare(varName, 2, "TO", 0, 2) == 0 &&
				         varName[4] >= '0' && varName[4] <= '9')
				{
					// In "FnTOm" the second digit at index 4 is an exclusive upper bound. "F1TO4"
					// sums slots 1, 2 and 3, and a bound that is not above the start, as in
					// "F4TO4", returns 0.
					int type2 = varName[4]-'0';
					double sf = 0.0;

					for (int i=type; i<type2; i++)
						sf += dataCalc.FinishedSF[i];

					retVal = sf;
					return true;
				}
			}
			
			// Finished basement
			if (varName[1] == 'B')
			{
			  // "FB" normally reads FinishedSF slot 0. It reads slot 1 when
			  // GetPercentFoundConstr("B") reports 0, so a zero share for that foundation picks
			  // the other slot.
			  int typeIdx = 0;

        // Handle special case where 0% of either basement is chosen.
        if (GetPercentFoundConstr("B") == 0)
          typeIdx = 1;

			  retVal = dataCalc.FinishedSF[typeIdx];
			  return true;
			}
			
			// Finished Slab
			if (varName[1] == 'P')
			{
			  // "FP" follows the same rule as "FB": slot 0 unless GetPercentFoundConstr("P") is 0,
			  // in which case slot 1.
			  int typeIdx = 0;

        if (GetPercentFoundConstr("P") == 0)
          typeIdx = 1;

				retVal = dataCalc.FinishedSF[typeIdx];
				return true;
			}

      // Finished Half basement
      if (varName[1] == 'H')
      {
        // "FH" uses the half-basement foundation tag with the same slot-0-or-slot-1 rule as "FB"
        // and "FP".
        int typeIdx = 0;

        if (GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT) == 0)
          typeIdx = 1;

        retVal = dataCalc.FinishedSF[typeIdx];
        return true;
      }
      // Names such as "F3X" or "FQ" match none of the F branches and return false.
      break;
    case 'I':
      // Interior perimeter wall
      if (varName.Substring(1) == "PW")
      {
        // "IPW" adds IPW slots 0 through 9, so the array must hold at least ten entries.
        double d = 0.0;
        for (int i=0; i<10; i++)
          d += dataCalc.IPW[i];
        retVal = d;
        return true;
      }
      // Interior perimeter wall, specific type
      if ((string.Compare(varName, 1, "PW", 0, 2) == 0) &&
        (varName[3] >= '0' && varName[3] <= '9'))
      {
        // As with EPW, the digit at index 3 picks one slot, so "IPW2" reads IPW[2].
        int type = varName[3] - '0';

        retVal = dataCalc.IPW[type];
        return true;
      }
      // Interior perimeter Wall Height
      if (varName.Substring(1) == "WH")
      {
        retVal = dataCalc.InteriorWallHeight;
        return true;
      }
      break;

    case 'N':
      // Number of:
      if (string.Compare(varName, 1, "UM_",  0, 3) == 0)
      {
        // Drops the four-character "NUM_" prefix. Every later test in this case works on the
        // remaining text, for example "BED_CL" or "EXT_BF_PN_DR".
        string countName = varName.Substring(4);
        
        if (countName == "MF_BGR")
        {
          // Counts rooms that are below grade and whose RoomQuality passes
          // IsMinimalFinishQualityTag. Both conditions must hold, so a qualifying room that is
          // above grade is not counted.
          double MFbgrRoomCount = 0.0;
          // Traverse rooms (basements), counting the MF areas
          XVRoomsDoc pRooms = new XVRoomsDoc(this.XVRooms);
          XVRoomDoc pRoom = new XVRoomDoc();

          // GetFirst fills pRoom with the first room, and GetNext refills the same object until it
          // returns false. An empty room set therefore leaves the count at 0.
          if (pRooms.GetFirst(pRoom))
          {
            do
            {
              if (pRoom.BelowGrade && this.IsMinimalFinishQualityTag(pRoom.RoomQuality))
                ++MFbgrRoomCount;
            } while (pRooms.GetNext(pRoom, pRoom));
          }

          retVal = MFbgrRoomCount;
          return true;
        }
        
        if (countName == "STORIES")
        {
          retVal = dataCalc.NumStories;
          return true;
        }

        if (countName == "DORMERS")
        {
          retVal = this.NumberOfDormers;
          return true;
        }
        
        if (countName == "BED_CL")
        {
          retVal = dataCalc.BedroomClosets;
          return true;
        }
        
        if (countName == "COAT_CL")
        {
          retVal = dataCalc.CoatClosets;
          return true;
        }

        if (countName.StartsWith("INT_") || countName.StartsWith("EXT_"))
        {
          // Door names have the form NUM_{INT|EXT}_[type_][style_]DR. The INT/EXT choice becomes
          // the first index into dataCalc.Doors.
          XVDataResCalc.DOOR_INT_EXT intOrExt;

          if (countName.StartsWith("INT_"))
            intOrExt = XVDataResCalc.DOOR_INT_EXT.INTERIOR;
          else
            intOrExt = XVDataResCalc.DOOR_INT_EXT.EXTERIOR;

          countName = countName.Substring(4);
          
          // "NUM_INT_DR" and "NUM_EXT_DR" return the precomputed interior or exterior door totals
          // rather than summing the Doors array.
          if (countName == "DR")
          {
            if (intOrExt == XVDataResCalc.DOOR_INT_EXT.INTERIOR)
              retVal = dataCalc.IntDoors;
            else
              retVal = dataCalc.ExtDoors;
            
            return true;
          }

          // Each type prefix sets the second Doors index and is removed from countName. An
          // unrecognised prefix breaks out of the switch, so the name resolves to false.
          XVDataResCalc.DOOR_TYPE doorType;
          int i;

          if (countName.StartsWith("STD_"))
          {
            doorType = XVDataResCalc.DOOR_TYPE.STANDARD;
            countName = countName.Substring(4);
          }
          else
          if (countName.StartsWith("BF_"))
          {
            doorType = XVDataResCalc.DOOR_TYPE.BIFOLD;
            countName = countName.Substring(3);
          }
          else
          if (countName.StartsWith("SL_"))
          {
            doorType = XVDataResCalc.DOOR_TYPE.SLIDING;
            countName = countName.Substring(3);
          }
          else
          if (countName.StartsWith("DUT_"))
          {
            doorType = XVDataResCalc.DOOR_TYPE.DUTCH;
            countName = countName.Substring(4);
          }
          else
          if (countName.StartsWith("PCK_"))
          {
            doorType = XVDataResCalc.DOOR_TYPE.POCKET;
            countName = countName.Substring(4);
          }
          else
          if (countName.StartsWith("OVH_"))
          {
            doorType = XVDataResCalc.DOOR_TYPE.OVERHEAD;
            countName = countName.Substring(4);
          }
          else
            break;

          if (countName == "DR")
          {
            // "NUM_INT_STD_DR" sums the five style slots for that side and type, which matches the
            // five style prefixes handled below.
            int sum = 0;

            for (i=0; i<5; i++)
              sum += dataCalc.Doors[(int)intOrExt,(int)doorType,i];

            retVal = sum;
            return true;
          }

          // The style prefix sets the third Doors index. "L_" and "HL_" cannot be confused,
          // because "HL_" does not begin with "L_".
          XVDataResCalc.DOOR_STYLE doorStyle;

          if (countName.StartsWith("FL_"))
          {
            doorStyle = XVDataResCalc.DOOR_STYLE.FLUSH;
            countName = countName.Substring(3);
          }
          else
          if (countName.StartsWith("PN_"))
          {
            doorStyle = XVDataResCalc.DOOR_STYLE.PANELED;
            countName = countName.Substring(3);
          }
          else
          if (countName.StartsWith("FR_"))
          {
            doorStyle = XVDataResCalc.DOOR_STYLE.FRENCH;
            countName = countName.Substring(3);
          }
          else
          if (countName.StartsWith("L_"))
          {
            doorStyle = XVDataResCalc.DOOR_STYLE.LOUVERED;
            countName = countName.Substring(2);
          }
          else
          if (countName.StartsWith("HL_"))
          {
            doorStyle = XVDataResCalc.DOOR_STYLE.HALF_LOUVERED;
            countName = countName.Substring(3);
          }
          else
            break;

          if (countName == "DR")
          {
            // For example, "NUM_EXT_BF_PN_DR" reads Doors[EXTERIOR, BIFOLD, PANELED]. A name with
            // extra text after the style, such as "NUM_EXT_BF_PN_X", breaks and returns false.
            retVal = dataCalc.Doors[(int)intOrExt,(int)doorType,(int)doorStyle];
            return true;
          }
          break;
        }
        
        if (countName == "LIN_CL")
        {
          // "NUM_LIN_CL" is tested only after the door branch. That is safe because it starts with
          // neither "INT_" nor "EXT_".
          retVal = dataCalc.LinenClosets;
          return true;
        }
        
        // Number of Windows ... 
        if (countName == "WIN")
        {
          // "NUM_WIN" becomes an empty string after removing "WIN", and the sum covers all 4 types
          // × 5 shapes of dataCalc.Windows.
          countName = countName.Substring(3);
          
          // .. all windows, regardless of type
          if (countName.Length == 0)
          {
            int sum = 0;

            for (int type=0; type<4; type++)
              for (int shape=0; shape<5; shape++)
                sum += dataCalc.Windows[type,shape];

            retVal = sum;
            return true;
          }
        }

        // Every "NUM_" name not handled above reaches this type test. A name with no recognised
        // window-type prefix, for example "NUM_FOO", breaks here and returns false.
        XVDataResCalc.WINDOW_TYPE winType;
        
        // ... of specific window type
        if (countName.StartsWith("PCT_"))
        {
          winType = XVDataResCalc.WINDOW_TYPE.PICTURE;
        }
        else
        if (countName.StartsWith("DBL_"))
        {
          winType = XVDataResCalc.WINDOW_TYPE.DOUBLE_HUNG;
        }
        else
        if (countName.StartsWith("HOR_"))
        {
          winType = XVDataResCalc.WINDOW_TYPE.HORIZ_SLIDING;
        }
        else
        if (countName.StartsWith("CAS_"))
        {
          winType = XVDataResCalc.WINDOW_TYPE.CASEMENT;
        }
        else
          break;

        // All four window-type prefixes are four characters long, so one Substring(4) removes
        // whichever one matched.
        countName = countName.Substring(4);

        if (countName == "WIN")
        {
          int sum = 0;

          // "NUM_DBL_WIN" sums the five shape slots for that one window type.
          for (int shape=0; shape<5; shape++)
            sum += dataCalc.Windows[(int)winType,shape];

          retVal = sum;
          return true;
        }
        
        XVDataResCalc.WINDOW_SHAPE winShape;

        // The shape prefix chooses the second Windows index and is stripped, leaving "WIN" for a
        // valid name.
        if (countName.StartsWith("RCT_"))
        {
          winShape = XVDataResCalc.WINDOW_SHAPE.RECTANGLE;
          countName = countName.Substring(4);
        }
        else
        if (countName.StartsWith("FA_"))
        {
          winShape = XVDataResCalc.WINDOW_SHAPE.FLAT_ARCH;
          countName = countName.Substring(3);
        }
        else
        if (countName.StartsWith("RA_"))
        {
          winShape = XVDataResCalc.WINDOW_SHAPE.ROUND_ARCH;
          countName = countName.Substring(3);
        }
        else
        if (countName.StartsWith("R_"))
        {
          winShape = XVDataResCalc.WINDOW_SHAPE.ROUND;
          countName = countName.Substring(2);
        }
        else
        if (countName.StartsWith("OCT_"))
        {
          winShape = XVDataResCalc.WINDOW_SHAPE.OCTAGON;
          countName = countName.Substring(4);
        }
        else
          break;

        if (countName == "WIN")
        {
          // For example, "NUM_CAS_RA_WIN" reads Windows[CASEMENT, ROUND_ARCH]. Any other tail
          // breaks and returns false.
          retVal = dataCalc.Windows[(int)winType,(int)winShape];
          return true;
        }
      }
      break;
    case 'O':
      // Only the exact name "OFFSETS" is accepted under 'O'.
      if (varName.Substring(1) == "FFSETS")
      {
      retVal = dataCalc.NumOffsets;
					return true;
      }
      break;
    case 'P':
      // Perimeter List count
      if ((varName.Length == 2) && (varName[1] == 'C'))
      {
        // Under 'P' exactly two letters are required: "PC" returns the perimeter count and "PF"
        // the footage. Longer names fail.
        retVal = dataCalc.TotalPC;
        return true;
      }
      // Perimeter List footage
      if ((varName.Length == 2) && (varName[1] == 'F'))
      {
        retVal = dataCalc.TotalPF;
        return true;
      }
      break;
    case 'W':
      // Windows
      if ((varName.Length == 1) && (AuxiliaryStructure == null))
      {
        // "W" resolves only while AuxiliaryStructure is null. Otherwise it fails the length-2 test
        // below and returns false.
        retVal = dataCalc.TotalW;
        return true;
      }
      // Window count
      if ((varName.Length == 2) && (varName[1] == 'C'))
      {
        retVal = dataCalc.TotalWC;
        return true;
      }
      break;
    case 'X':
      // "X0" through "X9" read StructX by digit, and 'Y' below does the same with StructY. A bare
      // "X" or a longer name like "X12" falls through to false.
      if (varName.Length > 1 && varName[1] >= '0' && varName[1] <= '9')
      {
        int type = varName[1]-'0';
        
        if (varName.Length == 2)
        {
          retVal = dataCalc.StructX[type];
          return true;
        }
      }
      break;
    case 'Y':
      if (varName.Length > 1 && varName[1] >= '0' && varName[1] <= '9')
      {
        int type = varName[1]-'0';
        
        if (varName.Length == 2)
        {
          retVal = dataCalc.StructY[type];
          return true;
        }
      }
      break;
    }
		return false;
  }
    /*
  ------------------------------------------------------
  CalculateAboveGradeSFAndBelowGradeSF - 
									calculate SF without specifically getting the
									shared variable
  ------------------------------------------------------
  */
  public void CalculateAboveGradeSFAndBelowGradeSF()
  {
    // The calculation object is local and discarded on return, so any lasting effect comes from
    // the two calls. GatherStructureInfo runs before CalculateAllSF on the same object, using
    // this.StructQuality.
    XVDataResCalc dataCalc = new XVDataResCalc(this);
    
    GatherStructureInfo(dataCalc);
    CalculateAllSF(dataCalc, this.StructQuality);
  }

		/*
		------------------------------------------------------
		IsEconomyQualityTag - Is the given tag the tag for economy quality?
		------------------------------------------------------
		*/
    public bool IsEconomyQualityTag(string tag)
    {
      // Each tag test is an exact, case-sensitive string equality against one fixed value. For the
      // methods below that compare with a literal, a null tag gives false.
      return tag == QUALITY_TAG_ECONOMY;
		}

    /*
    ------------------------------------------------------
    IsStandardQualityTag - Is the given tag the tag for standard quality?
    ------------------------------------------------------
    */
    public bool IsStandardQualityTag(string tag)
    {
      return tag == "A";
    }

    /*
    ------------------------------------------------------
    IsAboveAverageQualityTag - Is the given tag the tag for above average quality?
    ------------------------------------------------------
    */
    public bool IsAboveAverageQualityTag(string tag)
    {
      return tag == "H";
    }

  		/*
		------------------------------------------------------
		IsCustomQualityTag - Is the given tag the tag for custom quality?
		------------------------------------------------------
		*/
    public bool IsCustomQualityTag(string tag)
    {
      return tag == "C";
		}

  		/*
		------------------------------------------------------
		IsPremiumQualityTag - Is the given tag the tag for premium quality?
		------------------------------------------------------
		*/
    public bool IsPremiumQualityTag(string tag)
    {
      return tag == "P";
		}

    
    // ----------------------------------------------------------
    // GetQualities
    //
    // Returns the list of quality questions
    // ----------------------------------------------------------
    public Questions GetQualities(bool includeBasement, bool includeUnknown, bool dynamic)
    {
      // Forwards to the overload that takes a section number, using the Quality section.
      Questions qualities = GetQualities(includeBasement, includeUnknown,
          (int)ResQuestSection.Quality, dynamic);

      return qualities;
    }
    
    // ----------------------------------------------------------
    // GetQualityDescriptions
    //
    // Returns a string list of quality question descriptions in translated form.
    // This is a retrofit to be used only by the Launcher.
    // ----------------------------------------------------------
    public List<string> GetQualityDescriptions()
    {
      // Reads the list with basement and unknown entries excluded and no dynamic filtering.
      Questions pQualities = GetQualities(false, false, false);

      ABPairSet qualFilters = new ABPairSet();

      int qualCount = pQualities.Count;

      CreateSectionFilter(qualFilters, xvDataQuestSectTags[(int)ResQuestSection.Quality]);

      List<string> origValues = new List<string>(qualCount);

      // Produces one translated description per question, in list order. A position in the result
      // therefore matches the index that GetIndexForQualityTag and GetTagForQualityIndex use when
      // both of their flags are false.
      for (int i = 0; i < qualCount; ++i)
      {
        origValues.Add(EstData.Translator.IHEldaVioRealToDisp(pQualities[i].Desc, ProfileCode));
      }
      return origValues;
    }

    // ----------------------------------------------------------
    // GetQualityIndex
    //
    // Called to convert the structure quality tag into
    // an index for an Answer_ListBox.
    // ----------------------------------------------------------
    public int GetQualityIndex(bool includeBasement, bool includeUnknown)
    {
      string tag = this.StructQuality;

      // GetLoadedQuality is set to the current structure quality before any check. It is updated
      // even when the method returns -1.
      GetLoadedQuality = tag;

      // get stuff from GetQualities
      Questions pQualities = GetQualities(includeBasement, includeUnknown, false);
      
      // -1 is returned only when the filtered list is empty. A tag that is simply not in the list
      // yields 0 from GetIndexForQualityTag.
      if (pQualities.Count == 0)
      {
        // No qualities
        return -1;
      }

      return GetIndexForQualityTag(tag, includeBasement, includeUnknown);
    }

    // ----------------------------------------------------------
    // GetIndexForQualityTag
    //
    // Called to convert the given structure quality tag to an index appropriate
    // for an Answer_ListBox.
    // ----------------------------------------------------------
    public int GetIndexForQualityTag (string tag, bool includeBasement, bool includeUnknown)
    {
      // Builds the quality list again with the same flags, so the position found matches the list
      // a caller built with those flags.
      Questions pQualities = GetQualities(includeBasement, includeUnknown, false);

      int qualCount = pQualities.Count;
      // Starts at 0, so a tag that is not found and a tag in the first position both return 0.
      int index = 0;

      for (int i = 0; i < qualCount; ++i)
      {
        Question pQuality = pQualities[i];
        // The first question whose tag equals the given tag exactly wins, and the loop stops
        // there.
        if (pQuality.Tag == tag)
        {
          index = i;
          break;
        }
      }

      return index;
    }

    // ----------------------------------------------------------
    // GetTagForQualityIndex
    //
    // Called to convert the given structure quality index
    // into the tag.
    // ----------------------------------------------------------
    public string GetTagForQualityIndex(int index, bool includeBasement, bool includeUnknown)
    {
      Questions pQualities = GetQualities(includeBasement, includeUnknown, false);
      
      // The index must lie within the list built from the same flags. No range check is made, so
      // an out-of-range index fails in the indexer.
      Question pQuality = pQualities[index];
      string tag = pQuality.Tag;
      return tag;
    }
    
    // ----------------------------------------------------------
    // GetDescriptionsFromQuestionSection
    //
    // Returns a list of descriptions for a given question section
    // ----------------------------------------------------------
    public List<string> GetDescriptionsFromQuestionSection(XVDataRes.ResQuestSection section)
    {
      List<string> descriptions = new List<string>();

      // Follows the same pattern as GetQualityDescriptions, but for any section, and without
      // quality-specific options.
      Questions questions = this.GetQuestions((int)section);
      ABPairSet qualFilters = new ABPairSet();
      
      int qualCount = questions.Count;

      CreateSectionFilter(qualFilters, xvDataQuestSectTags[(int)section]);

      for (int i = 0; i < qualCount; ++i)
      {
        descriptions.Add(EstData.Translator.IHEldaVioRealToDisp(questions[i].Desc, ProfileCode));
      }

      return descriptions;
    }

    // ----------------------------------------------------------
    // GetSelectedIndexFromSingleAnswerQuestionSection
    //
    // Returns zero based index of the single-answer question
    // that was answered for the given section or -1, if none.
    // Can default to choosing the first entry.
    // ----------------------------------------------------------
    public int GetSelectedIndexFromSingleAnswerQuestionSection(XVDataRes.ResQuestSection section,
        bool defaultToFirstIfPossible)
    {
      Questions questions = this.GetQuestions((int)section);
      ABPairSet qualFilters = new ABPairSet();
      
      int qualCount = questions.Count;

      CreateSectionFilter(qualFilters, xvDataQuestSectTags[(int)section]);

      // Answers are read from the project's XpertVars. EstData must be a ProjectDoc, or this cast
      // throws InvalidCastException.
      ABSymbolTree3Doc lXpertVars = ((ProjectDoc)EstData).Info.XpertVars;
      int index = -1;
      bool anyAnswered = false;

      for (int i = 0; i < qualCount; ++i)
      {
        Question question = questions[i];
        string questionTag = question.Tag;

        // Each lookup starts from a pair holding the question tag and 0. GetAnswer is then used to
        // fill in the stored answer for that tag within the section filter.
        ABPair searchPair = new ABPair(questionTag, 0);

        lXpertVars.GetAnswer(qualFilters, searchPair);

        // Only an answer above zero counts as selected. If the answers are 0, 2 and 1, index 1 is
        // returned, because the first positive answer stops the loop.
        int existingValue = searchPair.Answer.GetInt();

        // The question answered must be a positive integer.
        if (existingValue > 0)
        {
          // Found a question answered. This is the given section's answer.
          index = i;
          anyAnswered = true;
          break;
        }
      }

      // Nothing answered normally gives -1. With defaultToFirstIfPossible set and at least one
      // question present, it gives 0 instead; an empty section still gives -1.
      if (defaultToFirstIfPossible && !anyAnswered && qualCount > 0)
      {
        index = 0;
      }

      return index;
    }

    // ----------------------------------------------------------
    // OkayToSetReapplyFoundationDefaults
    //
    // Allows (or restricts) the ability for the caller to look
    // at the ReapplyFootingDefaults property. This helps prevent
    // the setting of reapply defaults for non-ResUseDefaults
    // projects.
    // ----------------------------------------------------------
    public bool OkayToSetReapplyFoundationDefaults()
    {
      // Permitted only for residential projects using ResUseDefaults, or for condo BWI projects,
      // and only after foundation defaults were applied. Any other state returns false.
      if ((IsResidential && Settings.ResUseDefaults) || IsCondoBWI)
      {
        // Foundation defaults must have been applied.
        if (FoundationDefaultsApplied)
          return true;
      }
      return false;
    }
    
    // ----------------------------------------------------------
    // OkayToSetReapplyNonFoundationDefaults
    //
    // Allows (or restricts) the ability for the caller to look
    // at the ReapplyNonFoundationDefaults property. This helps prevent
    // the setting of reapply defaults for non-ResUseDefaults
    // projects. The caller can use this before making a comparison
    // of this.NonFoundationDefaults
    // ----------------------------------------------------------
    public bool OkayToSetReapplyNonFoundationDefaults()
    {
      // Uses the same project-kind rule as the foundation check, but is gated on
      // NonFoundationDefaultsApplied.
      if ((IsResidential && Settings.ResUseDefaults) || IsCondoBWI)
      {
        // Non-foundation defaults must have been applied.
        if (NonFoundationDefaultsApplied)
          return true;
      }
      return false;
    }

    // ----------------------------------------------------------
    // OkayToSetReapplyStyleDefaults
    //
    // Allows (or restricts) the ability for the caller to look
    // at the ReapplyStyleDefaults property. This helps prevent
    // the setting of reapply defaults for non-ResUseDefaults
    // projects.
    // ----------------------------------------------------------
    public bool OkayToSetReapplyStyleDefaults()
    {
      // Uses the same project-kind rule, gated on StyleDefaultsApplied.
      if ((IsResidential && Settings.ResUseDefaults) || IsCondoBWI)
      {
        // Style defaults must have been applied.
        if (StyleDefaultsApplied)
          return true;
      }
      return false;
    }

    // ----------------------------------------------------------
    // PutReapplyStyleDefaults
    //
    // A helper to be used by the load-of-values to decide if the
    // style defaults need to be re-applied.  This function
    // should be called from within the load-of-values process
    // when it has found values that usually have a default
    // value associated (enter defaults sreen).
    // ----------------------------------------------------------
    public void PutReapplyStyleDefaults(int loadedValue, int savedValue)
    {
      // Only ever changes ReapplyStyleDefaults from false to true. -1 means no loaded value and is
      // ignored; loaded 3 against saved 2 sets the flag, while loaded 2 against saved 2 does not.
      if (!this.ReapplyStyleDefaults && this.OkayToSetReapplyStyleDefaults() &&
          loadedValue != -1 && loadedValue != savedValue)
      {
        this.ReapplyStyleDefaults = true;
      }
    }
    public void PutReapplyStyleDefaults(string loadedValue, string savedValue)
    {
      // In the string form an empty loaded value means nothing was loaded. loadedValue must not be
      // null, because its Length is read.
      if (!this.ReapplyStyleDefaults && this.OkayToSetReapplyStyleDefaults() &&
          loadedValue.Length > 0 && loadedValue != savedValue)
      {
        this.ReapplyStyleDefaults = true;
      }
    }

    // ----------------------------------------------------------
    // PutReapplyFoundationDefaults
    //
    // A helper to be used by the load-of-values to decide if the
    // foundation defaults need to be re-applied.  This function
    // should be called from within the load-of-values process
    // when it has found values that usually have a default
    // value associated (enter defaults sreen).
    // ----------------------------------------------------------
    public void PutReapplyFoundationDefaults(string loadedValue, string savedValue)
    {
      // Has the same conditions as the style version, but is gated by
      // OkayToSetReapplyFoundationDefaults and sets ReapplyFoundationDefaults.
      if (!this.ReapplyFoundationDefaults && this.OkayToSetReapplyFoundationDefaults() &&
          loadedValue.Length > 0 && loadedValue != savedValue)
      {
        this.ReapplyFoundationDefaults = true;
      }
    }
    public void PutReapplyFoundationDefaults(int loadedValue, int savedValue)
    {
      // The integer form treats -1 as no loaded value, so only a real, different value raises the
      // foundation flag.
      if (!this.ReapplyFoundationDefaults && this.OkayToSetReapplyFoundationDefaults() &&
          loadedValue != -1 && loadedValue != savedValue)
      {
        this.ReapplyFoundationDefaults = true;
      }
    }

    // ----------------------------------------------------------
    // PutReapplyNonFoundationDefaults
    //
    // A helper to be used by the load-of-values to decide if the
    // non-foundation defaults need to be re-applied.  This function
    // should be called from within the load-of-values process
    // when it has found values that usually have a default
    // value associated (enter defaults sreen).
    // ----------------------------------------------------------
    public void PutReapplyNonFoundationDefaults(string loadedValue, string savedValue)
    {
      // The string form for non-foundation defaults. An empty loaded value is ignored, and
      // loadedValue must not be null.
      if (!this.ReapplyNonFoundationDefaults && this.OkayToSetReapplyNonFoundationDefaults() &&
          loadedValue.Length > 0 && loadedValue != savedValue)
      {
        this.ReapplyNonFoundationDefaults = true;
      }
    }
    public void PutReapplyNonFoundationDefaults(int loadedValue, int savedValue)
    {
      // The integer form for non-foundation defaults, where -1 is ignored.
      if (!this.ReapplyNonFoundationDefaults && this.OkayToSetReapplyNonFoundationDefaults() &&
          loadedValue != -1 && loadedValue != savedValue)
      {
        this.ReapplyNonFoundationDefaults = true;
      }
    }
    public void PutReapplyNonFoundationDefaults(ABSymbolTree3Doc loadedValue, ABSymbolTree3Doc savedValue,
                                                XVDataRes.ResQuestSection questionSection)
    {
      // Compares two answer trees question by question for one section. This form does not skip
      // missing loaded values the way the scalar overloads do.
      if (!this.ReapplyNonFoundationDefaults && this.OkayToSetReapplyNonFoundationDefaults())
      {
        ABPairSet qualFilters = new ABPairSet();
      
        Questions questions = this.GetQuestions((int)questionSection);
        int qualCount = questions.Count;

        CreateSectionFilter(qualFilters, xvDataQuestSectTags[(int)questionSection]);

        for (int i = 0; i < qualCount; ++i)
        {
          string questionTag = questions[i].Tag;

          // Both lookups start from the same tag and 0, so each tree is read with an identical key
          // and filter.
          ABPair loadedSearchPair = new ABPair(questionTag, 0);
          ABPair savedSearchPair = new ABPair(questionTag, 0);

          loadedValue.GetAnswer(qualFilters, loadedSearchPair);
          savedValue.GetAnswer(qualFilters, savedSearchPair);

          double loadedDouble = loadedSearchPair.Answer.GetDouble();
          double savedDouble = savedSearchPair.Answer.GetDouble();

          // Answers are compared as doubles. The first question whose loaded and saved answers
          // differ raises the flag and ends the loop, and later questions are not read.
          if (loadedDouble != savedDouble)
          {
            this.ReapplyNonFoundationDefaults = true;
            return;
          }
        }
      }
    }

    // ----------------------------------------------------------
    // ModifyBelowGradeRooms
    //
    // ----------------------------------------------------------
    public void ModifyBelowGradeRooms()
    {

      // Clears the below-grade mark on every room, but only when BelowGradeRoomsApply says such
      // rooms do not apply. Otherwise rooms are left unchanged.
      if (!BelowGradeRoomsApply())
      {
        // Alter all rooms to remove "below grade" status.
        XVRoomsDoc     pRooms = new XVRoomsDoc(this.XVRooms);
        XVRoomDoc      pRoom = new XVRoomDoc();

        if (pRooms.GetFirst(pRoom))
        {
          do
          {
            if (pRoom.BelowGrade)
              pRoom.BelowGrade = false;
          } while (pRooms.GetNext(pRoom, pRoom));
        }
      }
    }

        // ----------------------------------------------------------
    // DeleteBelowGradeRooms
    //
    // ----------------------------------------------------------
    public void DeleteBelowGradeRooms()
    {
      if (!BelowGradeRoomsApply())
      {
        // Delete all rooms that were marked "below grade."
        XVRoomsDoc pRooms = new XVRoomsDoc(this.XVRooms);
        XVRoomDoc pRoom = new XVRoomDoc();

        if (pRooms.GetFirst(pRoom))
        {
          int i = 0;
          int nRooms = pRooms.Count();
          // The ID array is sized to the room count, so it can hold every room even if all are
          // below grade. i counts the slots filled.
          int [] roomIDs_to_delete = new int[nRooms];
          do
          {
            if (pRoom.BelowGrade)
            {
              int id = pRoom.ID;
              roomIDs_to_delete[i] = id;
              ++i;
            }
          }
          while (pRooms.GetNext(pRoom, pRoom));

          // Deletion runs only after the GetFirst/GetNext walk has finished, so the collection
          // being walked is not changed while it is being walked.
          for (int x = 0; x<i; ++x)
          {
            DeleteRoom (roomIDs_to_delete[x]);
          }
        }
      }
    }

    // ----------------------------------------------------------
    // BelowGradeRoomsApply
    //
    // Return trus if below grade rooms can be displayed to end user
    // ----------------------------------------------------------
    public bool BelowGradeRoomsApply()
    {
      // Condo BWI and condo AB projects never show below-grade rooms, whatever their structure or
      // foundation shares are.
      if (this.IsCondoBWI || this.IsCondoAB)
        return false;
      // Any positive share for the structure type returned by GetProfileTag(5) is enough on its
      // own.
      if (GetPercentStructType(QualityWizardPointSystem.GetProfileTag(5)) > 0) 
      {
        return true;
      }
      // Otherwise the project needs a basement or half-basement share above zero together with a
      // finished-basement percentage above zero. A basement with 0 finished returns false.
      if (GetPercentFoundConstr("B") > 0 || GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT) > 0)
      {
        if (PercentBasementFinished > 0)
        {
          return true;
        }
      }
      return false;
    }

    // ----------------------------------------------------------
    // PutWindowsDefaults
    //
    // Set default windows to match quality, if any.
    // ----------------------------------------------------------
    public void PutWindowsDefaults()
    {
      // EldaVio builds never receive default windows. The check is repeated in
      // ProcessWindowDataBlock for direct callers.
      if(BuildType.IsEldaVio == true)
        return;

      // Defaults are applied only if none of the three window sections (type, material, size) was
      // edited. Editing any one of them blocks all default windows.
      bool DefaultsOkay = (!GetQuestionSectionEdited((int)ResQuestSection.WindowType)) &&
                          (!GetQuestionSectionEdited((int)ResQuestSection.WindowMaterial)) &&
                          (!GetQuestionSectionEdited((int)ResQuestSection.WindowSize));

      if (DefaultsOkay)
      {
        IHBlockArray blocks = new IHBlockArray();

        // The two branch names form a path into the data hierarchy. The matching conditional
        // blocks are added to blocks, which is then handed to ProcessWindowDataBlock as a whole.
        List<string> branchPath = new List<string>
          {DATA_ITEM_HIER_BRANCH, DEFAULT_WINDOWS_ITEM_HIER_BRANCH};
        GetConditionalDataBlocks(branchPath, blocks);

        ProcessWindowDataBlock(blocks);
      }
    }

    // ----------------------------------------------------------
    // ProcessWindowDataBlock
    //
    // Processes the default windows data block for the given quality,
    // adding in the XVWindow rows to the project.
    // ----------------------------------------------------------
    private void ProcessWindowDataBlock(IList<IHBlock> windowDataBlocks)
    {
      if (BuildType.IsEldaVio == true)
        return;

      // Wipe out any existing windows so don't add to project ...
      XVDoc xvDoc = this.NewXVDoc;
      XVWindowsDoc windowsDoc = xvDoc.XVWindows;
      // Every existing window row is removed before processing, so the defaults replace the
      // project's windows rather than adding to them. This happens even when the blocks produce no
      // windows.
      windowsDoc.RemoveAll();

      List<string> invalidExpressions = new List<string>();

      // Put the windows into the project.
      List<XVWindowDoc> windowDocs = new List<XVWindowDoc>();

      // Declared outside the block loop, so only the first WNM command across all blocks sets
      // DefaultWindowsMaterial.
      bool firstTime = true;

      int numDataBlocks = windowDataBlocks.Count;
      for (int i=0; i<numDataBlocks; ++i)
      {
        IHBlock windowDataBlock = windowDataBlocks[i];

        int pos = 0;
        string type;
        string tagOrValue;
        bool closure;

        // Each block starts with a fresh window. A COUNT left pending in one block is therefore
        // never merged with commands from the next.
        XVWindowDoc windowDoc = new XVWindowDoc();

        bool haveQualifiedCommand = false;

        // ParseCommand advances pos through the block text one command at a time. The loop ends
        // when it reports no further command.
        while (this.ParseCommand(out type, out tagOrValue, ref pos, out closure,
                                 windowDataBlock.Data, "", ""))
        {
          switch (type)
          {
            case "WNM":

              if (firstTime)
              {
                this.DefaultWindowsMaterial = tagOrValue;
                firstTime = false;
              }

              // If already qualifiedCommand, then add windowDoc.
              if (haveQualifiedCommand)
              {
                // A WNM command closes the previous window if that window has a usable count, then
                // starts a new one with the given material.
                AddWindow(windowDocs, windowDoc);
                haveQualifiedCommand = false;
              }

              windowDoc = new XVWindowDoc() { Material = tagOrValue };
              break;

            case "WT":

              // WT and WS change the current window even after COUNT. The window is added only at
              // the next WNM or at the end of the block, so it is saved with its final type and
              // size.
              windowDoc.Type = tagOrValue;
              break;

            case "WS":

              windowDoc.Size = tagOrValue;
              break;

            case "COUNT":

              // Expressions that fail to evaluate are collected in invalidExpressions. A null
              // result drops the current window, even if an earlier COUNT had qualified it.
              double? tmpValue = this.EvalExpression(tagOrValue, invalidExpressions);
              
              if (tmpValue == null)
              {
                haveQualifiedCommand = false;
                break;
              }

              // Round it to an integer for procesing.
              // Any window derived from a WNM command which has count= value rounding
              // to zero as an integer does NOT get created.
              double floatVal = tmpValue.Value;

              // Round it to an integer. Have to add 0.5 on all numbers.
              int intCount = (int)Math.Floor(floatVal + 0.5);

              // Rounding is floor(x + 0.5), so 2.5 gives 3, 2.4 gives 2, and 0.4 gives 0. A zero
              // count drops the window.
              if (intCount == 0)
              {
                haveQualifiedCommand = false;
                break;
              }

              windowDoc.Count = intCount;

              haveQualifiedCommand = true;
              break;

            default:
              break;
          }
        }
        
        // If any pending new windows doc with a tag value, add it to the project doc now.
        if (haveQualifiedCommand)
          this.AddWindow(windowDocs, windowDoc);
      }

      // The merged list is written to the project only after all blocks are read. By then
      // duplicates have already been combined by AddWindow.
      foreach (XVWindowDoc windowDoc in windowDocs)
      {
        windowsDoc.Add(windowDoc);
      }

      // Invalid expressions are reported together, in a single call, after the windows are stored.
      if (invalidExpressions.Count > 0)
        this.HandleInvalidExpressions(invalidExpressions);
    }

    // ----------------------------------------------------------
    // AddWindow
    //
    // Used by ProcessWindowDataBlock() to aggregates properly
    // duplicate windows into the same windowsDoc.
    // ----------------------------------------------------------
    private void AddWindow(IList<XVWindowDoc> windowsDoc, XVWindowDoc windowDoc)
    {
      int windowsDocCount = windowsDoc.Count;

      bool addedDoc = false;

      for (int i=0; i<windowsDocCount; ++i)
      {
        XVWindowDoc window = windowsDoc[i];

        // Windows are the same when material, type and size are all equal under string.Equals,
        // where two nulls also count as equal. For example, two matching windows with counts 2 and
        // 3 become one with count 5.
        if (string.Equals(window.Material, windowDoc.Material)
            && string.Equals(window.Type, windowDoc.Type) && string.Equals(window.Size, windowDoc.Size))
        {
          window.Count += windowDoc.Count;
          addedDoc = true;
          break;
        }
      }

      if (!addedDoc)
      {
        // Display descriptions are looked up only for the first window of each material/type/size
        // combination. Merged duplicates reuse the stored descriptions.
        windowDoc.MaterialDesc = GetDescriptionFromQuestionSection(ResQuestSection.WindowMaterial, windowDoc.Material);
        windowDoc.TypeDesc = GetDescriptionFromQuestionSection(ResQuestSection.WindowType, windowDoc.Type);
        windowDoc.SizeDesc = GetDescriptionFromQuestionSection(ResQuestSection.WindowSize, windowDoc.Size);

        windowsDoc.Add(windowDoc);
      }
    }
    
    /// <summary>
    /// Creates one fireplace row per answered fireplace, and spreads the additional-option answers
    /// across those rows in order. It works only on builds that are not EldaVio, and only when no
    /// fireplace rows exist and neither fireplace section was edited.
    /// </summary>
    public void ExtractFireplaceDocsFromDefaults()
    {
      if ((BuildType.IsEldaVio == false)
          && (this.NewXVDoc.Fireplaces.Count <= 0)
          && ((GetQuestionSectionEdited((int)ResQuestSection.Fireplaces) == false)
          && (GetQuestionSectionEdited((int)ResQuestSection.AdditionalFireplaceOptions) == false)))
      {
        int fireplaceTotalCount;
        List<string> fireplaces;
        DictionaryEntry[] availableFireplaceTypes;
        int AFPQuestionCount;
        string[] optionGroups;
        string[] optionGroupsDisp;
        string[] optionDescs;
        string[] optionDisps;
        string[] optionTags;
        int[] optionValues;

        this.GetFireplaceTypesAndOptions(
          out fireplaceTotalCount, out fireplaces, out availableFireplaceTypes, out AFPQuestionCount,
          out optionGroups, out optionGroupsDisp, out optionDescs, out optionDisps, out optionTags,
          out optionValues);

        XVFireplacesDoc fireplacesDoc = this.NewXVDoc.Fireplaces;
        // This names the same array as optionValues, not a copy. The decrements below therefore
        // change optionValues too.
        int[] doneFireplaceOptionValues = optionValues;
        string fireplaceTypeString = GetFireplaceTypeString(availableFireplaceTypes);

        for (int i = 0; i < fireplaceTotalCount; ++i)
        {
          int[] fireplaceOptionValues = new int[AFPQuestionCount];

          for (int j = 0; j < AFPQuestionCount; j++)
          {
            // Each option's answered count is handed out one per fireplace, starting from the
            // first. With three fireplaces and an option answered 2, fireplaces 0 and 1 get 1 and
            // fireplace 2 gets 0.
            if (doneFireplaceOptionValues[j] > 0)
            {
              fireplaceOptionValues[j] = 1;
              --doneFireplaceOptionValues[j];
            }
          }

          // Every row carries the full comma-joined lists of types, option groups, descriptions
          // and tags. Only FireplaceType and OptionValues differ between rows.
          XVFireplaceDoc fireplaceDoc = new XVFireplaceDoc()
          {
            FireplaceIndex = i,
            FireplaceType = fireplaces[i],
            FireplaceTypes = fireplaceTypeString,
            OptionGroups = string.Join(",", optionGroups),
            OptionDescs = string.Join(",", optionDescs),
            OptionTags = string.Join(",", optionTags),
            OptionValues = GetFireplaceOptionValuesString(fireplaceOptionValues)
          };

          fireplacesDoc.Add(fireplaceDoc);
        }
      }
    }

    /// <summary>
    /// Reads the fireplace section, producing one translated type name per answered fireplace, and
    /// the additional-options section, producing parallel arrays indexed by option question. Every
    /// out value is assigned on each path.
    /// </summary>
    public void GetFireplaceTypesAndOptions(out int fireplaceTotalCount, out List<string> fireplaces,
        out DictionaryEntry[] availableFireplaceTypes, out int AFPQuestionCount,
        out string[] optionGroups, out string[] optionGroupsDisp,
        out string[] optionDescs, out string[] optionDisps, out string[] optionTags,
        out int[] optionValues)
    {
      fireplaceTotalCount = 0;
      fireplaces = new List<string>();

      ABPairSet qualFilters = new ABPairSet();

      Questions pQuestions = this.GetQuestions((int)ResQuestSection.Fireplaces);
      ABSymbolTree3Doc lXpertVars = ((ProjectDoc)this.EstData).Info.XpertVars;

      int qualCount = pQuestions.Count;

      CreateSectionFilter(qualFilters, xvDataQuestSectTags[(int)ResQuestSection.Fireplaces]);

      availableFireplaceTypes = new DictionaryEntry[qualCount];

      for (int i = 0; i < qualCount; ++i)
      {
        string desc = EstData.Translator.IHEldaVioRealToDisp(pQuestions[i].Desc, ProfileCode);
        // Each entry pairs the stored description (key) with its translated form (value). The
        // translated value is what GetFireplaceTypeString joins.
        availableFireplaceTypes[i] = new DictionaryEntry(pQuestions[i].Desc, desc);

        string answer = pQuestions[i].Tag;

        ABPair searchPair = new ABPair(answer, 0);

        lXpertVars.GetAnswer(qualFilters, searchPair);

        int existingValue = searchPair.Answer.GetInt();

        // An answer n repeats the translated description n times. Answers of 2 and 1 for two
        // questions give three entries and a total count of 3, and zero or negative answers add
        // nothing.
        for (int j = 0; j < existingValue; ++j)
        {
          fireplaces.Add(desc);
          ++fireplaceTotalCount;
        }
      }

      ABPairSet qualFilters2 = new ABPairSet();

      Questions pQuestions2 = this.GetQuestions((int)ResQuestSection.AdditionalFireplaceOptions);
      ABSymbolTree3Doc lXpertVars2 = ((ProjectDoc)EstData).Info.XpertVars;

      // All six option arrays are sized to this count and share the same index, so position i in
      // each describes option question i.
      AFPQuestionCount = pQuestions2.Count;

      CreateSectionFilter(qualFilters2, xvDataQuestSectTags[(int)ResQuestSection.AdditionalFireplaceOptions]);

      optionGroups = new string[AFPQuestionCount];
      optionGroupsDisp = new string[AFPQuestionCount];
      optionDescs = new string[AFPQuestionCount];
      optionDisps = new string[AFPQuestionCount];
      optionTags = new string[AFPQuestionCount];
      optionValues = new int[AFPQuestionCount];

      for (int i = 0; i < AFPQuestionCount; ++i)
      {
        string tag = pQuestions2[i].Tag;
        string desc = this.EstData.Translator.IHEldaVioRealToDisp(pQuestions2[i].Desc, ProfileCode);
        string groupDisp = this.EstData.Translator.IHEldaVioRealToDisp(pQuestions2[i].Group, ProfileCode);

        optionGroups[i] = pQuestions2[i].Group;
        optionGroupsDisp[i] = groupDisp;
        optionDescs[i] = pQuestions2[i].Desc;
        optionDisps[i] = desc;
        optionTags[i] = tag;

        ABPair searchPair2 = new ABPair(tag, 0);

        lXpertVars2.GetAnswer(qualFilters2, searchPair2);

        // Answer value that is 1 or greater is affirmed. Also 'Yes'.
        int existingValue = searchPair2.Answer.GetInt();

        // The raw integer answer is stored unchanged. ExtractFireplaceDocsFromDefaults treats it
        // as the number of fireplaces that receive the option.
        optionValues[i] = existingValue;
      }
    }

    private static string GetFireplaceTypeString(DictionaryEntry[] availableFireplaceTypes)
    {
      int count = availableFireplaceTypes.Length;
      string[] strings = new string[count];
      for (int i = 0; i < count; ++i)
      {
        // Joins the translated names (the entry values) with commas, keeping the order of the
        // questions.
        strings[i] = availableFireplaceTypes[i].Value.ToString();
      }
      return string.Join(",", strings);
    }

    private static string GetFireplaceOptionValuesString(int[] optionValues)
    {
      int count = optionValues.Length;
      string[] strings = new string[count];
      for (int i = 0; i < count; ++i)
      {
        // For example, {1, 0, 1} becomes "1,0,1".
        strings[i] = optionValues[i].ToString();
      }
      return string.Join(",", strings);
    }

    // ----------------------------------------------------------
    // FillMRIArray
    //
    //  Called to fill mriArray with the info from all rooms and decorations
    //  that have been marked.  Call this before calling FillInputDataFromMRIArray,
    //  below.
    // ----------------------------------------------------------
    public void FillMRIArray(MultiRoomInfoArray mriArray, XVRoomsDoc pRooms, GroupMarks grpMarks)
    {
      // clear the array just in case it's got stuff from a previous call 
      mriArray.Clear();

      // The total over marked rooms is computed before the walk, so each room's fraction can be
      // taken against it.
      double totalCalculatedSFForMarkedRooms =
        GetTotalCalculatedSFForMarkedRooms(pRooms, grpMarks);

      // traverse the rooms collection looking at each individual room
      XVRoomDoc pRoom = new XVRoomDoc();
      if (pRooms.GetFirst(pRoom))
      {
        do
        {
          if (grpMarks.IsMarked(pRoom.ID))
          {
            ABSymbolTree3Doc inputData = pRoom.XpertVars;

            double roomCalculatedSF = GetRoomCalculatedSF(pRoom);

            double areaFract = 0.0;
            // The fraction is the room's share of the marked total. Marked rooms of 300 and 100
            // give 0.75 and 0.25, and a total of zero or less leaves every fraction at 0 instead
            // of dividing.
            if (totalCalculatedSFForMarkedRooms > 0)
              areaFract = roomCalculatedSF / totalCalculatedSFForMarkedRooms;

            // Each entry keeps the room's own input data, its area fraction and the room object,
            // and entries are added in walk order.
            MultiRoomInfo mriThis = new MultiRoomInfo(inputData, areaFract, pRoom);

            mriArray.Add(mriThis);
          }
        } while (pRooms.GetNext(pRoom, pRoom));
      }
    }

    // ----------------------------------------------------------
    // FillInputDataFromMRIArray
    // ----------------------------------------------------------
    public void FillInputDataFromMRIArray(ABSymbolTree3Doc inputData,
      MultiRoomInfoArray mriArray, ResQuestSection sect)
    {
      bool isMultiRoomQualityTag;

      // Forwards to the overload that also reports whether the result is a multi-room quality tag.
      // That flag is discarded here.
      FillInputDataFromMRIArray(inputData, mriArray, sect, out isMultiRoomQualityTag);
    }
  }
}
