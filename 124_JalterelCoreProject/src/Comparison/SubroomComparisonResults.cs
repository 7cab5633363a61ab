using System.Collections.Generic;

namespace Jalterel.Core.Project.Comparison
{
   /// <summary>
   /// Results of comparing subrooms
   /// </summary>
	public class SubroomComparisonResult
	{
		private int? _subroomIdx1,
					_subroomIdx2;
		private MissingWallComparisonResults _missingWallResults;

		public MissingWallComparisonResults MissingWallResults
		{
			get
			{
				// Created lazily on first read, so this getter never returns null unless null is
				// assigned explicitly.
				return _missingWallResults ?? ( _missingWallResults = new MissingWallComparisonResults() );
			}

			set
			{
				_missingWallResults = value;
			}
		}

      /// <summary>
      /// Comparison type between the subrooms
      /// </summary>
      public ComparisonType ComparisonType { get; private set; }
      /// <summary>
      /// True if the subroom walls differ; false otherwise
      /// </summary>
      public bool SfWallsDiffer { get; set; }
      /// <summary>
      /// True if the subroom walls/ceilings differs; false otherwise
      /// </summary>
      public bool SfWallsCeilingsDiffer { get; set; }
      /// <summary>
      /// True if the subroom square floor differs; false otherwise
      /// </summary>
      public bool SyFloorDiffer { get; set; }
      /// <summary>
      /// True if the subroom long wall differs; false otherwise
      /// </summary>
      public bool SfLongWallDiffer { get; set; }
      /// <summary>
      /// True if the subroom ceiling perimeter differs; false otherwise
		/// </summary>
		public bool LfCeilingPerimeterDiffer { get; set; }
      /// <summary>
      /// True if the subroom sketch roof square footage differs; false otherwise
		/// </summary>
		public bool SfSketchRoofSurfaceDiffer { get; set; }
      /// <summary>
      /// True if the subroom sketch roof perimeter differs; false otherwise
      /// </summary>
      public bool LfSketchRoofPerimeterDiffer { get; set; }
      /// <summary>
      /// True if the subroom sketch roof hip length differs; false otherwise
      /// </summary>
		public bool LfSketchHipLengthDiffer { get; set; }
      /// <summary>
      /// True if the subroom ceiling square footage differs; false otherwise
      /// </summary>
      public bool SfCeilingDiffer { get; set; }
      /// <summary>
      /// True if the subroom floor square footage differs; false otherwise
      /// </summary>
      public bool SfFloorDiffer { get; set; }
      /// <summary>
      /// True if the subroom floor perimeter differs; false otherwise
      /// </summary>
      public bool LfFloorPerimeterDiffer { get; set; }
      /// <summary>
      /// True if the subroom short wall differs; false otherwise
      /// </summary>
      public bool SfShortWallDiffer { get; set; }
      /// <summary>
      /// True if the subroom square roofing differs; false otherwise
      /// </summary>
      public bool SqSketchRoofDiffer { get; set; }
      /// <summary>
      /// True if the subroom roofing ridges differs; false otherwise
      /// </summary>
      public bool LfSketchRoofRidgesDiffer { get; set; }

      #region Subroom Index 1 Information
      /// <summary>
      /// Index of the subroom from the first estimate
      /// </summary>
      public int? SubroomIndex1
		{
			get
			{
				return _subroomIdx1;
			}

         // Every index assignment recomputes ComparisonType, so an initializer that sets both
         // indexes leaves the result Matched.
         set
         {
            _subroomIdx1 = value;
            SetComparisonType();
         }
		}
      #endregion

      #region Subroom Index 2 Information
      /// <summary>
      /// Index of the subroom from the second estimate
      /// </summary>
      public int? SubroomIndex2
		{
			get
			{
				return _subroomIdx2;
			}

         set
         {
            _subroomIdx2 = value;
            SetComparisonType();
         }
		}
      #endregion Subroom Index 2 Information

      /// <summary>
      /// Determines if there are any differences between the subroom comparisons.
      /// </summary>
      /// <returns></returns>
      public bool HasDifferences()
      {
         // Added and removed results always count as differences, whatever their variable flags
         // say.
         if ( ComparisonType != ComparisonType.Matched )
            return true;
         return VariablesDiffer() || MissingWallResults.HasDifferences();
      }

      /// <summary>
      /// Determines if a variable was differed; reference "SubroomComparisonResults.cs" definition of the variables
      /// </summary>
      /// <returns>True if the any individual field has changed; false otherwise</returns>
      public bool VariablesDiffer()
      {
         return SfWallsDiffer || SfCeilingDiffer || SfWallsCeilingsDiffer || SfFloorDiffer || SyFloorDiffer || LfFloorPerimeterDiffer || SfLongWallDiffer || SfShortWallDiffer || LfCeilingPerimeterDiffer || SqSketchRoofDiffer || SfSketchRoofSurfaceDiffer || LfSketchRoofRidgesDiffer || LfSketchRoofPerimeterDiffer || LfSketchHipLengthDiffer;
      }

      /// <summary>
      /// An index pair with both values null also counts as Matched.
      /// </summary>
      private void SetComparisonType()
      {
         if ( !SubroomIndex1.HasValue && SubroomIndex2.HasValue )
            ComparisonType = ComparisonType.Added;
         else if ( SubroomIndex1.HasValue && !SubroomIndex2.HasValue )
            ComparisonType = ComparisonType.Removed;
         else
            ComparisonType = ComparisonType.Matched;
      }
	}

   /// <summary>
   /// List of all subroom comparison results
   /// </summary>
	public class SubroomComparisonResults : List<SubroomComparisonResult>
	{
      #region Subroom Info 1
      /// <summary>
      /// First subroom info
      /// </summary>
      public SubroomInfo SubroomInfo1 { get; set; }
      #endregion Subroom Info 1

      #region Subroom Info 2
      /// <summary>
      /// Second subroom info
      /// </summary>
      public SubroomInfo SubroomInfo2 { get; set; }
      #endregion Subroom Info 2

      #region Get By Subroom Index
      /// <summary>
      /// Gets the subroom result by the corresponding index in the first estimate; false otherwise
      /// </summary>
      /// <param name="index">Estimate 1 index</param>
      /// <param name="retResult">[out] Result associated with the index of first estimate</param>
      public bool GetByEst1SubroomIndex( int index, out SubroomComparisonResult retResult )
      {
         foreach ( SubroomComparisonResult result in this )
         {
            // Returns the first result holding this index. Only results that have an index on this
            // side are considered.
            if ( result.SubroomIndex1.HasValue && result.SubroomIndex1 == index )
            {
               retResult = result;
               return true;
            }
         }
         retResult = null;
         return false;
      }

      /// <summary>
      /// Gets the subroom result by the corresponding index in the second estimate; false otherwise
      /// </summary>
      /// <param name="index">Estimate 2 index</param>
      /// <param name="retResult">[out] Result associated with the index of second estimate</param>
      public bool GetByEst2SubroomIndex( int index, out SubroomComparisonResult retResult )
      {
         foreach ( SubroomComparisonResult result in this )
         {
            if ( result.SubroomIndex2.HasValue && result.SubroomIndex2 == index )
            {
               retResult = result;
               return true;
            }
         }
         retResult = null;
         return false;
      }

      /// <summary>
      /// Determines if there are any differences in this group; false otherwise
      /// </summary>
      /// <returns></returns>
      public bool HasDifferences()
      {
         foreach ( SubroomComparisonResult subroomResult in this )
         {
            if ( subroomResult.HasDifferences() )
               return true;
         }
         return false;
      }
      #endregion Get By Subroom Index

      /// <summary>
      /// Gets the first subroom in this subroom comparison results that is determined to have differences.
      /// </summary>
      /// <param name="subroomIdx">First subroom with differences</param>
      /// <returns></returns>
      public bool GetFirstSubroomWithDifferences( out int subroomIdx )
      {
         // The out value is a position in this list, not a subroom index; it is -1 when no result
         // has differences.
         for ( int i = 0; i < Count; i++ )
         {
            if ( this[i].HasDifferences() )
            {
               subroomIdx = i;
               return true;
            }
         }
         subroomIdx = -1;
         return false;
      }
 	}
}
