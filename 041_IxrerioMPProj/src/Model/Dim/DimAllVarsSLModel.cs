/*
 * Builds a read-only, searchable grid of dimension variables for a grouping document, grouped by
 * room name. Assigning a non-null GrpDoc calls RefreshData, which has LoadData build every row and
 * hands them to the base list's RefreshList. LoadData takes its values from one of three sources.
 * For list-sourced groupings it sums the grouping tree recursively through AccumulateVars. For
 * aerial roof groupings it reads roof variables from the sketch. Otherwise it shows the dimension
 * document's totals and then one block per subroom through AddDims. Every row is built by GetRow,
 * which adds hidden room and position keys.
 */
using Core.Data;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.Sys;
using Sketch.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Presenter.Dim;
using DimVars = Ixrerio.Busi.ProjAccum.DimVars;
using global::Sketch.CoreInterface;

namespace Ixrerio.MP.Proj.Model.Dim
{
  /// <summary>
  /// Columns are created once, in the constructor. Rows are rebuilt from scratch on each refresh
  /// from the current ED and grouping document.
  /// </summary>
  public class DimAllVarsSLModel : SmartListModel
  {
    #region Member Variables
    public Action<string> COLPropertyChanged;
    private string _title;
    private GroupingDoc _groupingDoc;
    #endregion

    #region Constructor
    /// <summary>
    /// ED is set before InitSmartList. After construction the list has columns but no rows; rows
    /// appear only once GrpDoc is given a non-null document.
    /// </summary>
    public DimAllVarsSLModel ( [NotNull] IXm8State xm8State, EstData estData ) : base ( SmartListIDEnum.Xm8DimAllVars )
    {
      ED = estData;
      CommonInit ( xm8State );

      InitSmartList();
    }
    #endregion
     
    #region Init Methods
    private void CommonInit ( IXm8State xm8State )
    {
      Xm8State = xm8State;
    }
    
    #region Static
    #endregion 

    private void InitSmartList()
    {
      // Init columns
      InitColumn();    

      // Init Smartlist properties
      // SupressColChkBoxes, NoGroupkeyLabels, NoShowGroupPanel: no such flags in 196, nothing reads them.
      Flags |= SLFlags.SL_NONE;

      ShowGroupPanel = false;
      ShowSearchPanel = true;
      ShowComboBox = false;
      ShowButtonsPanel = false;
    }

    /// <summary>
    /// All seven columns are string-typed and read-only, so GetRow passes IDs and values as
    /// preformatted text. Their order in ColumnsList follows the order of the Add calls.
    /// </summary>
    private void InitColumn ()
    {
      // RoomID, RoomName and PosID are always hidden. They carry grouping and ordering data, and
      // RoomName is the initial group key, which gives one group per room under the totals.
      // 196's SmartListColumn has no isSearchable/isReorderable; isEditable is its isReadOnly inverted.
      RoomIDCol = new SmartListColumn ( "RoomID", String.Empty, typeof(string), 
                                        isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: true, isReadOnly: true)
                                          { AlwaysHidden = true, AutoWidth = true };
      ColumnsList.Add ( RoomIDCol );

      RoomNameCol = new SmartListColumn ( "RoomName", String.Empty, typeof(string), 
                                          isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: true, isReadOnly: true)
                                            { IsGroupedInitially = true, AlwaysHidden = true, AutoWidth = true };
      ColumnsList.Add ( RoomNameCol );

      PosIDCol = new SmartListColumn ( "PosID", String.Empty, typeof(string), 
                                       isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: true, isReadOnly: true)
                                         { AlwaysHidden = true, AutoWidth = true};
      ColumnsList.Add ( PosIDCol );

      VarCol = new SmartListColumn ( "Variable", RS.EWD2_VARIABLE, typeof(string),
                                     isSortable: true, isGroupable: false, isFilterable: true, isResizable: true, isVisible: true, isReadOnly: true)
                                       { AutoWidth = true };
      ColumnsList.Add ( VarCol );

      DimCol = new SmartListColumn ( "Dimension", RS.EWD2_DIMENSION, typeof(string),
                                     isSortable: true, isGroupable: false, isFilterable: true, isResizable: true, isVisible: true, isReadOnly: true)
                                       { AutoWidth = true };
      ColumnsList.Add ( DimCol );

      ValueCol = new SmartListColumn ( "Value", RS.EWD2_DIM_VALUE, typeof(string),
                                       isSortable: true, isGroupable: false, isFilterable: true, isResizable: true, isVisible: true, isReadOnly: true)
                                         { AutoWidth = true };
      ColumnsList.Add ( ValueCol );

      UnitCol = new SmartListColumn ( "Unit", RS.EWD2_UNITS, typeof(string),
                                      isSortable: true, isGroupable: false, isFilterable: true, isResizable: true, isVisible: true, isReadOnly: true)
                                        { AutoWidth = true };
      ColumnsList.Add ( UnitCol );
    }

    #region Events Management
    /// <summary>
    /// The delegate is copied to a local so that the null check and the call use the same handler
    /// list, even if a subscriber detaches in between.
    /// </summary>
    private void OnChange ( string propName )
    {
      OnChangedDelegate eh = PropertyChanged;

      if ( eh != null )
        eh ( propName );
    }
    #endregion 
    #endregion
      
    #region External Interface
    #region Events
    public delegate void DimensionsChangedEventHandler();
#pragma warning disable 1591
    internal event OnChangedDelegate PropertyChanged;
#pragma warning restore 1591
    #endregion
    #region Fields
    /// <summary>
    /// RoomID Column of the SL
    /// </summary> 
    public SmartListColumn RoomIDCol { get; set; }       
    
    /// <summary>
    /// Name-of-room Column of the SL
    /// </summary> 
    public SmartListColumn RoomNameCol { get; set; }      
    
    /// <summary>
    /// PosID Column of the SL
    /// </summary> 
    public SmartListColumn PosIDCol { get; set; }         
    
    /// <summary>
    /// Variable Column of the SL
    /// </summary> 
    public SmartListColumn VarCol { get; set; }           
    
    /// <summary>
    /// Dimension Column of the SL
    /// </summary> 
    public SmartListColumn DimCol { get; set; }          
    
    /// <summary>
    /// Value Column of the SL
    /// </summary> 
    public SmartListColumn ValueCol { get; set; }          
    
    /// <summary>
    /// Unit Column of the SL
    /// </summary> 
    public SmartListColumn UnitCol { get; set; }           
    #endregion           
     
    #region Properties
    /// <summary>
    /// Main data context
    /// </summary>
    internal IXm8State Xm8State { get; set; }
    
    /// <summary>
    /// the EstData object used to populate the UI.
    /// </summary>
    internal EstData ED { get; set; }

    /// <summary>
    /// EDPL object that holds the Polylines being dimensioned using this SL
    /// </summary>
    public EDPL Edpl { get; set; }    
 
    /// <summary>
    /// Title of the control
    /// </summary>
    internal string Title
    {
      get { return _title; }
      set
      {
        _title = value;
     
        // Every assignment raises "Title", even when the new value equals the old one.
        OnChange ( "Title" );
      }
    }

    /// <summary>
    /// The grouping document whose dimensions are listed.
    /// </summary>
    [DefaultValue ( null )]
    [Browsable ( false )]
    public GroupingDoc GrpDoc
    {
      get { return _groupingDoc; }
      set
      {
        // A null assignment is ignored: the previous document stays and no refresh runs, so this
        // setter cannot clear the list.
        if ( value != null )
        {
          _groupingDoc = value;
          RefreshData();
        }
      }
    }


    public Action<BaseDimensionFormPresenter> ShowDimensioningDialog { get; set; }
    #endregion
   
    #region Public Methods
    /// <summary>
    /// This will call LoadData() and the refresh the SLResults with the results of LoadData()
    /// </summary>
    public void RefreshData()
    {
      // Nothing here listens to the document itself, so calling this again is how the grid picks
      // up changed values.
      RefreshList ( LoadData() );
    }
    #endregion
    #region Private Methods

    /// <summary>
    /// Walks the grouping tree depth-first. A node with children returns its children's totals
    /// combined through DimVars.Add. A node without children fills its own values from ED via
    /// FillFromGrp. For example, a group holding two leaf rooms yields the two rooms' variables
    /// added together.
    /// </summary>
    private DimVars AccumulateVars ( [NotNull] GroupingDoc doc )
    {
      DimVars dimVars = new DimVars();

      GroupingDoc child;
      if ( doc.GetFirst ( out child ) )
      {
        do
        {
          if ( child != null ) // should never happen
            dimVars.Add ( AccumulateVars ( child ) );
        }
        while ( doc.GetNext ( ref child ) );
      }
      else
      {
        // at lowest level of doc tree.  Extract vars here.
        dimVars.FillFromGrp ( ED, doc );
      }

      return dimVars;
    }
 
    private IEnumerable<SmartListRow> LoadData ()
    {
      var data = new List<SmartListRow>();

      // With no document the list is empty, so RefreshList receives no rows.
      if ( _groupingDoc == null )
        return data;

      // roomID 0 marks the totals block. posID numbers the rows inside a block so that the hidden
      // PosID column keeps their display order.
      int roomID = 0;
      int posID = 0;

      // Display CS dims.
      if ( _groupingDoc.Source == GroupingSource.List && _groupingDoc.Count > 0 )
      {
        // This branch needs at least one child. An empty list-sourced grouping falls through to
        // the final branch and reads its Dim document instead.
        DimVars dimTotal = AccumulateVars ( _groupingDoc );

        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "F" ), RS.F_DESC, dimTotal.F, RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "C" ), RS.C_DESC, dimTotal.C, RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "W" ), RS.W_DESC, dimTotal.W, RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "WC" ), RS.WC_DESC, dimTotal.WC,  RS.EWD2_FT + " ²", false ) );

        // The square-yard row is added only for non-metric estimates, so metric gives nine rows
        // with posID 0 to 8 and imperial gives ten rows with 0 to 9.
        if ( !ED.Info.IsMetric )
          data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "SY" ), RS.SY_DESC, dimTotal.SY, RS.EWD2_YD + " ²", false ) );

        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "PF" ), RS.PF_DESC, dimTotal.PF, RS.EWD2_FT, false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "PC" ), RS.PC_DESC, dimTotal.PC, RS.EWD2_FT, false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "SW" ), RS.SW_DESC, dimTotal.SW, RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "LW" ), RS.LW_DESC, dimTotal.LW, RS.EWD2_FT + " ²", false ) );
        // The last row uses posID without incrementing it, because no further row follows in this
        // block.
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID, ED.Translator.VarCodeToDisplay ( "V" ), RS.V_DESC, dimTotal.V, RS.EWD2_FT + " ³", false ) );
      }
      // display the analyze roofs dims
      else if ( _groupingDoc.Source == GroupingSource.Aerial && _groupingDoc.Type == GroupingType.Roof ) 
      {
        // The element is keyed by the grouping's ID. GetAllVariables is called with it before its
        // Dimensions.Variables are read.
        GroupingElement groupingElement = new GroupingElement ( _groupingDoc.ID );

        ED.SketchDocument.GetAllVariables ( groupingElement );
 
        SketchVars vars = groupingElement.Dimensions.Variables;

        for ( int index = 0, cnt = vars.Count;  index < cnt;  index++ )
        {
          if ( ED != null && ED.Translator != null )
          {
            // posID advances even when GetSketchRow returns null for a skipped key. Position IDs
            // can therefore have gaps, but their relative order is kept.
            DimAllVarsSLRow sketchRow = GetSketchRow ( posID++, ED.Translator, vars[index] );
        
            if ( sketchRow != null )
              data.Add ( sketchRow );
          }
        }
      }
      else // display doc dims
      {
        DimDoc doc = _groupingDoc.Dim;
        DimVarsSumDoc vars = doc.DimVarsSum;
        double val;

        // Each getter reports whether its value exists. A missing value is shown as 0.0; only a
        // NaN value becomes an empty cell, in GetRow.
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "F" ), RS.F_DESC, ( vars.GetF ( out val ) ? val : 0.0 ), RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "C" ), RS.C_DESC, ( vars.GetC ( out val ) ? val : 0.0 ), RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "W" ), RS.W_DESC, ( vars.GetW ( out val ) ? val : 0.0 ), RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "WC" ), RS.WC_DESC, ( vars.GetWC ( out val ) ? val : 0.0 ), RS.EWD2_FT + " ²", false ) );

        if ( !ED.Info.IsMetric )
          data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "SY" ), RS.SY_DESC, ( vars.GetSY ( out val ) ? val : 0.0 ), RS.EWD2_YD + " ²", false ) );

        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "PF" ), RS.PF_DESC, ( vars.GetPF ( out val ) ? val : 0.0 ), RS.EWD2_FT, false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "PC" ), RS.PC_DESC, ( vars.GetPC ( out val ) ? val : 0.0 ), RS.EWD2_FT, false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "SW" ), RS.SW_DESC, ( vars.GetSW ( out val ) ? val : 0.0 ), RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID++, ED.Translator.VarCodeToDisplay ( "LW" ), RS.LW_DESC, ( vars.GetLW ( out val ) ? val : 0.0 ), RS.EWD2_FT + " ²", false ) );
        data.Add ( GetRow ( roomID, RS.EWD2_DIM_TOTALS, posID, ED.Translator.VarCodeToDisplay ( "V" ), RS.V_DESC, ( vars.GetV ( out val ) ? val : 0.0 ), RS.EWD2_FT + " ³", false ) );

        DimSubroomDoc sub;
        // Per-subroom blocks are added only when the document has more than one subroom; otherwise
        // only the totals appear. The first subroom gets roomID 1.
        if ( doc.GetFirst ( out sub ) && doc.Count > 1 )
        {
          do
          {
            ++roomID;

            // roomID is incremented before the null check, so a null entry still uses up a number
            // and the rooms after it keep their positions in the document.
            if ( sub != null && ED != null )
              AddDims ( data, sub, roomID, ED );
          }
          while ( doc.GetNext ( ref sub ) );
        }
      }

      return data;
    }
    
    private static void AddDims ( [NotNull] List<SmartListRow> data, [NotNull] DimSubroomDoc dimSub, int roomID, [NotNull] EstData estData )
    {
      int posID = 0;

      Translator translator = estData.Translator;

      String nameToUse;
      // SubroomNum 0 is named through the group-description translation; any other subroom number
      // goes through the subroom-description translation.
      if ( dimSub.SubroomNum == 0 )
      {
        nameToUse = dimSub.Name;
        nameToUse = translator.GrpDescToDisplay ( nameToUse );
      }
      else
      {
        nameToUse = dimSub.Name;
        nameToUse = translator.SubroomDescToDisplay ( nameToUse );
      }
      
      double val;

      // appendRoomID is true here, so each variable code gets a room suffix in GetRow. This tells
      // the same variable apart across rooms.
      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "F" ), RS.F_DESC, dimSub.GetF ( out val ) ? val : 0.0, RS.EWD2_FT + " ²", true ) );
      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "C" ), RS.C_DESC, dimSub.GetC ( out val ) ? val : 0.0, RS.EWD2_FT + " ²", true ) );
      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "W" ), RS.W_DESC, dimSub.GetW ( out val ) ? val : 0.0, RS.EWD2_FT + " ²", true ) );
      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "WC" ), RS.WC_DESC, dimSub.GetWC ( out val ) ? val : 0.0, RS.EWD2_FT + " ²", true ) );

      if ( !estData.Info.IsMetric )
        data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "SY" ), RS.SY_DESC, dimSub.GetSY ( out val ) ? val : 0.0, RS.EWD2_YD + " ²", true ) );

      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "PF" ), RS.PF_DESC, dimSub.GetPF ( out val ) ? val : 0.0, RS.EWD2_FT, true ) );
      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "PC" ), RS.PC_DESC, dimSub.GetPC ( out val ) ? val : 0.0, RS.EWD2_FT, true ) );
      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "SW" ), RS.SW_DESC, dimSub.GetSW ( out val ) ? val : 0.0, RS.EWD2_FT + " ²", true ) );
      data.Add ( GetRow ( roomID, nameToUse, posID++, translator.VarCodeToDisplay ( "LW" ), RS.LW_DESC, dimSub.GetLW ( out val ) ? val : 0.0, RS.EWD2_FT + " ²", true ) );
      data.Add ( GetRow ( roomID, nameToUse, posID,   translator.VarCodeToDisplay ( "V" ), RS.V_DESC, dimSub.GetV ( out val ) ? val : 0.0, RS.EWD2_FT + " ³", true ) );
    }
     
    [NotNull]
    private static DimAllVarsSLRow GetRow ( int roomID, string roomName, int posID, string var, string varDesc, double val, string unit, bool appendRoomID )
    {
      // The suffix is roomID minus one. The first subroom (roomID 1) turns a code like "F" into
      // "F0", and the third subroom gives "F2". The totals rows pass false and keep the bare code.
      if ( appendRoomID )
        var += ( roomID - 1 );
        
      string str;
      // The "N" format uses the current culture's group separator and two decimals by default, so
      // 1234.5 becomes "1,234.50" under en-US.
      if ( !double.IsNaN ( val ) )
        str = val.ToString ( "N" );
      else
        str = String.Empty;

      // Null text arguments are replaced by empty strings, so no cell receives null.
      return new DimAllVarsSLRow ( roomID.ToString(), roomName, posID.ToString(), 
                                    var == null ? "" : var, 
                                    varDesc == null ? "" : varDesc,
                                    str,
                                    unit == null ? "" : unit );
    }

    /// <summary>
    /// The known whole-roof keys map to fixed descriptions and units, and all of them land in the
    /// totals block with roomID 0. VAL, EAVE and RAKE return null, and LoadData drops null rows.
    /// Every other key is treated as a per-face variable.
    /// </summary>
    private DimAllVarsSLRow GetSketchRow ( int index, [NotNull] Translator translator, KeyValuePair<string, double> pair )
    {
      switch ( pair.Key )
      {
        case "HIP":
          return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.TOTAL_HIP_LEN ), pair.Value, RS.UNIT_FOOT, false );
        case "P":
          return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.IXRERIO_TOTAL_PERIM_LEN ), pair.Value, RS.UNIT_FOOT, false );
        case "R":
          return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.TOTAL_RIDGE_LEN ), pair.Value, RS.UNIT_FOOT, false );
        case "SF":
          return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.IXRERIO_SURFACE_AREA ), pair.Value, RS.UNIT_FOOT + " ²", false );
        case "SQ":
          return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.NUMBER_OF_SQUARES ), pair.Value, RS.UNIT_SQUARE, false );
        case "M2":
          return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.SURFACE_AREA_OF_ROOF ), pair.Value, RS.UNIT_METER + " ²", false );
        case "VAL":
        case "EAVE":
        case "RAKE":
          return null;
        default:
          return GetRoofFaceRow ( index, translator, pair );
      }
    }

    /// <summary>
    /// Per-face keys are expected to hold one leading character, a face number and a two-character
    /// suffix. A key in any other shape yields null and no row.
    /// </summary>
    private static DimAllVarsSLRow GetRoofFaceRow ( int index, [NotNull] Translator translator, KeyValuePair<string, double> pair )
    {
      if ( pair.Key == null )
        return null;

      string faceStr = pair.Key;

      try
      {
        // For example, "F12SF" has length 5, so Substring(1, 2) gives "12". A key shorter than
        // three characters makes the length negative; the exception is caught below and returns
        // null. A three-character key gives an empty string, which fails the parse.
        faceStr = faceStr.Substring ( 1, faceStr.Length - 3 );

        int val;
        if ( !int.TryParse ( faceStr, out val ) )
          return null;
      }
      catch
      {
        return null;
      }

      // The suffix chooses the description and the unit, and faceStr supplies the face number for
      // the description. SF and M2 share the face-area text but differ in unit; any other suffix
      // returns null.
      if ( pair.Key.EndsWith ( "SF" ) )
        return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.IXRERIO_AREA_OF_FACE, faceStr ), pair.Value, RS.UNIT_FOOT + " ²", false );
      else if ( pair.Key.EndsWith ( "SQ" ) )
        return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.IXRERIO_NUMBER_OF_SQUARES_OF_FACE, faceStr ), pair.Value, RS.UNIT_SQUARE, false );
      else if ( pair.Key.EndsWith ( "M2" ) )
        return GetRow ( 0, RS.EWD2_DIM_TOTALS, index, translator.VarCodeToDisplay ( pair.Key ), GetVarDesc ( RS.IXRERIO_AREA_OF_FACE, faceStr ), pair.Value, RS.UNIT_METER + " ²", false );

      return null;
    }

    /// <summary>
    /// Uppercases only the first character and leaves the rest as is, so "total length" becomes
    /// "Total length".
    /// </summary>
    private static string GetVarDesc ( [NotNull] string rcName )
    {
      // Capitalize first letter
      string varDesc = rcName;

      return Char.ToUpper ( varDesc[0] ) + varDesc.Substring ( 1 );
    }

    private static string GetVarDesc ( [NotNull] string rcName, string face )
    {
      // Capitalize first letter
      string varDesc = rcName + " " + face;

      // The face number is appended after a space before capitalizing. For example, "area of face"
      // with face "12" becomes "Area of face 12".
      return Char.ToUpper ( varDesc[0] ) + varDesc.Substring ( 1 );
    }
 
    #endregion
    #endregion
  }
}
