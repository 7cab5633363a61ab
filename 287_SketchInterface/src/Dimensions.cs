using Core.Data.Estimation;
using Core.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Interface {
  /// <summary>
  /// Class holds missing wall element. This element could be stored in the
  /// original XML file and is read when a manual wall is missing.
  /// </summary>
  public class MissingWallElement {

    /// <summary>
    /// What the missing wall opens into.
    /// </summary>
    public string OpensInto;

    public double Length;
    public double Height;

    /// <summary> Whether the opening reaches the ceiling. </summary>
    public bool OpensToCeil;

    public bool OpensToFloor;

    /// <summary> False: Opens into interior or an unfinished space. </summary>
    public bool OpensIntoExterior;

    public int Type;
  }

  /// <summary>
  /// Dimensions element internal to current sketch document that is used to compute prices and other
  /// calculations on a structure element.
  /// </summary>
  public class DimensionsElement {

    /// <summary>
    /// List of missing walls.
    /// </summary>
    private List<MissingWallElement> _missingWalls;

    /// <summary>
    /// Subrooms that are sub-grouped inside the original document. Hold the area
    /// dimensions for subrooms.
    /// </summary>
    private GroupingElementCollection _subrooms;

    /// <summary>
    /// Internal dimensions.
    /// </summary>
    private SketchVars _variables;

    /// <summary>
    /// Holds the ceiling height for the element.
    /// </summary>
    private string _printableCeilingHeight = null;

    /// <summary>
    /// Adds a missing wall element to the internal list of missing walls.
    /// </summary>
    /// <param name="missingWall">
    /// Missing wall structure holds opensInto, length, height, type information.
    /// </param>
    public void AddMissingWall(MissingWallElement missingWall) {
      if (_missingWalls == null) {
        _missingWalls = new List<MissingWallElement>();
      }
      // The list is created on first add, so null here means that no missing wall has been added
      // yet.
      _missingWalls.Add(missingWall);
    }

    /// <summary>
    /// Gets a missing wall element at the specified index.  If no missing walls have been added,
    /// or the missing wall collection is empty, or the index is invalid then null will be returned.
    /// </summary>
    /// <param name="index"> Index specified </param>
    /// <returns> Missing wall element </returns>
    public MissingWallElement GetMissingWall(int index) {
      // An out-of-range or negative index returns null rather than throwing, so callers must check
      // for null.
      if (_missingWalls == null ||
          _missingWalls.Count == 0 ||
          index < 0 ||
          _missingWalls.Count <= index) {
        return (null);
      }
      return (this._missingWalls[index]);
    }

    /// <value>
    /// Gets the count of missing walls which may be 0 if we have not
    /// received any from the specific document at the point in time.
    /// </value>
    public int MissingWallCount {
      get {
        if (_missingWalls == null) {
          return (0);
        }
        else {
          return (_missingWalls.Count);
        }
      }
    }
    /// <value> Printable version of ceiling height - moved into separate variable.</value>
    public string PrintableCeilingHeight {
      get { return (this._printableCeilingHeight); }
      set { this._printableCeilingHeight = value; }
    }

    /// <value>
    /// Collection of grouping elements for the subrooms of this element, created on first access.
    /// </value>
    public GroupingElementCollection Subrooms {
      // Created on first read. Copy checks the backing field, so a collection that was never read
      // is not copied.
      get {
        if (_subrooms == null) {
          _subrooms = new GroupingElementCollection();
        }

        return (_subrooms);
      }
    }

    /// <value>
    /// Holds a list of variables created through simple measurement values. AREA_W_G = 784.
    /// </value>
    public SketchVars Variables {
      // Created on first read, so reading Variables never returns null, even after null was set.
      get {
        if (_variables == null) {
          _variables = new SketchVars();
        }
        return (_variables);
      }
      set { _variables = value; }
    }

    /// <summary>
    /// Copies from a target object.
    /// </summary>
    /// <param name="copyFromDims"> </param>
    public void Copy(DimensionsElement copyFromDims) {
      // Every field is copied through the backing fields, so a null on the source is not turned
      // into a new empty object.
      _printableCeilingHeight = copyFromDims._printableCeilingHeight;
      // The source values are left in place when the source holds none, so Copy only overwrites
      // what the source has.
      if (copyFromDims._variables != null) {
        Variables = new SketchVars(copyFromDims._variables);
      }
      if (copyFromDims._subrooms != null) {
        // The copy constructor of List copies references, so both collections share the same
        // GroupingElement objects.
        _subrooms = new GroupingElementCollection(copyFromDims._subrooms);
      }
      if (copyFromDims._missingWalls != null) {
        // This is a new list holding the same MissingWallElement objects, so a change to an
        // element is seen by both copies.
        _missingWalls = new List<MissingWallElement>(copyFromDims._missingWalls);
      }
    }
  }

  /// <summary> Dimensions grouping element. </summary>
  public class GroupingElement {
    /// <summary>
    /// Private ref to dimensions element.
    /// </summary>
    [NotNull]
    private DimensionsElement _dimensionsElement;

    /// <summary>
    /// Constructor provide 0 attribute.
    /// </summary>
    public GroupingElement() : this(0) {
    }

    /// <summary>
    /// Constructor for GroupingElement passes an id to assign to the ID attribute.  This constructor
    /// sets the other fields to empty values and assigns a new, empty DimensionsElement.
    /// </summary>
    /// <param name="id"> </param>
    public GroupingElement(int id) {
      ID = id;

      ParentID = 0;
      GroupType = GroupingType.Empty;
      Code = "";
      Description = "";
      IncludeSubTree = false;

      // Each element gets its own empty dimensions, which keeps Dimensions non-null unless null is
      // later assigned.
      _dimensionsElement = new DimensionsElement();
    }

    public int ID;
    public int ParentID;
    public GroupingType GroupType;
    public string Code;
    public string Description;
    public bool IsRoom;
    public bool IncludeSubTree;

    /// <value>
    /// Dimensions for an element in the structure grouping hierarchy.
    /// </value>
    [NotNull]
    public DimensionsElement Dimensions {
      get {
        return (_dimensionsElement);
      }
      set {
        _dimensionsElement = value;
      }
    }
  }

  /// <summary>
  /// GroupingCollection is a list of grouping elements (recursive) containing GroupingElement
  /// which contains DimensionsElement and so-forth.
  /// </summary>
  public class GroupingElementCollection : List<GroupingElement> {

    /// <summary>
    ///  Copy constructor.
    /// </summary>
    /// <param name="copyFrom"> </param>
    public GroupingElementCollection(GroupingElementCollection copyFrom) : base(copyFrom) {
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public GroupingElementCollection() {
    }

  }
}
