using System;
using System.Collections.Generic;
using System.Text;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Busi.EstimateData;

namespace XV
{
   /// <summary>
   /// Calculates the property configuration for a Valuation.
   /// Also calculates the values for Attic, plus ASF excluding garage, and basement SF.
   /// The round and option switch tests are not being ported since Busi can't show anything.
   /// </summary>
   public class PropertyConfigurationCalculator
   {
      #region Constants

      private const double PRECISION_ALLOWANCE = 0.000001;
      private const double MINIMUM_GARAGE_SIZE = 180.0D; // Sqft.
      private const double MINIMUM_SPLIT_SQFT_PERCENT = 0.1; // 10%
      private const double HALF_FLOOR_PERCENT = 0.75; // 75%
      private const double OPTIMAL_SPLIT_TOP_PERCENT = 0.5; // 50%

      #endregion Constants



      private StringBuilder _errorMsg = new StringBuilder();
      private ValuationType _valType;
      private double _sf; // User defined SF.

      private double _oneStoryPct;
      private double _oneAndAHalfStoryPct;
      private double _twoStoryPct;
      private double _twoAndAHalfStoryPct;
      private double _threeStoryPct;
      private double _threeAndAHalfStoryPct;
      private double _fourStoryPct;
      private double _halfStoryFinishedPct;
      private double _biLevelPct;
      private double _splitLevelPct;
      private double _fullBsmtPct;
      private double _halfBsmtPct;
      private double _concreteSlabPct;
      private double _crawlspacePct;
      private double _pierGradeBeamPct;
      private double _elevatedPostPct;
      private double _stiltsPct;
      private double _deepPilingsFndPct;
      private double _finishedBsmtPct;
      private bool _sfIncludesFinishedBsmt;
      private double _belowGradeLevels;

      private double _attGarageMaxSF;
      private double _attGarageMinSF;
      private double _livingSpaceAboveGarageMaxSF;
      private double _livingSpaceAboveGarageMinSF;
      private double _bsmtGarageMaxSF;
      private double _bsmtGarageMinSF;

      private double _asf1UnderAsf1TopPct;
      private double _attGarageSfToUse;
      private double _livingSpaceAboveGarageSfToUse;
      private double _bsmtGarageSfToUse;

      private double _totalSF;
      private double _totalFinishedSF;
      private double _totalAtticSF;
      private double _footprint;
      private double _livingSpaceFootprint; // First floor footprint without the garage.
      private double _totalBsmtSfExcludingGarage;
      private double _totalBsmtSF;
      private double _finishedBsmtSF;
      private double _asfExcludingGarage;
      private double _asf1;
      private double _asf1_5;
      private double _asf1_5Unfinished;
      private double _asf1Top;
      private double _asf1Bottom;
      private double _asf2;
      private double _asf2_5;
      private double _asf2_5Unfinished;
      private double _asf3;
      private double _asf3_5;
      private double _asf3_5Unfinished;
      private double _asf4;
      private double _avgAboveGradeStories;


      /// <summary>
      /// Total SF calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 TotalSF { get { return _totalSF.XVJavaRound(); } }
      /// <summary>
      /// Total finished sf calculated for this valuation (see the Calculate method).
      /// </summary>
      public Double TotalFinishedSF { get { return _totalFinishedSF.XVJavaRound(); } }
      /// <summary>
      /// Total attic sf calculated for this valuation (see the Calculate method).
      /// </summary>
      public Double TotalAtticSF { get { return _totalAtticSF.XVJavaRound(); } }
      /// <summary>
      /// Attached garage sf to use.
      /// </summary>
      public Int32 AttGarageSfToUse { get { return _attGarageSfToUse.XVJavaRound(); } }
      /// <summary>
      /// Living space above garage sf to use.
      /// </summary>
      public Int32 LivingSpaceAboveGarageSfToUse { get { return _livingSpaceAboveGarageSfToUse.XVJavaRound(); } }
      /// <summary>
      /// Basement garage sf to use.
      /// </summary>
      public Int32 BsmtGarageSfToUse { get { return _bsmtGarageSfToUse.XVJavaRound(); } }
      /// <summary>
      /// Footprint calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Footprint { get { return _footprint.XVJavaRound(); } }
      /// <summary>
      /// Total basement sqft excluding garage sf calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 TotalBsmtSfExcludingGarage { get { return _totalBsmtSfExcludingGarage.XVJavaRound(); } }
      /// <summary>
      /// Finished bsmt sf calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 FinishedBsmtSF { get { return _finishedBsmtSF.XVJavaRound(); } }
      /// <summary>
      /// ASF excluding garage calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 AsfExcludingGarage { get { return _asfExcludingGarage.XVJavaRound(); } }
      /// <summary>
      /// ASF1 calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Asf1 { get { return _asf1.XVJavaRound(); } }
      /// <summary>
      /// ASF1.5 calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Asf1_5 { get { return _asf1_5.XVJavaRound(); } }
      private Int32 Asf1_5Unfinished { get { return _asf1_5Unfinished.XVJavaRound(); } }
      /// <summary>
      /// ASF2 calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Asf2 { get { return _asf2.XVJavaRound(); } }
      /// <summary>
      /// ASF2.5 calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Asf2_5 { get { return _asf2_5.XVJavaRound(); } }
      private Int32 Asf2_5Unfinished { get { return _asf2_5Unfinished.XVJavaRound(); } }
      /// <summary>
      /// ASF3 calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Asf3 { get { return _asf3.XVJavaRound(); } }
      /// <summary>
      /// ASF3.5 calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Asf3_5 { get { return _asf3_5.XVJavaRound(); } }
      private Int32 Asf3_5Unfinished { get { return _asf3_5Unfinished.XVJavaRound(); } }
      /// <summary>
      /// ASF4 calculated for this valuation (see the Calculate method).
      /// </summary>
      public Int32 Asf4 { get { return _asf4.XVJavaRound(); } }

      /// <summary>
      /// Indicates that this class encountered an error.
      /// The error message will be stored to the ErrorMsg property for later review.
      /// </summary>
      public bool HasError { get { return _errorMsg.Length > 0; } }
      /// <summary>
      /// Error message.
      /// </summary>
      public string ErrorMsg { get { return _errorMsg.ToString(); } }

      /// <summary>
      /// Ports the Initialize() method in X(V).
      /// In this method there are variables to call the initial data filling methods in the Valuation
      /// but we don't do anything with them because we don't have to worry about having tables populated
      /// on X(V). We initialize the variables in the Initialize() method and get rid of the rest.
      /// </summary>
      public void Initialize(ValuationType valType, double userDefinedSF,
         double oneStoryPct, double oneAndAHalfStoryPct, double twoStoryPct,
         double twoAndAHalfStoryPct, double threeStoryPct, double threeAndAHalfStoryPct, double fourStoryPct,
         double biLevelPct, double splitLevelPct, double halfStoryFinishedPct,
         double attGarageMaxSF, double attGarageMinSF, double livingSpaceAboveGarageMaxSF, double livingSpaceAboveGarageMinSF,
         double bsmtGarageMaxSF, double bsmtGarageMinSF,
         double finishedBsmtPct, double fullBsmtPct, double halfBsmtPct, double concreteSlabPct,
         double crawlspacePct, double pierGradeBeamPct, double elevatedPostPct,
         double stiltsPct, double deepPilingsFndPct, bool sfIncludesFinishedBsmt, int belowGradeLevels)
      {
         _valType = valType;
         _sf = userDefinedSF;
         _oneStoryPct = oneStoryPct;
         _oneAndAHalfStoryPct = oneAndAHalfStoryPct;
         _twoStoryPct = twoStoryPct;
         _twoAndAHalfStoryPct = twoAndAHalfStoryPct;
         _threeStoryPct = threeStoryPct;
         _threeAndAHalfStoryPct = threeAndAHalfStoryPct;
         _fourStoryPct = fourStoryPct;
         _biLevelPct = biLevelPct;
         _splitLevelPct = splitLevelPct;
         _halfStoryFinishedPct = halfStoryFinishedPct;
         _attGarageMaxSF = attGarageMaxSF;
         _attGarageMinSF = attGarageMinSF;
         _livingSpaceAboveGarageMaxSF = livingSpaceAboveGarageMaxSF;
         _livingSpaceAboveGarageMinSF = livingSpaceAboveGarageMinSF;
         _bsmtGarageMaxSF = bsmtGarageMaxSF;
         _bsmtGarageMinSF = bsmtGarageMinSF;
         _finishedBsmtPct = finishedBsmtPct;
         _fullBsmtPct = fullBsmtPct;
         _halfBsmtPct = halfBsmtPct;
         _concreteSlabPct = concreteSlabPct;
         _crawlspacePct = crawlspacePct;
         _pierGradeBeamPct = pierGradeBeamPct;
         _elevatedPostPct = elevatedPostPct;
         _stiltsPct = stiltsPct;
         _deepPilingsFndPct = deepPilingsFndPct;
         _sfIncludesFinishedBsmt = sfIncludesFinishedBsmt;
         _belowGradeLevels = belowGradeLevels;
      }

      /// <summary>
      /// At this point we have calculated the property configuration so we can calculate the SF.
      /// Ports the CalculateAVPropertyConfiguration() method in X(V).
      /// </summary>
      public void CalculateSFByFloorFromConfiguration()
      {
         double halfStoryFinFrac = _halfStoryFinishedPct * 0.01;

         // For UserFinalized and BareStructure the average story count is not recomputed here, so
         // it keeps its current value, which is 0 on a new instance. Every later footprint
         // division depends on it.
         if (_valType != ValuationType.UserFinalized && _valType != ValuationType.BareStructure)
         {
            // This is a weighted story count. A half story counts as 0.75 of a floor, scaled by
            // how much of it is finished. Example: 100% one-and-a-half story with 100% of the half
            // story finished gives 1 + 1.0 * 0.75 = 1.75. With 40% finished it gives 1 + 0.4 *
            // 0.75 = 1.3.
            _avgAboveGradeStories =
               (_oneStoryPct * 0.01 * 1.0) +
               (_oneAndAHalfStoryPct * 0.01 * (1.0 + (halfStoryFinFrac * HALF_FLOOR_PERCENT))) +
               (_twoStoryPct * 0.01 * 2.0) +
               (_twoAndAHalfStoryPct * 0.01 * (2.0 + (halfStoryFinFrac * HALF_FLOOR_PERCENT))) +
               (_threeStoryPct * 0.01 * 3.0) +
               (_threeAndAHalfStoryPct * 0.01 * (3.0 + (halfStoryFinFrac * HALF_FLOOR_PERCENT))) +
               (_fourStoryPct * 0.01 * 4.0) +
               (_biLevelPct * 0.01 * 1.0) +
               (_splitLevelPct * 0.01 * 1.0);
         }

         // Subtracting the allowance means a tiny positive value from float noise is treated as
         // 0%, not as a bi-level home.
         bool isBiLevel = SysMath.CompareDoubles(_biLevelPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool isSplitLevel = SysMath.CompareDoubles(_splitLevelPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;

         // If the house is below a 1 story, then there is no living space above garage,
         // no matter what is in X(V).
         if (isBiLevel || (SysMath.CompareDoubles(_avgAboveGradeStories - PRECISION_ALLOWANCE, 1.0) == CompareResult.LessThan && !isSplitLevel))
         {
            // These must be cleared before FindValidConfiguration runs, because the garage
            // shrinking reads these fields as its max and min.
            _livingSpaceAboveGarageMinSF = 0.0; // We set it to 0 because the DB parser sets the value to null,
            _livingSpaceAboveGarageMaxSF = 0.0; // and double.TryParse turns null into 0.
         }

         // Order matters. CalculateSFByFloor reads the footprint and garage values that
         // FindValidConfiguration leaves in the fields.
         FindValidConfiguration();
         CalculateSFByFloor(isBiLevel, isSplitLevel, halfStoryFinFrac);
      }

      /// <summary>
      /// Calculates the percent of the house that is not a full or half basement foundation.
      /// </summary>
      public int GetOtherFoundationPercent()
      {
         // Appraisal sums the explicit non-basement foundation percents. Other types derive it as
         // the remainder. Example: a full basement of 60 and a half basement of 15 give 100 - 75 =
         // 25.
         if (_valType == ValuationType.Appraisal)
         {
            return (_concreteSlabPct + _crawlspacePct + _pierGradeBeamPct +
               _elevatedPostPct + _stiltsPct + _deepPilingsFndPct).XVJavaRound();
         }
         else
         {
            return 100 - ((_fullBsmtPct + _halfBsmtPct).XVJavaRound());
         }
      }

      /// <summary>
      /// Finds a property configuration that fits within the SF constraint.
      /// Ports the blocks that start with FIND A VALID PROPERTY CONFIGURATION in X(V).
      /// </summary>
      private void FindValidConfiguration()
      {
         if (_valType == ValuationType.Appraisal || _valType == ValuationType.Substantiation)
         {
            // First pass: each garage shrinks from its max toward its min.
            bool validConfigFound = ShrinkGaragesToFitConfiguration(
               _attGarageMaxSF, _attGarageMinSF,
               _livingSpaceAboveGarageMaxSF, _livingSpaceAboveGarageMinSF,
               _bsmtGarageMaxSF, _bsmtGarageMinSF);

            if (!validConfigFound)
            {
               // Set garage mins to 180, and shrink living space above to closer to maintain same ratio.
               double tmpLivingSpaceAboveGarageMin = MINIMUM_GARAGE_SIZE *
                  SysMath.SafeDivide(_livingSpaceAboveGarageMinSF, _attGarageMinSF);

               // Second pass: the previous minimums now act as the maximums, and 180 sqft is the
               // new floor for both garages.
               validConfigFound = ShrinkGaragesToFitConfiguration(
                  _attGarageMinSF, MINIMUM_GARAGE_SIZE,
                  _livingSpaceAboveGarageMinSF, tmpLivingSpaceAboveGarageMin,
                  _bsmtGarageMinSF, MINIMUM_GARAGE_SIZE);

               // This warning is logged whether or not the second pass succeeds. Because LogError
               // replaces the message, a later warning overwrites it.
               LogError(XVRS.PCC_GARAGE_SF_WARNING);

               if (!validConfigFound)
               {
                  // If setting garage mins was not enough, progressively set living space above closer to zero.
                  if (SysMath.CompareDoubles(_livingSpaceAboveGarageSfToUse - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
                  {
                     for (double progressiveShrink = 1.0;
                        SysMath.CompareDoubles(progressiveShrink + PRECISION_ALLOWANCE, 0) >= 0;
                        progressiveShrink -= 0.01)
                     {
                        _livingSpaceAboveGarageSfToUse *= progressiveShrink;
                        if (CalculateApproximatedFootprintTotals())
                        {
                           LogError(XVRS.PCC_GARAGE_SF_WARNING);
                           validConfigFound = true;
                           break;
                        }
                     }
                  }

                  if (!validConfigFound)
                  {
                     // Lastly set basement garage to 0.
                     _bsmtGarageSfToUse = 0;
                     validConfigFound = CalculateApproximatedFootprintTotals();
                     if (validConfigFound)
                     {
                        LogError(XVRS.PCC_BSMT_GRG_WARNING);
                     }
                     else
                     {
                        LogError(XVRS.PCC_INVALID_CONFIG_WARNING);
                     }
                  }
               }
            }
         }
         else
         {
            // User finalized configuration values or BareStructure.
            _attGarageSfToUse = _attGarageMaxSF;
            _livingSpaceAboveGarageSfToUse = _livingSpaceAboveGarageMaxSF;
            _bsmtGarageSfToUse = _bsmtGarageMaxSF;
            CalculateApproximatedFootprintTotals();
         }
      }

      /// <summary>
      /// Calculates the living area for each floor type.
      /// Ports the CalculateSFByFloor() method in X(V).
      /// </summary>
      private void CalculateSFByFloor(bool isBiLevel, bool isSplitLevel, double halfStoryFinFrac)
      {
         // Only Appraisal and Substantiation get per-floor values. For other types the floor
         // fields keep their defaults.
         if (_valType != ValuationType.Appraisal && _valType != ValuationType.Substantiation)
         {
            return;
         }

         if (isBiLevel)
         {
            // A bi-level home puts all above-grade living area on the first floor. Its footprint
            // minus the attached garage becomes ASF1, and no upper floors are set.
            _asf1 = _footprint - _attGarageSfToUse;
         }
         else if (isSplitLevel)
         {
            CalculateSplitLevelFloorValues();
         }
         else
         {
            CalculateFloorValues(halfStoryFinFrac);
         }

         // Summing the rounded public properties, rather than the raw fields, keeps TotalSF equal
         // to the sum of the integer values callers see.
         _totalSF = AsfExcludingGarage + TotalBsmtSfExcludingGarage +
            AttGarageSfToUse + BsmtGarageSfToUse + Asf1_5Unfinished + Asf2_5Unfinished + Asf3_5Unfinished;
      }

      /// <summary>
      /// Ports the getPossibleSplitASFnextToGarageWithLivingSpaceAbovePercents() Java method.
      /// Gets all possible combinations for split floors in the percent below CalculateFloorValues(),
      /// but only for the case where living space is above the garage to maximize the material percent.
      /// </summary>
      private List<double> GetPossibleSplitAsfNextToGarageWithLivingSpaceAbovePercents()
      {
         List<double> allPossibleAsfPercents = new List<double>();

         // Transform the percentages from the page into an array to calculate the permutations.
         if (SysMath.CompareDoubles(_concreteSlabPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
         {
            allPossibleAsfPercents.Add(_concreteSlabPct);
         }
         if (SysMath.CompareDoubles(_crawlspacePct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
         {
            allPossibleAsfPercents.Add(_crawlspacePct);
         }
         if (SysMath.CompareDoubles(_pierGradeBeamPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
         {
            allPossibleAsfPercents.Add(_pierGradeBeamPct);
         }
         if (SysMath.CompareDoubles(_elevatedPostPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
         {
            allPossibleAsfPercents.Add(_elevatedPostPct);
         }
         if (SysMath.CompareDoubles(_stiltsPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
         {
            allPossibleAsfPercents.Add(_stiltsPct);
         }
         if (SysMath.CompareDoubles(_deepPilingsFndPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
         {
            allPossibleAsfPercents.Add(_deepPilingsFndPct);
         }

         // Use all possible permutations to maximize the amount of material.
         // If there is only one percent larger than 100%, include up to a 50% restriction for ASF1Top.
         if (allPossibleAsfPercents.Count == 1 && SysMath.CompareDoubles(allPossibleAsfPercents[0] + PRECISION_ALLOWANCE, 100) >= 0)
         {
            for (double i = 0; SysMath.CompareDoubles(i, 50) <= 0; i++)
            {
               allPossibleAsfPercents.Add(i);
            }
         }
         else
         {
            // Get all possible foundation percentages.
            List<double> percentsToBeAdded = new List<double>();

            // Sums of every pair, and below every triple, are appended. Example: 20, 30 and 50 add
            // 50, 70 and 80, then 100. Values can repeat, and that is harmless because only the
            // best match is kept.
            for (int i = 0; i < allPossibleAsfPercents.Count; i++)
            {
               for (int j = i + 1; j < allPossibleAsfPercents.Count; j++)
               {
                  double ithPercent = allPossibleAsfPercents[i];
                  double jthPercent = allPossibleAsfPercents[j];
                  percentsToBeAdded.Add(ithPercent + jthPercent);
               }
            }

            if (allPossibleAsfPercents.Count > 2)
            {
               for (int i = 0; i < allPossibleAsfPercents.Count; i++)
               {
                  for (int j = i + 1; j < allPossibleAsfPercents.Count; j++)
                  {
                     for (int k = j + 1; k < allPossibleAsfPercents.Count; k++)
                     {
                        double ithPercent = allPossibleAsfPercents[i];
                        double jthPercent = allPossibleAsfPercents[j];
                        double kthPercent = allPossibleAsfPercents[k];
                        percentsToBeAdded.Add(ithPercent + jthPercent + kthPercent);
                     }
                  }
               }
            }

            allPossibleAsfPercents.AddRange(percentsToBeAdded);
         }

         return allPossibleAsfPercents;
      }

      /// <summary>
      /// Ports the findOptimalASFTopWithLivingSpaceAboveAttGarage() Java method.
      /// There is only one difference between this method and the one on Java:
      /// This one finds the lowest percent instead of finding the highest percent for
      /// the split level ASF Top calculation. For example: 
      /// Java assigns 69% instead of 68% because it only finds improvements of more than 1 sqft.
      /// We have decided that 68% is the correct assignment.
      /// </summary>
      private double FindOptimalAsfTopWithLivingSpaceAboveAttGarage()
      {
         double optimalAsfTop = _livingSpaceAboveGarageSfToUse;
         double optimalPercent = 0;
         // The baseline is the living space above the garage alone as the top level, measured
         // against half of the living footprint.
         double percentDisplacementBase = Math.Abs(_livingSpaceAboveGarageSfToUse - (_livingSpaceFootprint * OPTIMAL_SPLIT_TOP_PERCENT));

         List<double> allPossibleAsfPercents = GetPossibleSplitAsfNextToGarageWithLivingSpaceAbovePercents();

         foreach (double percent in allPossibleAsfPercents)
         {
            _asf1UnderAsf1TopPct = percent;
            // Each candidate percent changes the footprint, so the totals are recomputed before
            // the top area is measured.
            CalculateApproximatedFootprintTotals();

            double asfTop = (_footprint - _attGarageSfToUse) * (_asf1UnderAsf1TopPct * 0.01) + _livingSpaceAboveGarageSfToUse;
            double percentDisplacementNew = Math.Abs(asfTop - (_livingSpaceFootprint * OPTIMAL_SPLIT_TOP_PERCENT));

            // A strict less-than keeps the earliest candidate on a tie, so a later equal match
            // never replaces it.
            if (SysMath.CompareDoubles(percentDisplacementNew, percentDisplacementBase) == CompareResult.LessThan)
            {
               optimalAsfTop = asfTop;
               percentDisplacementBase = percentDisplacementNew;
               optimalPercent = _asf1UnderAsf1TopPct;
            }
         }

         // The winning percent is re-applied and the totals recomputed, so the fields are left
         // matching the chosen configuration and not the last candidate tried.
         _asf1UnderAsf1TopPct = optimalPercent;
         CalculateApproximatedFootprintTotals();
         return optimalAsfTop;
      }

      /// <summary>
      /// Calculates the foundation area for each floor type for Split levels.
      /// Ports the splitLevelUsingASFTopVariable section of the CalculateSFByFloor() method in X(V).
      /// </summary>
      private void CalculateSplitLevelFloorValues()
      {
         bool hasFullBsmt = SysMath.CompareDoubles(_fullBsmtPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool hasHalfBsmt = SysMath.CompareDoubles(_halfBsmtPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool hasOtherFoundation = SysMath.CompareDoubles(GetOtherFoundationPercent() - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool hasAttGarageAndLivingSpaceAboveGarage =
            SysMath.CompareDoubles(_attGarageSfToUse - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan &&
            SysMath.CompareDoubles(_livingSpaceAboveGarageSfToUse - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;

         _asf1 = _livingSpaceFootprint;
         // Top and bottom values that are both already set, from input earlier on this instance,
         // are kept rather than recomputed.
         bool hasAsfTop = SysMath.CompareDoubles(_asf1Top - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool hasAsfBottom = SysMath.CompareDoubles(_asf1Bottom - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;

         if (hasAsfTop && hasAsfBottom)
         {
            // Check if this was set from the web (both ASF Top and ASF Bottom are set).
            if (hasAttGarageAndLivingSpaceAboveGarage)
            {
               // When there is living space above garage, we have to add the ASF sqft properties.
               _asf1 = _asf1Top + _asf1Bottom + (_livingSpaceFootprint - _livingSpaceAboveGarageSfToUse) * (_asf1UnderAsf1TopPct * 0.01);
            }
         }
         else
         {
            // It wasn't set from the web, so we need to calculate the values.
            if (hasAttGarageAndLivingSpaceAboveGarage)
            {
               // This call changes the footprint fields as a side effect, so it must run before
               // _livingSpaceFootprint is used on the next line.
               _asf1Top = FindOptimalAsfTopWithLivingSpaceAboveAttGarage();
               _asf1Bottom = _livingSpaceFootprint - _asf1Top;
               _asf1 = _asf1Top + _asf1Bottom + (_livingSpaceFootprint - _livingSpaceAboveGarageSfToUse) * (_asf1UnderAsf1TopPct * 0.01);
            }
            else
            {
               // With no basement at all, the top level starts at half the first floor, then is
               // clamped to 10%–90%.
               if (hasOtherFoundation && !hasHalfBsmt && !hasFullBsmt)
               { // The top level defaults to 50% of the 1st floor area,
                 // but if needed it will be changed by the use of CheckMinimumSplitLevelSF.
                  _asf1Top = CheckMinimumSplitLevelSF(_asf1, ((_asf1 * 0.5).XVJavaRound()));
                  _asf1Bottom = _asf1 - _asf1Top;
               }
               else if ((hasFullBsmt && !hasHalfBsmt && !hasOtherFoundation) ||
                  (hasHalfBsmt && !hasFullBsmt && !hasOtherFoundation))
               {
                  // With exactly one basement type, a basement garage sets the top-level size.
                  if (SysMath.CompareDoubles(_bsmtGarageSfToUse - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan)
                  { // Use the bsmt garage sf.
                     _asf1Top = CheckMinimumSplitLevelSF(_asf1, _bsmtGarageSfToUse);
                     _asf1Bottom = _asf1 - _asf1Top;
                  }
                  else
                  { // The top level defaults to 50% of the 1st floor area,
                    // but if needed it will be changed by the use of CheckMinimumSplitLevelSF.
                     _asf1Top = CheckMinimumSplitLevelSF(_asf1, ((_asf1 * 0.5).XVJavaRound()));
                     _asf1Bottom = _asf1 - _asf1Top;
                  }
               }
               else if (hasHalfBsmt && hasFullBsmt && hasOtherFoundation == false)
               {
                  // With both basement types and no other foundation, the half basement's share
                  // sets the top level. It switches to the basement garage size only when both
                  // levels would be smaller than that garage.
                  _asf1Top = CheckMinimumSplitLevelSF(_asf1, (_asf1 * _halfBsmtPct * 0.01).XVJavaRound());
                  _asf1Bottom = _asf1 - _asf1Top;
                  if (SysMath.CompareDoubles(_bsmtGarageSfToUse - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan &&
                     SysMath.CompareDoubles(_asf1Top, _bsmtGarageSfToUse) == CompareResult.LessThan &&
                     SysMath.CompareDoubles(_asf1Bottom, _bsmtGarageSfToUse) == CompareResult.LessThan)
                  {
                     _asf1Top = CheckMinimumSplitLevelSF(_asf1, _bsmtGarageSfToUse);
                     _asf1Bottom = _asf1 - _asf1Top;
                  }
               }
               else if (hasFullBsmt && hasHalfBsmt == false)
               {
                  // Rounding differs across the branches: here the target is rounded before
                  // clamping, but in the next two branches it is not. CheckMinimumSplitLevelSF
                  // rounds the result in every case.
                  _asf1Top = CheckMinimumSplitLevelSF(_asf1, (_asf1 * _fullBsmtPct * 0.01).XVJavaRound());
                  _asf1Bottom = _asf1 - _asf1Top;
               }
               else if (hasHalfBsmt && hasFullBsmt == false)
               {
                  _asf1Top = CheckMinimumSplitLevelSF(_asf1, _asf1 * _halfBsmtPct * 0.01);
                  _asf1Bottom = _asf1 - _asf1Top;
               }
               else
               {
                  // This branch is reached only when none of the patterns above matches.
                  _asf1Top = CheckMinimumSplitLevelSF(_asf1, _asf1 * ((_halfBsmtPct + _fullBsmtPct) * 0.01));
                  _asf1Bottom = _asf1 - _asf1Top;
               }
            }
         }
      }

      /// <summary>
      /// Calculates the foundation area for each floor type for non SplitLevels.
      /// Ports the operations with asf2, asf2_5, asf3, asf3_5 and asf4 in the CalculateSFByFloor() method in X(V).
      /// </summary>
      private void CalculateFloorValues(double halfStoryFinFrac)
      {
         _asf1Top = 0;
         _asf1Bottom = 0;

         // The attached garage is removed from the footprint, which leaves the garage area that
         // has living space above it counted in ASF1.
         _asf1 = _footprint - _attGarageSfToUse; // Adjust the footprint for living space above garage.

         // Floors above the first floor.
         double calcAsf1_5 = _livingSpaceFootprint * _oneAndAHalfStoryPct * 0.01 * HALF_FLOOR_PERCENT;
         _asf1_5 = calcAsf1_5 * halfStoryFinFrac;
         // The unfinished part is the whole half-story area minus the rounded finished part.
         // Example: living footprint 1000, 100% one-and-a-half story, 60% finished gives 750 in
         // total, 450 finished and 300 unfinished.
         _asf1_5Unfinished = calcAsf1_5 - _asf1_5.XVJavaRound();

         // Each floor sums every plan tall enough to reach it. A four-story share counts toward
         // floors 2, 3 and 4.
         _asf2 = _livingSpaceFootprint * _twoStoryPct * 0.01 +
                 _livingSpaceFootprint * _twoAndAHalfStoryPct * 0.01 +
                 _livingSpaceFootprint * _threeStoryPct * 0.01 +
                 _livingSpaceFootprint * _threeAndAHalfStoryPct * 0.01 +
                 _livingSpaceFootprint * _fourStoryPct * 0.01;

         double calcAsf2_5 = _livingSpaceFootprint * _twoAndAHalfStoryPct * 0.01 * HALF_FLOOR_PERCENT;
         _asf2_5 = calcAsf2_5 * halfStoryFinFrac;
         _asf2_5Unfinished = calcAsf2_5 - _asf2_5.XVJavaRound();

         _asf3 = _livingSpaceFootprint * _threeStoryPct * 0.01 +
                 _livingSpaceFootprint * _threeAndAHalfStoryPct * 0.01 +
                 _livingSpaceFootprint * _fourStoryPct * 0.01;
         double calcAsf3_5 = _livingSpaceFootprint * _threeAndAHalfStoryPct * 0.01 * HALF_FLOOR_PERCENT;
         _asf3_5 = calcAsf3_5 * halfStoryFinFrac;
         _asf3_5Unfinished = calcAsf3_5 - _asf3_5.XVJavaRound();

         _asf4 = _livingSpaceFootprint * _fourStoryPct * 0.01;

         // The attic total uses the full half-story areas, finished and unfinished.
         _totalAtticSF = calcAsf1_5 + calcAsf2_5 + calcAsf3_5;

         // Adjust the 1st Floor SF to match the final ASF.
         int testAsfToFinalSfDifference = AsfExcludingGarage - Asf1 - Asf1_5 - Asf2 - Asf2_5 - Asf3 - Asf3_5 - Asf4;

         if (testAsfToFinalSfDifference >= 0)
         {
            _asf1 += (double)testAsfToFinalSfDifference;
         }
         else
         {
            // Each check requires a difference of exactly -1, so at most one upper floor, the
            // highest nonzero one, loses 1 sqft. Whatever difference remains goes to ASF1.
            if (SysMath.CompareDoubles(_asf4 - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan && testAsfToFinalSfDifference == -1)
            {
               _asf4 -= 1;
               testAsfToFinalSfDifference += 1;
            }
            if (SysMath.CompareDoubles(_asf3_5 - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan && testAsfToFinalSfDifference == -1)
            {
               _asf3_5 -= 1;
               testAsfToFinalSfDifference += 1;
            }
            if (SysMath.CompareDoubles(_asf3 - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan && testAsfToFinalSfDifference == -1)
            {
               _asf3 -= 1;
               testAsfToFinalSfDifference += 1;
            }
            if (SysMath.CompareDoubles(_asf2_5 - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan && testAsfToFinalSfDifference == -1)
            {
               _asf2_5 -= 1;
               testAsfToFinalSfDifference += 1;
            }
            if (SysMath.CompareDoubles(_asf2 - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan && testAsfToFinalSfDifference == -1)
            {
               _asf2 -= 1;
               testAsfToFinalSfDifference += 1;
            }
            if (SysMath.CompareDoubles(_asf1_5 - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan && testAsfToFinalSfDifference == -1)
            {
               _asf1_5 -= 1;
               testAsfToFinalSfDifference += 1;
            }

            _asf1 += (double)testAsfToFinalSfDifference;
         }
      }

      /// <summary>
      /// Calculates the total footprint.
      /// Since we are not dealing with a UI, we do not need WebXVBuilding.approxFootprintTotalSf and
      /// WebXVBuilding.approxBsmtTotalSf, but we need to return true or false
      /// since that boolean value is used to calculate the configuration.
      /// </summary>
      private bool CalculateApproximatedFootprintTotals()
      {
         bool hasSplitLevel = SysMath.CompareDoubles(_splitLevelPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool isBiLevel = SysMath.CompareDoubles(_biLevelPct - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         double bsmtAdjustmentPercent = (_fullBsmtPct + _halfBsmtPct) * 0.01;
         // A bi-level home is always treated as fully over basement, whatever the basement
         // percents say.
         if (isBiLevel) // BiLevel must always have a basement.
         {
            bsmtAdjustmentPercent = 1.0;
         }
         double finishedBelowGrade = _finishedBsmtPct * 0.01;
         double asf1UnderAsf1TopPct = _asf1UnderAsf1TopPct * 0.01;
         // This is 0 whenever the entered SF excludes the finished basement, which removes every
         // basement term from the footprint equation.
         double finishedBelowGradeConstraint =
            _belowGradeLevels * // Levels below grade depending on the floor.
            finishedBelowGrade * // Percent of the finished basement.
            ((_sfIncludesFinishedBsmt) ? 1 : 0); // Does sfEntered include finishedBsmt?
         // A split level with living space above the garage gets no discount, because its area is
         // handled through the ASF1 top percent below.
         double livingSpaceAboveDiscount =
            (hasSplitLevel && _livingSpaceAboveGarageSfToUse.XVJavaRound() > 0) ?
            0 :
            _livingSpaceAboveGarageSfToUse * 1;

         // The footprint solves entered SF = footprint * (stories + finished basement share +
         // split share), adjusted for garage areas. Example: 2000 sqft, 100% two-story, no
         // basement and no split gives a living footprint of 2000 / 2 = 1000. A 400 sqft attached
         // garage with nothing above it makes the footprint 1400.
         double footprintFactorSum =
            _sf +
            livingSpaceAboveDiscount +
            (finishedBelowGradeConstraint * (bsmtAdjustmentPercent * _livingSpaceAboveGarageSfToUse + _bsmtGarageSfToUse)) +
            (_livingSpaceAboveGarageSfToUse * asf1UnderAsf1TopPct);

         double denominator =
            finishedBelowGradeConstraint * bsmtAdjustmentPercent +
            _avgAboveGradeStories +
            asf1UnderAsf1TopPct;

         // SafeDivide is relied on here because the denominator can be 0, for example when no
         // story percents are set.
         _livingSpaceFootprint = SysMath.SafeDivide(footprintFactorSum, denominator);
         _footprint = _livingSpaceFootprint + (_attGarageSfToUse - _livingSpaceAboveGarageSfToUse);

         if (!hasSplitLevel)
         {
            // Is the areaAboveDiscount bigger than the rest of the floors above grade?
            // Note: Skipped BareStructure check because we are bypassing UI contexts.
            // Note not completely sure about this check, but since X(V) has it we decided to keep it.
            double testFootprint = _livingSpaceFootprint * _oneAndAHalfStoryPct * 0.01 * HALF_FLOOR_PERCENT +
               _livingSpaceFootprint * _twoStoryPct * 0.01 +
               _livingSpaceFootprint * _twoAndAHalfStoryPct * 0.01 +
               _livingSpaceFootprint * _threeStoryPct * 0.01 +
               _livingSpaceFootprint * _threeAndAHalfStoryPct * 0.01 +
               _livingSpaceFootprint * _fourStoryPct * 0.01;

            // The configuration is rejected when the living space above the garage exceeds all the
            // upper-floor area it would have to belong to.
            if (SysMath.CompareDoubles(_livingSpaceAboveGarageSfToUse, testFootprint) == CompareResult.GreaterThan)
            {
               return false;
            }
         }

         // The basement follows the footprint without the attached garage, scaled by the basement
         // share, minus the basement garage, times the number of below-grade levels.
         _totalBsmtSfExcludingGarage = ((((_footprint - _attGarageSfToUse) * bsmtAdjustmentPercent) - _bsmtGarageSfToUse) * _belowGradeLevels);
         _finishedBsmtSF = _totalBsmtSfExcludingGarage * finishedBelowGrade;

         _asfExcludingGarage = (_sfIncludesFinishedBsmt) ? _sf - _finishedBsmtSF : _sf;

         // Adjust SF in case the ASF excluding garage has a decimal. BCAD wants SFFullBsmt values
         // to be an integer in order to assign BsmtQuality to a value different from 0, because of this I have added this.
         double asfDecimal = _asfExcludingGarage - Math.Floor(_asfExcludingGarage);
         double finishedBsmtDecimal = _finishedBsmtSF - Math.Floor(_finishedBsmtSF);
         if (asfDecimal + finishedBsmtDecimal - PRECISION_ALLOWANCE > 0)
         { // Adjust only if decimals combined are bigger than 0; otherwise there is nothing to adjust.
            _totalBsmtSfExcludingGarage -= finishedBsmtDecimal; // This has to disappear because the ASF properties are the ones with footprint.
            _finishedBsmtSF -= finishedBsmtDecimal; // This too has to disappear because the footprint comes from the ASF properties.
            _asfExcludingGarage += finishedBsmtDecimal;
            _footprint += finishedBsmtDecimal;
         }

         _totalBsmtSF = _totalBsmtSfExcludingGarage + _bsmtGarageSfToUse;
         _totalFinishedSF = (_sfIncludesFinishedBsmt) ? _sf : _sf + _finishedBsmtSF;

         if (hasSplitLevel)
         { // More checks to make sure we are sensible with the values assigned.
            // On a split level, neither the living space above the garage nor the basement garage
            // may exceed 90% of the living footprint.
            double livingSpaceMin90Percent = _livingSpaceFootprint * 0.9;
            if (SysMath.CompareDoubles(_livingSpaceAboveGarageSfToUse, livingSpaceMin90Percent) == CompareResult.GreaterThan)
            {
               return false;
            }
            if (SysMath.CompareDoubles(_bsmtGarageSfToUse, livingSpaceMin90Percent) == CompareResult.GreaterThan)
            {
               return false;
            }
         }

         // In X(V) the following group of validations exists because the mentioned cases
         // were able to happen as a result of the above multiplication, so we check them here too=).
         return
            SysMath.CompareDoubles(_totalBsmtSfExcludingGarage, 0) >= 0 &&
            SysMath.CompareDoubles(_finishedBsmtSF, 0) >= 0 &&
            SysMath.CompareDoubles(_totalBsmtSF, 0) >= 0 &&
            SysMath.CompareDoubles(_totalFinishedSF, 0) >= 0 &&
            SysMath.CompareDoubles(_asfExcludingGarage, 0) >= 0;
      }

      /// <summary>
      /// Ports the CheckMinimumSplitLevelSF() Java method.
      /// </summary>
      private static double CheckMinimumSplitLevelSF(double asf1, double sqftForTopOrBottom)
      {
         double optimalValue = sqftForTopOrBottom;
         // The result is clamped to 10%–90% of ASF1 and rounded. Example: with ASF1 1000, a
         // request of 50 gives 100 and a request of 950 gives 900.
         double minimumSFValue = MINIMUM_SPLIT_SQFT_PERCENT * asf1;
         double maximumSFValue = 0.9 * asf1;

         // Check if the sqft are below the minimum.
         if (SysMath.CompareDoubles(sqftForTopOrBottom, minimumSFValue) == CompareResult.LessThan)
         {
            optimalValue = minimumSFValue;
         }
         // It could be bigger than the maximum.
         else if (SysMath.CompareDoubles(sqftForTopOrBottom, maximumSFValue) == CompareResult.GreaterThan)
         {
            optimalValue = maximumSFValue;
         }

         return optimalValue.XVJavaRound();
      }

      /// <summary>
      /// Ports the blocks of X(V) that progressively validate the garages when they are incorrect:
      ///    if (valuationType == 0 || valuationType == 3)
      ///       All the code inside this if.
      /// </summary>
      /// <param name="attGarageMax">User entered or field captured attached garage sf possible max.</param>
      /// <param name="attGarageMin">User entered or field captured attached garage sf possible min.</param>
      /// <param name="livingSpaceAboveAttGarageMax">User entered or field captured living space above att garage sf possible max.</param>
      /// <param name="livingSpaceAboveAttGarageMin">User entered or field captured living space above att garage sf possible min.</param>
      /// <param name="basementGarageMax">User entered or field captured basement garage sf possible max.</param>
      /// <param name="basementGarageMin">User entered or field captured basement garage sf possible min.</param>
      private bool ShrinkGaragesToFitConfiguration(double attGarageMax, double attGarageMin,
         double livingSpaceAboveAttGarageMax, double livingSpaceAboveAttGarageMin,
         double basementGarageMax, double basementGarageMin)
      {
         // A garage whose max is about zero is left untouched, so its "to use" field keeps
         // whatever value it already had.
         bool attGarageExists = SysMath.CompareDoubles(attGarageMax - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool aboveGarageExists = SysMath.CompareDoubles(livingSpaceAboveAttGarageMax - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         bool bsmtGarageExists = SysMath.CompareDoubles(basementGarageMax - PRECISION_ALLOWANCE, 0) == CompareResult.GreaterThan;
         double attGarageShrinkSpace = attGarageMax - attGarageMin;
         double livingSpaceAboveGarageShrinkSpace = livingSpaceAboveAttGarageMax - livingSpaceAboveAttGarageMin;
         double basementGarageShrinkSpace = basementGarageMax - basementGarageMin;

         bool validConfigFound = false;
         // The loop runs 101 steps, from the max (1.00) down to the min (0.00). The allowance
         // keeps the final step running despite drift from repeatedly subtracting 0.01. Example:
         // an attached garage with max 600 and min 400 is at 500 when the factor is 0.5.
         for (double shrinkBy = 1; SysMath.CompareDoubles(shrinkBy + PRECISION_ALLOWANCE, 0) >= 0; shrinkBy -= 0.01) // 100% - 0%
         {
            if (attGarageExists)
            {
               _attGarageSfToUse = attGarageMin + attGarageShrinkSpace * shrinkBy;
               // The living space above the garage shrinks only alongside an existing attached
               // garage.
               if (aboveGarageExists)
               {
                  _livingSpaceAboveGarageSfToUse = livingSpaceAboveAttGarageMin + livingSpaceAboveGarageShrinkSpace * shrinkBy;
               }
            }
            if (bsmtGarageExists)
            {
               _bsmtGarageSfToUse = basementGarageMin + basementGarageShrinkSpace * shrinkBy;
            }

            // The first step that fits wins, so the largest garage sizes that fit are kept.
            if (CalculateApproximatedFootprintTotals())
            {
               validConfigFound = true;
               break;
            }
         }

         return validConfigFound;
      }

      /// <summary>
      /// logError logged in Java to be shown on the web/applet.
      /// </summary>
      private void LogError(string msg)
      {
         // Only the most recent message is kept. HasError stays true once any warning has been
         // logged.
         _errorMsg.Length = 0;
         _errorMsg.Append(msg);
      }
   }
}
