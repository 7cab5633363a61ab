namespace Sketch.Interface {

  /// <summary>
  /// Data structure for holding the roof face information for a specific level
  /// and aggregated roof levels into totals for the roof.
  /// </summary>
  public class LevelRoofAnnotationInfo {

    ///<summary>
    /// Description of roof level for UI.
    /// </summary>
    public string LevelName {
      get;
      set;
    }

    ///<summary>
    /// The Estimation level the MW level is part of.
    /// </summary>
    public long LevelID {
      get;
      set;
    }

    ///<summary>
    /// The interlocked document number that we are part of.
    /// </summary>
    public int DocumentIdx {
      get;
      set;
    }

    ///<summary>
    /// Holds the underlying object document ID of the Wall and
    /// Ceiling object doc associated with the structure.
    /// </summary>
    public long StructureID {
      get;
      set;
    }

    /// <summary>
    /// Total square footage of the roof face metrics.
    /// </summary>
    public double AreaTotal {
      get;
      private set;
    }

    /// <summary>
    /// Square footage of roof face aggregated as squares used for quick pricing
    /// of roof in reports.
    /// </summary>
    public double SquaresTotal {
      // Derived on each read, so it always follows AreaTotal; 2450 square feet gives 24.5 squares.
      get {
        // A square = 100 square feet.
        return AreaTotal / 100d;
      }
    }

    /// <summary>
    /// Average slope of the roof level.
    /// </summary>
    public double AverageSlope {
      get;
      set;
    }

    /// <summary>
    /// Total of ridge line lengths excluding the yellow infinite slope lines
    /// which have no value.
    /// </summary>
    public double RidgeLengthTotal {
      get;
      set;
    }

    /// <summary>
    /// Total of hip line lengths.
    /// </summary>
    public double HipLengthTotal {
      get;
      set;
    }

    /// <summary>
    /// Total length of the perimeter or eave.
    /// </summary>
    public double PerimeterTotal {
      get;
      set;
    }

    /// <summary>
    /// Total eave length for all faces of the roof.
    /// </summary>
    public double EaveTotal {
      get;
      set;
    }

    /// <summary>
    /// Total rake length for all faces of the roof.
    /// </summary>
    public double RakeTotal {
      get;
      set;
    }

    /// <summary>
    /// Total length of valleys found on the roof.
    /// </summary>
    public double ValleyTotal {
      get;
      set;
    }

    /// <summary>
    /// Total number of faces found on this roof level.
    /// </summary>
    public int FaceTotal {
      get;
      set;
    }

    /// <summary>
    /// List of RoofAnnotationFaceInfo names, areas, squares by roof face id
    /// for all roof faces in the level.
    /// </summary>
    public Core.Sys.SysSortedList<long, RoofAnnotationFaceInfo> Faces {
      get;
      private set;
    }

    /// <summary>
    /// Constructor setup private sorted list and other properties to default values.
    /// </summary>
    public LevelRoofAnnotationInfo() {
      // Faces is created here and has only a private setter, so callers can rely on it never being
      // null.
      Faces = new Core.Sys.SysSortedList<long, RoofAnnotationFaceInfo>();
    }

    /// <summary>
    /// Adds a face specified by ID, name, area, squares, and slope to the Faces 
    /// collection and adds to the Area Total if they are unique.
    /// </summary>
    /// <param name="faceID"></param>
    /// <param name="faceName"></param>
    /// <param name="area"></param>
    /// <param name="squares"></param>
    /// <param name="slope"></param>
    /// <returns></returns>
    public bool AddFace(long faceID, string faceName, double area, double squares, double slope) {
      // we check to see if this is a uniqueface since duplicate add (from interlocking levels)
      // will be in Faces, but skipped, and we will not add when total doesn't happen.
      bool isUniqueFace = Faces.AddIfNotExists(faceID, new RoofAnnotationFaceInfo() { Face = faceName, Area = area, Squares = squares, Slope = slope });
      // A duplicate face ID keeps its first entry and adds nothing to AreaTotal, so the total only
      // counts each face once.
      if (isUniqueFace) {
        // Only add the area of unique faces.
        AreaTotal += area;
      }

      // Returns false for a face ID already in Faces, so a caller adding the same face from
      // interlocking levels must not count it a second time.
      return(isUniqueFace);
    }

    /// <summary>
    /// Computes Area including waste.
    /// </summary>
    /// <param name="wastePercent"></param>
    /// <returns></returns>
    public double GetAreaWaste(double wastePercent) {
      // wastePercent is a fraction, not a percent: 1200 square feet at 0.1 gives 1320. A total of
      // zero or below is returned unchanged.
      if (AreaTotal > 0) {
        return AreaTotal + (AreaTotal * wastePercent);
      }
      else {
        return AreaTotal;
      }
    }

  }
}
