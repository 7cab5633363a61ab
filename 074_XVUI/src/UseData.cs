/*
 * Holds one selectable use and its quality choices as plain settable data. A UseData carries the
 * display text, tag, image name, dimensioning mode, height and loft values and a list of
 * QualityData, each of which pairs a display description with a tag. Neither class checks or
 * changes its values; every property reads or writes its field directly.
 */
using System.Collections.Generic;

namespace XV.UI
{
   public class UseData
   {
      #region Construction
      
      /// <summary>
      /// Leaves the string fields empty, the profile at 1, the quality list empty but not null, and
      /// the auto-properties at their default of zero.
      /// </summary>
      public UseData() { }

      /// <summary>
      /// The quality list is stored as the same reference that is passed in, so later changes to
      /// the caller's list show through QualityData; a null list is stored as null.
      /// </summary>
      public UseData(int averageStoryHeight,
                     int eaveHeight,
                     string imageName,
                     int loft,
                     int profile,
                     List<QualityData> qualityData,
                     string useDesc,
                     UseDimensionedBy useDimensionedBy,
                     string useTag)
      {
         AverageStoryHeight   = averageStoryHeight;
         EaveHeight     = eaveHeight;
         _imageName     = imageName;
         Loft           = loft;
         _profile       = profile;
         _useDesc       = useDesc;
         _useDimensionedBy = useDimensionedBy;
         _useTag        = useTag;
         _qualityData   = qualityData;
      }
      
      #endregion

      #region Data Elements

      private string _imageName = "";
      private int _profile = 1;
      private UseDimensionedBy _useDimensionedBy;
      private string _useDesc = "";
      private string _useTag = "";
      /// <summary>
      /// Starts non-null, so code that loops over QualityData on a parameterless instance gets an
      /// empty loop rather than an exception.
      /// </summary>
      private List<QualityData> _qualityData = new List<QualityData>();

      #endregion
      
      #region Properties
      
      public int     AverageStoryHeight { get; set; }
      public int     EaveHeight   { get; set; }
      public string  ImageName    { get { return _imageName;      } set { _imageName      = value; } }
      public int     Loft         { get; set; }
      public int     Profile      { get { return _profile;        } set { _profile        = value; } }
      public List<QualityData> QualityData
                                  { get { return _qualityData;    } set { _qualityData    = value; } }
      /// <summary>
      /// May hold leading spaces for indenting in the drop-down; UseItem trims them when it builds
      /// data to save.
      /// </summary>
      public string  UseDesc         { get { return _useDesc;           } set { _useDesc           = value; } }
      public UseDimensionedBy UseDimensionedBy
                                  { get { return _useDimensionedBy;  } set { _useDimensionedBy  = value; } }
      public string  UseTag          { get { return _useTag;            } set { _useTag           = value; } }
      
      #endregion
   }

   public class QualityData
   {
      #region Construction

      /// <summary>
      /// Both strings start empty until they are set.
      /// </summary>
      public QualityData() { }

      public QualityData(string qualityDesc,
                         string qualityTag)
      {
         _qualityDesc = qualityDesc;
         _qualityTag  = qualityTag;
      }

      #endregion

      #region Data Elements

      string _qualityDesc = "";
      string _qualityTag = "";

      #endregion

      #region Properties

      public string QualityDesc      { get { return _qualityDesc;     } set { _qualityDesc     = value; } }
      public string QualityTag       { get { return _qualityTag;      } set { _qualityTag      = value; } }

      #endregion
   }
}
