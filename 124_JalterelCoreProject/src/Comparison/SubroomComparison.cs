using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
   /// <summary>
   /// Methods used to compare the individual subrooms of the room grouping
   /// </summary>
   public static class SubroomComparison
   {
      /// <summary>
      /// Minimum confidence to be considered as a match
      /// </summary>
      private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;

      private delegate SubroomComparisonResults CreateSubroomComparisonResultsDelegate( SubroomInfo subroomInfo );
      private delegate SubroomComparisonResult CreateSubroomComparisonResultDelegate( SubroomInfo subroomInfo, int subroomIdx );

      private const double WEIGHT_INDEX = 8f;
      private const double WEIGHT_DESC = 25f;
      private const double WEIGHT_TYPE = 42f;
      private const double WEIGHT_VARIABLES = 25f;

      /// <summary>
      /// Compares subrooms of room groupings
      /// </summary>
      /// <param name="groupingResults">Results of comparing groupings of two estimates</param>
      /// <param name="est1">First estimate being compared</param>
      /// <param name="est2">Second estimate being compared</param>
      /// <param name="modification">True if a modification is being performed; otherwise false</param>
      public static void CompareSubrooms( GroupingComparisonResults groupingResults, Busi.LaborMinimumVirtualizor est1, Busi.LaborMinimumVirtualizor est2, bool modification )
      {
         // Null entries in the grouping results are skipped. Missing walls are compared only after
         // the subroom results for that grouping exist.
         foreach ( GroupingComparisonResult result in groupingResults )
         {
            if ( result != null )
            {
               CompareSubrooms( result, est1, est2, modification );   //compare subrooms of the groupings
               MissingWallComparison.CompareMissingWalls( result.SubroomResults, modification );   //compare missing walls
            }
         }
      }

      /// <summary>
      /// Compares subrooms of a room grouping
      /// </summary>
      /// <param name="grpResult">Result of comparing groupings of the two estimates</param>
      /// <param name="est1">First estimate being compared</param>
      /// <param name="est2">Second estimate being compared</param>
      /// <param name="modification">True if a modification is being performed; otherwise false</param>
      private static void CompareSubrooms( GroupingComparisonResult grpResult, Busi.LaborMinimumVirtualizor est1, Busi.LaborMinimumVirtualizor est2, bool modification )
      {
         // Added or removed groupings have no counterpart, so every subroom in them is reported as
         // unmatched on the one side that exists.
         ComparisonType comparisonType = grpResult.GetComparisonType();
         if ( comparisonType == ComparisonType.Added )
            AddSubroomsFromNonMatchedGrouping( grpResult, grpResult.GroupIDs2[0], est2, CreateSubroomComparisonResultsWithSubroomInfo2, CreateSubroomComparisonResultWithSubroomIndex2 );
         else if ( comparisonType == ComparisonType.Removed )
            AddSubroomsFromNonMatchedGrouping( grpResult, grpResult.GroupIDs1[0], est1, CreateSubroomComparisonResultsWithSubroomInfo1, CreateSubroomComparisonResultWithSubroomIndex1 );
         else
         {
            //subrooms must be compared - start by getting all subrooms in each grouping
            SubroomInfo subroomInfo1 = new SubroomInfo( est1, grpResult.GroupIDs1[0] );
            SubroomInfo subroomInfo2 = new SubroomInfo( est2, grpResult.GroupIDs2[0] );

            //if one grouping is empty, just add the subroom entries from the other one
            if ( subroomInfo1.Count == 0 )
               AddSubroomsFromNonMatchedGrouping( grpResult, grpResult.GroupIDs2[0], est2, CreateSubroomComparisonResultsWithSubroomInfo2, CreateSubroomComparisonResultWithSubroomIndex2 );
            else if ( subroomInfo2.Count == 0 )
               AddSubroomsFromNonMatchedGrouping( grpResult, grpResult.GroupIDs1[0], est1, CreateSubroomComparisonResultsWithSubroomInfo1, CreateSubroomComparisonResultWithSubroomIndex1 );
            else
            {
               // These two collections are shared by all the passes below: bestMatches holds est1
               // to est2 pairings and the other holds the winning confidence for each est2 index.
               Matches bestMatches = new Matches();
               MatchConfidences highestConfidenceLevelForSecondEst = new MatchConfidences();

               //want to figure out which subrooms are the best match with a full set compare.  This will involve comparing each subroom in est1
               //to all of the subrooms in est2 - want to find out what the best match is so we can do a sequence and assign.  Also, then will have
               //to do the best match from est2 - will have to see if there is a reverse match as well...

               List<int> subroomIndexes2 = GetAllSubroomIndexes( subroomInfo2 );

               int subCount1 = subroomInfo1.Count;
               for ( int subIndex1 = 0; subIndex1 < subCount1; subIndex1++ )
               {
                  // The est1 subrooms are processed in index order, which matters because
                  // SetBestMatch gives ties to the earliest claimant.
                  CompareSubroom1AgainstSubroom2FullSet( subroomInfo1, subroomInfo2, subIndex1, subroomIndexes2, modification, bestMatches, highestConfidenceLevelForSecondEst );
               }

               grpResult.SubroomResults = CreateSubroomResultsFromMatches( subroomInfo1, subroomInfo2, bestMatches, highestConfidenceLevelForSecondEst );
            }
         }
      }

      /// <summary>
      /// Builds a result for each subroom of a single grouping. The callbacks set only one index,
      /// so each result comes out as added or removed.
      /// </summary>
      private static void AddSubroomsFromNonMatchedGrouping( GroupingComparisonResult grpResult, int grpID, Busi.LaborMinimumVirtualizor virtualizor, CreateSubroomComparisonResultsDelegate CreateSubroomComparisonResultsMethod, CreateSubroomComparisonResultDelegate CreateSubroomComparisonResultMethod )
      {
         SubroomInfo subroomInfo = new SubroomInfo( virtualizor, grpID );
         // Leaves SubroomResults untouched when the grouping has no subrooms.
         if ( subroomInfo.Count > 0 )
         {
            SubroomComparisonResults retResults = CreateSubroomComparisonResultsMethod( subroomInfo );
            if ( retResults != null )
            {
               for ( int idx = 0; idx < subroomInfo.Count; idx++ )
               {
                  retResults.Add( CreateSubroomComparisonResultMethod( subroomInfo, idx ) );
               }
               grpResult.SubroomResults = retResults;
            }
         }
      }

      /// <summary>
      /// The callbacks choose which side, first or second, receives the SubroomInfo and the index,
      /// so one routine can build both added and removed results.
      /// </summary>
      private static SubroomComparisonResults CreateSubroomComparisonResultsWithSubroomInfo1( SubroomInfo subroomInfo1 )
      {
         return new SubroomComparisonResults { SubroomInfo1 = subroomInfo1 };
      }

      private static SubroomComparisonResults CreateSubroomComparisonResultsWithSubroomInfo2( SubroomInfo subroomInfo2 )
      {
         return new SubroomComparisonResults { SubroomInfo2 = subroomInfo2 };
      }

      private static SubroomComparisonResult CreateSubroomComparisonResultWithSubroomIndex1( SubroomInfo subroomInfo1, int subroomIndex1 )
      {
         SubroomComparisonResult retResult = new SubroomComparisonResult { SubroomIndex1 = subroomIndex1 };
         SetVariableDifferencesForUnmatchedSubrooms( subroomInfo1, subroomIndex1, retResult );
         return retResult;
      }

      private static SubroomComparisonResult CreateSubroomComparisonResultWithSubroomIndex2( SubroomInfo subroomInfo2, int subroomIndex2 )
      {
         SubroomComparisonResult retResult = new SubroomComparisonResult { SubroomIndex2 = subroomIndex2 };
         SetVariableDifferencesForUnmatchedSubrooms( subroomInfo2, subroomIndex2, retResult );
         return retResult;
      }

      /// <summary>
      /// Gets all subroom indexes from the <b>subroomInfo</b>
      /// </summary>
      /// <param name="subroomInfo">Source of <see cref="SubroomInfo"/></param>
      /// <returns>Returns the indexes to all of the inputted subrooms</returns>
      private static List<int> GetAllSubroomIndexes( SubroomInfo subroomInfo )
      {
         List<int> subIndexes = new List<int>();
         for ( int subroomIdx = 0; subroomIdx < subroomInfo.Count; subroomIdx++ )
         {
            subIndexes.Add( subroomIdx );
         }
         return subIndexes;
      }

      /// <summary>
      /// Compares one subroom from the first estimate to the entire set of subrooms in the second estimate;
      /// the best matches are added to the <paramref name="bestMatches"/>.
      /// </summary>
      /// <param name="subroomInfo1">All subrooms in the grouping from the first estimate</param>
      /// <param name="subroomInfo2">All subrooms in the grouping from the second estimate</param>
      /// <param name="subroomIdx1">Index of the subrooms in the first estimate that is being compared to the entire set of subrooms in the second estimate</param>
      /// <param name="subrooms2">Indexes of subrooms in the second estimate that should be compared to <paramref name="subroomIdx1"/></param>
      /// <param name="modification">True if a modification is being performed; otherwise false</param>
      /// <param name="bestMatches">Subroom 1/2 pairings that have the best match</param>
      /// <param name="highestConfidenceLevelsForSecondEst">Best confidence level for each subroom in the second estimate</param>
      private static void CompareSubroom1AgainstSubroom2FullSet( SubroomInfo subroomInfo1, SubroomInfo subroomInfo2, int subroomIdx1, List<int> subrooms2, bool modification, Matches bestMatches, MatchConfidences highestConfidenceLevelsForSecondEst )
      {
         MatchConfidences matches2 = FindMatches( subroomInfo1, subroomInfo2, subroomIdx1, subrooms2, modification );
         SetBestMatch( subroomInfo1, subroomInfo2, subroomIdx1, subrooms2, modification, matches2, bestMatches, highestConfidenceLevelsForSecondEst );
      }

      /// <summary>
      /// Finds matches based on confidence level between the subroom at index <paramref name="subroomIdx1"/>
      /// of <paramref name="subroomInfo1"/> compared to all of the subrooms in <paramref name="subroomInfo2"/>
      /// at the indexes found in <paramref name="subrooms2"/>.
      /// </summary>
      /// <param name="subroomInfo1">All subrooms in the grouping from the first estimate</param>
      /// <param name="subroomInfo2">All subrooms in the grouping from the second estimate</param>
      /// <param name="subroomIdx1">Index of the subroom in the first estimate that is being compared to the entire set of subrooms in the second estimate</param>
      /// <param name="subrooms2">Indexes of subrooms in the second estimate that should be compared to <paramref name="subroomIdx1"/></param>
      /// <param name="modification">True if a modification is being performed; otherwise false</param>
      /// <returns>Confidence levels that <paramref name="subroomIdx1"/> is the same subroom as the ones found at the indexes <paramref name="subrooms2"/> of <paramref name="subroomInfo2"/></returns>
      private static MatchConfidences FindMatches( SubroomInfo subroomInfo1, SubroomInfo subroomInfo2, int subroomIdx1, List<int> subrooms2, bool modification )
      {
         MatchConfidences matches = new MatchConfidences();

         //compare to all of items in the other estimate subset
         foreach ( int subroomIdx2 in subrooms2 )
         {
            double confCalc = CompareSubrooms( subroomInfo1, subroomIdx1, subroomInfo2, subroomIdx2, modification );
            // A confidence of zero or less is never recorded, so such a subroom of est2 can never
            // become this subroom's match.
            if ( SysMath.CompareDoubles( confCalc, 0f ) > 0 )
            {
               // An exact score of 1 discards all earlier candidates and stops the scan, so the
               // first perfect match in subrooms2 wins even if a later subroom is also perfect.
               if ( SysMath.CompareDoubles( confCalc, 1f ) == 0 )
               {
                  matches.Clear();
                  matches.Add( subroomIdx2, 1f );
                  break;
               }
               else
                  matches.Add( subroomIdx2, confCalc );
            }
         }
         return matches;
      }

      /// <summary>
      /// Compares two subrooms as a match with the description code matched to describe it
      /// </summary>
      /// <param name="subroomInfo1">Subrooms in the dimension/sketch subroom-grouping from the first estimate</param>
      /// <param name="subroomIdx1">Index of the first estimate's subroom being compared to a subroom in subroomInfo2</param>
      /// <param name="subroomInfo2">Subrooms in the dimension/sketch subroom-grouping from the second estimate</param>
      /// <param name="subroomIdx2">Index in the second estimate's subroom being compared to the a subroom in subroomInfo1</param>
      /// <param name="modification">Determines if the comparison method is being used to version a modification; false if versioning a finalization</param>
      /// <returns>
      /// Returns how sure we are that the subroom in the first estimate is at the same location
      /// as the subroom in the second estimate, based on percent change. 
      /// </returns>
      private static double CompareSubrooms( SubroomInfo subroomInfo1, int subroomIdx1, SubroomInfo subroomInfo2, int subroomIdx2, bool modification )
      {
         ConfidenceFactor confidenceFactor = new ConfidenceFactor();

         //Don't allow comparisons to the blank line item
         if ( subroomIdx1 == 0 && subroomIdx2 == 0 )
            return 1;

         // Position only counts when versioning a modification. Otherwise the weights are 25, 42
         // and 25, which total 92 and leave out the index weight of 8.
         if ( modification )
            confidenceFactor.AddWeightedValue( CompareIndexes( subroomIdx1, subroomIdx2 ), WEIGHT_INDEX );

         confidenceFactor.AddWeightedValue( GroupingComparison.CompareGrpCodes( subroomInfo1.GetDescription( subroomIdx1 ), subroomInfo2.GetDescription( subroomIdx2 ), modification ), WEIGHT_DESC );
         confidenceFactor.AddWeightedValue( CompareTypes( subroomInfo1, subroomIdx1, subroomInfo2, subroomIdx2 ), WEIGHT_TYPE );
         confidenceFactor.AddWeightedValue( CompareVariablesForMatching( subroomInfo1, subroomIdx1, subroomInfo2, subroomIdx2 ), WEIGHT_VARIABLES );

         return confidenceFactor.Value;
      }

      /// <summary>
      /// Compares index positions of two subrooms
      /// </summary>      
      /// <param name="subroomIdx1"></param>
      /// <param name="subroomIdx2"></param>
      /// <returns>1 if indexes are the same; 0 otherwise</returns>
      private static double CompareIndexes( int subroomIdx1, int subroomIdx2 )
      {
         return subroomIdx1 == subroomIdx2 ? 1.0 : 0.0;
      }

      /// <summary>
      /// Compares two subrooms as a match with the subroom types being part of the description matching algorithm
      /// </summary>
      /// <param name="subroomInfo1">Subrooms in the dimension/sketch subroom-grouping from the first estimate</param>
      /// <param name="subroomIdx1">Index of the first estimate's subroom being compared</param>
      /// <param name="subroomInfo2">Subrooms in the dimension/sketch subroom-grouping from the second estimate</param>
      /// <param name="subroomIdx2">Subroom index in subroomInfo2 being compared to subroomInfo1 at index subroomIdx1</param>
      /// <returns>
      /// 1 if both are sketches of the same type or both are dimensioned of the same type; 0 otherwise
      /// </returns>
      private static double CompareTypes( SubroomInfo subroomInfo1, int subroomIdx1, SubroomInfo subroomInfo2, int subroomIdx2 )
      {
         // A sketch grouping never matches a dimensioned grouping, whatever the subtypes are.
         if ( subroomInfo1.IsSketch != subroomInfo2.IsSketch )
            return 0;
         else
         {
            if ( subroomInfo1.IsSketch )
            {
               if ( subroomInfo1.GetSketchType( subroomIdx1 ) != subroomInfo2.GetSketchType( subroomIdx2 ) )
                  return 0;
               return 1;
            }
            else
            {
               if ( subroomInfo1.GetDimensionedType( subroomIdx1 ) != subroomInfo2.GetDimensionedType( subroomIdx2 ) )
                  return 0;
               return 1;
            }
         }
      }

      /// <summary>
      /// Compares the variables (ex: square footages) of two sets of dim/sketch subroom-groupings to determine if they match
      /// </summary>
      /// <param name="subroomInfo1">Subrooms in the dimension/sketch subroom-grouping from the first estimate</param>
      /// <param name="subroomIdx1">Index of the first estimate's subroom being compared</param>
      /// <param name="subroomInfo2">Subrooms in the dimension/sketch subroom-grouping from the second estimate</param>
      /// <param name="subroomIdx2">Subroom index in subroomInfo2 being compared to subroomInfo1 at index subroomIdx1</param>
      /// <returns>
      /// 1.0, if they are the same subroom, exactly; 0.0, if they don't have anything in common
      /// </returns>
      private static double CompareVariablesForMatching( SubroomInfo subroomInfo1, int subroomIdx1, SubroomInfo subroomInfo2, int subroomIdx2 )
      {
         // When both sides are sketches and the square-foot comparison is conclusive, that result
         // alone is returned and floor, ceiling and walls are never examined.
         if ( subroomInfo1.IsSketch && subroomInfo2.IsSketch )
         {
            bool sfIsSet1;
            double squareFootSketch1 = subroomInfo1.GetVariableValue( subroomIdx1, "SF", true, out sfIsSet1 );

            bool sfIsSet2;
            double squareFootSketch2 = subroomInfo2.GetVariableValue( subroomIdx2, "SF", true, out sfIsSet2 );

            bool isComplete;
            double percentChange = GroupingComparison.ComparbrimeRelRoofingSF( sfIsSet1, squareFootSketch1, sfIsSet2, squareFootSketch2, out isComplete );
            if ( isComplete )
               return percentChange;
         }

         ConfidenceFactor confidenceFactor = new ConfidenceFactor();

         bool floorIsSet1;
         double floor1 = subroomInfo1.GetVariableValue( subroomIdx1, "F", false, out floorIsSet1 );

         bool floorIsSet2;
         double floor2 = subroomInfo2.GetVariableValue( subroomIdx2, "F", false, out floorIsSet2 );

         // A true return from these helpers rules the pair out entirely, and the remaining
         // measurements are not compared.
         if ( GroupingComparison.CompareFloor( floorIsSet1, floor1, floorIsSet2, floor2, confidenceFactor ) )
            return 0.0f;

         bool ceilingIsSet1;
         double ceiling1 = subroomInfo1.GetVariableValue( subroomIdx1, "C", false, out ceilingIsSet1 );

         bool ceilingIsSet2;
         double ceiling2 = subroomInfo2.GetVariableValue( subroomIdx2, "C", false, out ceilingIsSet2 );

         if ( GroupingComparison.CompareCeiling( ceilingIsSet1, ceiling1, ceilingIsSet2, ceiling2, confidenceFactor ) )
            return 0.0f;

         bool wallsIsSet1;
         double wall1 = subroomInfo1.GetVariableValue( subroomIdx1, "W", false, out wallsIsSet1 );

         bool wallsIsSet2;
         double wall2 = subroomInfo2.GetVariableValue( subroomIdx2, "W", false, out wallsIsSet2 );

         if ( GroupingComparison.CompareWalls( wallsIsSet1, wall1, wallsIsSet2, wall2, confidenceFactor ) )
            return 0.0f;

         return confidenceFactor.Value;
      }

      /// <summary>
      /// Sets the variable differences of the corresponding <see cref="SubroomComparisonResult"/>
      /// </summary>
      /// <param name="subroomInfo1">Subrooms in the dimension/sketch subroom-grouping from the first estimate</param>
      /// <param name="subroomIdx1">Index of the first estimate's subroom being compared</param>
      /// <param name="subroomInfo2">Subrooms in the dimension/sketch subroom-grouping from the second estimate</param>
      /// <param name="subroomIdx2">Subroom index in subroomInfo2 being compared to subroomInfo1 at index subroomIdx1</param>
      /// <param name="result">Corresponding subroom comparison result</param>
      private static void SetVariableDifferences( SubroomInfo subroomInfo1, int subroomIdx1, SubroomInfo subroomInfo2, int subroomIdx2, SubroomComparisonResult result )
      {
         bool dummy;
         result.SfWallsDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "W", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "W", false, out dummy ) );
         result.SfWallsCeilingsDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "WC", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "WC", false, out dummy ) );
         result.SyFloorDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "SY", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "SY", false, out dummy ) );
         result.SfLongWallDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "LW", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "LW", false, out dummy ) );
         result.LfCeilingPerimeterDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "PC", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "PC", false, out dummy ) );
         result.SfSketchRoofSurfaceDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "SF", true, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "SF", true, out dummy ) );
         result.LfSketchRoofPerimeterDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "P", true, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "P", true, out dummy ) );
         result.LfSketchHipLengthDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "HIP", true, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "HIP", true, out dummy ) );
         result.SfCeilingDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "C", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "C", false, out dummy ) );
         result.SfFloorDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "F", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "F", false, out dummy ) );
         result.LfFloorPerimeterDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "PF", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "PF", false, out dummy ) );
         result.SfShortWallDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "SW", false, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "SW", false, out dummy ) );
         result.SqSketchRoofDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "SQ", true, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "SQ", true, out dummy ) );
         result.LfSketchRoofRidgesDiffer = VariablesDiffer( subroomInfo1.GetVariableValue( subroomIdx1, "R", true, out dummy ), subroomInfo2.GetVariableValue( subroomIdx2, "R", true, out dummy ) );
      }

      /// <summary>
      /// Determines whether or not the two variables are equivalent to the hundredths
      /// </summary>
      /// <param name="var1">Variable to be compared to <b>var2</b></param>
      /// <param name="var2">Variable to be compared to <b>var1</b></param>
      /// <returns></returns>
      private static bool VariablesDiffer( double var1, double var2 )
      {
         // Values are rounded to two decimals before comparing, so 10.004 and 10.001 both become
         // 10.00 and count as equal.
         return SysMath.CompareDoubles( SysMath.Round( var1, 2 ), SysMath.Round( var2, 2 ) ) != 0;
      }

      /// <summary>
      /// Sets the variable differences for a subroom that is not found as a match with any subroom in the other grouping
      /// </summary>
      /// <param name="subroomInfo">Contains the subroom</param>
      /// <param name="subroomIdx">Index of the subroom</param>
      /// <param name="result">Result of comparing subrooms; subroom index doesn't have match with a subroom in the other grouping</param>
      private static void SetVariableDifferencesForUnmatchedSubrooms( SubroomInfo subroomInfo, int subroomIdx, SubroomComparisonResult result )
      {
         bool dummy;
         result.SfWallsDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "W", false, out dummy ) );
         result.SfWallsCeilingsDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "WC", false, out dummy ) );
         result.SyFloorDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "SY", false, out dummy ) );
         result.SfLongWallDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "LW", false, out dummy ) );
         result.LfCeilingPerimeterDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "PC", false, out dummy ) );
         // Unlike the matched case, the sketch variables here are read with a false flag. The
         // unmatched subroom is flagged for every variable that is non-zero.
         result.SfSketchRoofSurfaceDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "SF", false, out dummy ) );
         result.LfSketchRoofPerimeterDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "P", false, out dummy ) );
         result.LfSketchHipLengthDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "HIP", false, out dummy ) );
         result.SfCeilingDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "C", false, out dummy ) );
         result.SfFloorDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "F", false, out dummy ) );
         result.LfFloorPerimeterDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "PF", false, out dummy ) );
         result.SfShortWallDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "SW", false, out dummy ) );
         result.SqSketchRoofDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "SQ", false, out dummy ) );
         result.LfSketchRoofRidgesDiffer = !SysMath.IsZero( subroomInfo.GetVariableValue( subroomIdx, "R", false, out dummy ) );
      }

      /// <summary>
      /// Gets the best match for the subroom in the first estimate indicated by the best match in
      /// <paramref name="matches2"/> and sets it to the best match results <paramref name="bestMatches"/>.
      ///
      /// Note that if the best match found is the same as the subroom in the first estimate, it's no longer
      /// considered in the comparison results.
      /// </summary>
      /// <param name="subroomInfo1">All subrooms in the grouping from the first estimate</param>
      /// <param name="subroomInfo2">All subrooms in the grouping from the second estimate</param>
      /// <param name="subroomIdx1">Index of the subrooms in the first estimate that is being compared to the entire set of subrooms in the second estimate</param>
      /// <param name="subrooms2">Indexes of subrooms in the second estimate that should be compared to <paramref name="subroomIdx1"/></param>
      /// <param name="modification">True if a modification is being performed; otherwise false</param>
      /// <param name="matches2">Confidence levels that <paramref name="subroomIdx1"/> is the same subroom as the ones in <paramref name="subroomInfo2"/> at specific indexes</param>
      /// <param name="bestMatches">Subroom 1/2 pairings that have the best match</param>
      /// <param name="highestConfidenceLevelsForSecondEst">Best confidence level of subrooms in the second estimate, found thus far</param>
      private static void SetBestMatch( SubroomInfo subroomInfo1, SubroomInfo subroomInfo2, int subroomIdx1, List<int> subrooms2, bool modification, MatchConfidences matches2, Matches bestMatches, MatchConfidences highestConfidenceLevelsForSecondEst )
      {
         int subroomIdx2;
         double confidenceFactor;
         // Takes only the single best candidate per pass; a rejected candidate is removed from
         // matches2 and the loop retries, and every other path ends in a break. An empty matches2
         // leaves subroomIdx1 with no entry in bestMatches.
         while ( matches2.FindBestMatch( out subroomIdx2, out confidenceFactor ) )
         {
            // A perfect match is taken out of the shared subrooms2 list, so no later est1 subroom,
            // including one re-searched from the recursion below, is compared against it.
            if ( SysMath.CompareDoubles( confidenceFactor, 1f ) == 0 )   //if confidence is 100%, don't need to see if a better match exists
               subrooms2.Remove( subroomIdx2 );

            double confidenceLevelOfExistingBestMatch;
            if ( highestConfidenceLevelsForSecondEst.TryGetValue( subroomIdx2, out confidenceLevelOfExistingBestMatch ) ) //is this subroom of est2 already in our dictionary as a potential best match?
            {
               // Ties go to the est1 subroom that claimed subroomIdx2 first, so with equal scores
               // the lower est1 index keeps the pairing.
               if ( SysMath.CompareDoubles( confidenceLevelOfExistingBestMatch, confidenceFactor ) >= 0 ) //does subroomIdx2 have higher or equal confidence to be "best-match" with another subroom in est1 - if so, pop it, since it can't be it's "best-match"
               {
                  matches2.Remove( subroomIdx2 );
                  continue;
               }
               else //else, pop off subroomIdx1 "best-match" pairing with subroomIdx2 and try again to find a "best-match" for that subroom, since it's existing is no longer an optimal match
               {
                  int subroomIdx1OfBestMatch;
                  // The previous owner must be looked up before the new pairing is added, because
                  // Add rebinds subroomIdx2 and the old est1 key could no longer be found from it.
                  bool foundExistingBestMatch = bestMatches.FindEst1KeyfromEst2Key( subroomIdx2, out subroomIdx1OfBestMatch );
                  bestMatches.Add( subroomIdx1, subroomIdx2 );
                  highestConfidenceLevelsForSecondEst[subroomIdx2] = confidenceFactor;

                  if ( foundExistingBestMatch )
                  {
                     // The displaced est1 subroom loses its pairing and is searched again against
                     // the remaining set. It may in turn displace another subroom, so the
                     // recursion depth is bounded by the number of est1 subrooms.
                     bestMatches.Remove( subroomIdx1OfBestMatch ); //remove the find or remove from matches2

                     CompareSubroom1AgainstSubroom2FullSet( subroomInfo1, subroomInfo2, subroomIdx1OfBestMatch, subrooms2, modification, bestMatches, highestConfidenceLevelsForSecondEst ); //recursively look for a better match
                     break;
                  }
               }
            }
            else //else, add it
            {
               bestMatches.Add( subroomIdx1, subroomIdx2 );
               highestConfidenceLevelsForSecondEst.Add( subroomIdx2, confidenceFactor );
            }

            break; //break after searching for the first best match
         }
      }

      private static SubroomComparisonResults CreateSubroomResultsFromMatches( SubroomInfo subroomInfo1, SubroomInfo subroomInfo2, Matches matches, MatchConfidences highestConfidenceLevelsForSecondEst )
      {
         List<int> subroomIndexes1 = GetAllSubroomIndexes( subroomInfo1 );
         List<int> subroomIndexes2 = GetAllSubroomIndexes( subroomInfo2 );

         SubroomComparisonResults retResults = new SubroomComparisonResults { SubroomInfo1 = subroomInfo1, SubroomInfo2 = subroomInfo2 };

         foreach ( KeyValuePair<int, int> match in matches )
         {
            int subroomIdx1 = match.Key;
            int subroomIdx2 = match.Value;

            //don't count a match that is below our minimum discard match confidence level - just leave them unmatched instead
            double confidenceLevelForEst2Index;
            // Pairs below 0.25 are dropped here rather than while matching, so a weak match can
            // still displace another candidate. Both sides then fall through to the added and
            // removed lists below. For example, a pair scored at 0.2 is reported as one removal
            // and one addition.
            if ( highestConfidenceLevelsForSecondEst.TryGetValue( subroomIdx2, out confidenceLevelForEst2Index ) && confidenceLevelForEst2Index < DISCARD_MATCH_BELOW_CONFIDENCE )
               continue;

            SubroomComparisonResult subrResult = new SubroomComparisonResult { SubroomIndex1 = subroomIdx1, SubroomIndex2 = subroomIdx2 };
            SetVariableDifferences( subroomInfo1, subroomIdx1, subroomInfo2, subroomIdx2, subrResult );
            retResults.Add( subrResult );

            // Matched indexes are removed so that the loops below only see subrooms that never got
            // a kept pairing.
            subroomIndexes1.Remove( subroomIdx1 );
            subroomIndexes2.Remove( subroomIdx2 );
         }

         //add all remainder subrooms as unmatched
         foreach ( int subroomIdx1 in subroomIndexes1 )
         {
            SubroomComparisonResult subrResult = new SubroomComparisonResult { SubroomIndex1 = subroomIdx1 };
            SetVariableDifferencesForUnmatchedSubrooms( subroomInfo1, subroomIdx1, subrResult );
            retResults.Add( subrResult );
         }

         foreach ( int subroomIdx2 in subroomIndexes2 )
         {
            SubroomComparisonResult subrResult = new SubroomComparisonResult { SubroomIndex2 = subroomIdx2 };
            SetVariableDifferencesForUnmatchedSubrooms( subroomInfo2, subroomIdx2, subrResult );
            retResults.Add( subrResult );
         }

         return retResults;
      }
   }
}
