using System;
using System.Collections.Generic;
using Sketch;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi {
  /// <summary>
  /// A render model plane line segment.
  /// </summary>
  public class RILineSeg : LineSeg {
    /// <summary>The string for a line type of edge.</summary>
    public const string EDGE = "EDGE";
    /// <summary>The string for a line type of flat.</summary>
    public const string FLAT = "FLAT";
    /// <summary>The string for a line type of rake.</summary>
    public const string RAKE = "RAKE";
    /// <summary>The string for a line type of eave.</summary>
    public const string EAVE = "EAVE";
    /// <summary>The string for a line type of step flash.</summary>
    public const string STEPFLASH = "STEPFLASH";
    /// <summary>The string for a line type of parapet.</summary>
    public const string PARAPET = "PARAPET";
    /// <summary>The string for a line type of flash.</summary>
    public const string FLASH = "FLASH";
    /// <summary>The string for a line type of valley.</summary>
    public const string VALLEY = "VALLEY";
    /// <summary>The string for a line type of ridge.</summary>
    public const string RIDGE = "RIDGE";    
    /// <summary>The string for a line type of hip.</summary>
    public const string HIP = "HIP";
    /// <summary>The string for a line type of shared.</summary>
    public const string SHARED = "SHARED";
    /// <summary>The string for a line type of cornice strip.</summary>
    public const string CORNICE = "CORNICE_STRIP";
    /// <summary>The string for a line type of transition.</summary>
    public const string TRANSITION = "TRANSITION";
    /// <summary>The line type.</summary>
    public RILineType LineType;
    /// <summary>The line sub-type.</summary>
    public RILineSubType LineSubType;
    /// <summary>The line type, as read from the original portal file.</summary>
    public string LineTypeOrig;
    /// <summary>The line sub-type, as read from the original portal file.</summary>
    public string LineSubTypeOrig;
    /// <summary>The name, as read from the original portal file.</summary>
    public string Name;
    /// <summary>The name of point 0 of this line.</summary>
    public string P0Name;
    /// <summary>The name of point 1 of this line.</summary>
    public string P1Name;

    /// <summary>The offset dictionary.</summary>
    public Dictionary<string, double> Offset = new Dictionary<string,double>();
    /// <summary>The polygons that have this line on it.</summary>
    public List<RIPolygon> Polys = new List<RIPolygon>();

    /// <summary>Initializes a new instance of the RILineSeg class</summary>
    ///
    /// <param name="line">      The line.</param>
    /// <param name="lineType">  Type of the line.</param>
    /// <param name="name">      The name.</param>
    public RILineSeg(LineSeg line, RILineType lineType, string name)
      : base (line.P0, line.P1) {
      LineType = lineType;
      Name = name;
    }
    /// <summary>Initializes a new instance of the RILineSeg class</summary>
    ///
    /// <param name="pt0">     The first point.</param>
    /// <param name="pt1">     The second point.</param>
    /// <param name="lineType">Type of the line.</param>
    public RILineSeg(PointD pt0, PointD pt1, RILineType lineType) 
      : base (pt0, pt1) {
      LineType = lineType;
    }
    /// <summary>Initializes a new instance of the RILineSeg class</summary>
    ///
    /// <param name="initLine">The initialize line.</param>
    public RILineSeg(RILineSeg initLine)
      : base (initLine.P0, initLine.P1) {
      // Only the points and LineType are copied; the sub-type, the raw strings, the names, the
      // offsets and the polygon list start empty or default.
      this.LineType = initLine.LineType;
    }
    /// <summary>Initializes a new instance of the RILineSeg class</summary>
    ///
    /// <param name="pt0">            The first point.</param>
    /// <param name="pt1">            The second point.</param>
    /// <param name="lineTypeAsString">
    /// The line type as string.
    /// </param>
    /// <param name="lineSubTypeString">
    /// The line sub type string.
    /// </param>
    /// <param name="lineSubType2String">
    /// The line sub type 2 string.
    /// </param>
    /// <param name="p0name">         The p 0 name.</param>
    /// <param name="p1name">         The p 1 name.</param>
    public RILineSeg(PointD pt0, PointD pt1, string lineTypeAsString, string lineSubTypeString, string lineSubType2String, string p0name, string p1name) 
      : this (pt0, pt1, lineTypeAsString, lineSubTypeString, lineSubType2String) {
      P0Name = p0name;
      P1Name = p1name;
    }
    /// <summary>Initializes a new instance of the RILineSeg class</summary>
    ///
    /// <param name="pt0">         The first point.</param>
    /// <param name="pt1">         The second point.</param>
    /// <param name="lineTypeAsString">
    /// The line type as string.
    /// </param>
    /// <param name="lineSubTypeString">
    /// The line sub type string.
    /// </param>
    /// <param name="lineSubType2String">
    /// The line sub type 2 string.
    /// </param>
    public RILineSeg(PointD pt0, PointD pt1,
      string lineTypeAsString, string lineSubTypeString, string lineSubType2String)
      : base (pt0, pt1) {
      // LineTypeOrig and LineSubTypeOrig keep the raw strings because the PIF path of AssignTypeV1
      // switches on them directly, not on the parsed enums.
      LineTypeOrig = lineTypeAsString;
      LineSubTypeOrig = lineSubTypeString;
      LineType = GetLineTypeFromString(lineTypeAsString);
      // A null or empty sub-type string skips parsing, so the second sub-type string is ignored
      // and LineSubType stays None even if it says TRANSITION or CORNICE_STRIP.
      if (!String.IsNullOrEmpty(lineSubTypeString))
        LineSubType = GetLineSubTypeFromString (lineSubTypeString,lineSubType2String);
      else
        LineSubType = RILineSubType.None;
    }
    /// <summary>
    /// Assigns the Line type and subtype as a member of the RoofWireLine.
    /// </summary>
    ///
    /// <param name="rwl">      The rwl.</param>
    /// <param name="treatAsRifLine">
    /// If 'true', treat this roof wire line like as it comes from a RIF, else as a PIF
    /// </param>
    public void AssignTypeV1(RoofWireLine rwl, bool treatAsRifLine) {
      // The RIF path classifies from the parsed enums, while the PIF path classifies from the raw
      // strings, so the same line can map differently depending on this flag.
      if (treatAsRifLine)
        AssignAsRifLine (rwl);
      else
        AssignAsPifLine (rwl);
    }
    private void AssignAsRifLine(RoofWireLine rwl) {
      // Parapet is checked before the type switch, so a parapet sub-type becomes flashing with the
      // parapet flag whatever the main line type is.
      if (LineSubType == RILineSubType.Parapet) {///#SubIs RILineSubType.Parapet
         rwl.LineType = RoofWireLineType.Flash;///#DoSub 
         rwl.SubTypeParapet = true;///#DoSub 
         return;
      }
      switch (LineType) {
      case RILineType.Edge:
         switch (LineSubType) {
         case RILineSubType.Flash:///#Sub RILineSubType.Flash
            rwl.LineType = RoofWireLineType.Flash;///#DoSub 
            break;
         case RILineSubType.StepFlash:///#Sub RILineSubType.StepFlash
            rwl.LineType = RoofWireLineType.StepFlash;///#DoSub 
            break;
         case RILineSubType.Eave:///#Sub RILineSubType.Eave
            rwl.LineType = RoofWireLineType.Edge;///#DoSub 
            rwl.EdgeType = RoofWireLineEdgeType.Eave;///#DoSub 
            break;
         case RILineSubType.Rake:///#Sub RILineSubType.Rake
            rwl.LineType = RoofWireLineType.Edge;///#DoSub 
            rwl.EdgeType = RoofWireLineEdgeType.Rake;///#DoSub 
            break;
         default:
            // An edge with no sub-type, or with one such as Hip, Flat or Shared, stays a plain
            // edge with no edge type set.
            rwl.LineType = RoofWireLineType.Edge;///#Sub not any of the above
            break;
         }
         break;
      case RILineType.Ridge:
         // In RIF terms a ridge with the FLAT sub-type is a true ridge; every other ridge
         // sub-type, including None, is treated as a hip.
         rwl.LineType = (LineSubType == RILineSubType.Flat) ? RoofWireLineType.Ridge : RoofWireLineType.HipRidge;///#DoSub 
         break;

      case RILineType.Valley:
         rwl.LineType = RoofWireLineType.Valley;///#DoSub  
         break;

      default:
         // Types that GetLineTypeFromString does not recognise arrive here as RILineType.None and
         // give no wire line type.
         rwl.LineType = RoofWireLineType.None;///#DoSub 
         break;
      }
    }
    private void AssignAsPifLine(RoofWireLine rwl) {
      switch (LineTypeOrig) {
      case RILineSeg.EDGE:///#Sub RILineSeg.EDGE
         // This inner switch compares LineSubTypeOrig, the first sub-type string, so PARAPET can
         // never match any of its cases.
         switch (LineSubTypeOrig) {
         case RILineSeg.RAKE:///#SubIs RILineSeg.RAKE
            rwl.LineType = RoofWireLineType.Edge;///#DoSub 
            rwl.EdgeType = RoofWireLineEdgeType.Rake;
            break;
         case RILineSeg.EAVE:///#SubIs RILineSeg.EAVE
            rwl.LineType = RoofWireLineType.Edge;///#DoSub 
            rwl.EdgeType = RoofWireLineEdgeType.Eave;
            // The cornice check uses the parsed enum, which picks up CORNICE_STRIP from the second
            // sub-type string as well as from the first.
            if (LineSubType == RILineSubType.Cornice)
              rwl.SubTypeCorniceStrip = true;///#DoSub 
            break;
         case RILineSeg.STEPFLASH:///#SubIs RILineSeg.STEPFLASH
            rwl.LineType = RoofWireLineType.StepFlash;///#DoSub 
            // LineSubTypeOrig is already STEPFLASH in this case, so this comparison with PARAPET
            // never succeeds.
            if (LineSubTypeOrig == RILineSeg.PARAPET) 
              rwl.SubTypeParapet = true;///#DoSub 
            break;
         case RILineSeg.FLASH:///#SubIs RILineSeg.FLASH
            rwl.LineType = RoofWireLineType.Flash;///#DoSub 
            // LineSubTypeOrig is already FLASH in this case, so this comparison with PARAPET never
            // succeeds.
            if (LineSubTypeOrig == RILineSeg.PARAPET) 
              rwl.SubTypeParapet = true;///#DoSub 
            break;
         default:
            rwl.LineType = RoofWireLineType.Edge;///#Sub not any of the above
            break;
         }
         break;
      case RILineSeg.RAKE:///#Sub RILineSeg.RAKE
         rwl.LineType = RoofWireLineType.Edge;///#DoSub 
         // A PIF rake leaves EdgeType unset, unlike a RIF-style EDGE line with the RAKE sub-type.
         break;

      case RILineSeg.EAVE:///#Sub RILineSeg.EAVE
         // A PIF eave also leaves EdgeType unset; only the cornice flag is derived, from the raw
         // sub-type string.
         rwl.LineType = RoofWireLineType.Edge;///#DoSub 
         if (LineSubTypeOrig == RILineSeg.CORNICE)
           rwl.SubTypeCorniceStrip = true;///#DoSub 
         break;

      case RILineSeg.STEPFLASH:///#Sub RILineSeg.STEPFLASH
         rwl.LineType = RoofWireLineType.StepFlash;///#DoSub 
         if (LineSubTypeOrig == RILineSeg.PARAPET) 
           rwl.SubTypeParapet = true;///#DoSub 
         break;

      case RILineSeg.FLASH:///#Sub RILineSeg.FLASH
         rwl.LineType = RoofWireLineType.Flash;///#DoSub 
         if (LineSubTypeOrig == RILineSeg.PARAPET) 
           rwl.SubTypeParapet = true;///#DoSub 
         break;

      case RILineSeg.VALLEY:///#Sub RILineSeg.VALLEY
         rwl.LineType = RoofWireLineType.Valley;///#DoSub 
         break;

      case RILineSeg.RIDGE:///#Sub RILineSeg.RIDGE
         // The PIF rule is the reverse of the RIF one: a ridge is a ridge unless the parsed
         // sub-type is Hip.
         rwl.LineType = (LineSubType == RILineSubType.Hip) ? RoofWireLineType.HipRidge : RoofWireLineType.Ridge;///#DoSub 
         break;

      case RILineSeg.HIP:///#Sub RILineSeg.HIP
         rwl.LineType = RoofWireLineType.HipRidge;///#DoSub 
         break;

      case RILineSeg.PARAPET:///#Sub RILineSeg.PARAPET
         rwl.LineType = RoofWireLineType.Flash;///#DoSub 
         rwl.SubTypeParapet = true;
         break;

      case RILineSeg.SHARED:///#Sub RILineSeg.SHARED
         // Shared lines are set to None so that they are not classified as any roof line type.
         rwl.LineType = RoofWireLineType.None;///#DoSub 
         break;

      default:
         // Unknown or null PIF types leave the wire line untouched, whereas the RIF path resets it
         // to None.
         break;
      }
    }
    /// <summary>
    /// Gets line type from string.
    /// </summary>
    ///
    /// <param name="lineTypeStr">The line type string.</param>
    ///
    /// <returns>RILineType</returns>
    public static RILineType GetLineTypeFromString(string lineTypeStr) {
      RILineType convertedType = RILineType.None;
      // Only EDGE, RIDGE and VALLEY are main types here; any other string, and null, give None.
      switch (lineTypeStr) {///#Switch on lineTypeStr
      case RILineSeg.EDGE: convertedType = RILineType.Edge;///#Sub RILineSeg.EDGE
        break;

      case RILineSeg.RIDGE: convertedType = RILineType.Ridge;///#Sub RILineSeg.RIDGE
        break;

      case RILineSeg.VALLEY: convertedType = RILineType.Valley;///#Sub RILineSeg.VALLEY
        break;
      }
      return convertedType;
    }
    /// <summary>
    /// Gets line sub type from string.
    /// </summary>
    ///
    /// <param name="lineSubTypeStr"> The line sub type string.</param>
    /// <param name="lineSubType2Str">The line sub type 2 string.</param>
    ///
    /// <returns>RILineSubType</returns>
    public static RILineSubType GetLineSubTypeFromString(string lineSubTypeStr, string lineSubType2Str) {
      RILineSubType convertedSubType = RILineSubType.None;

      // The second sub-type string takes priority over the first, so TRANSITION or CORNICE_STRIP
      // there overrides whatever the first one says.
      if (lineSubType2Str == TRANSITION) ///#DefVar 
        return RILineSubType.Transition;

      if (lineSubType2Str == CORNICE) ///#DefVar 
        return RILineSubType.Cornice;

      switch (lineSubTypeStr) {///#Switch lineSubTypeStr
      case RILineSeg.EAVE: convertedSubType = RILineSubType.Eave;///#Sub RILineSeg.EAVE
        break;

      case RILineSeg.RAKE: convertedSubType = RILineSubType.Rake;///#Sub RILineSeg.RAKE
        break;

      case RILineSeg.FLASH: convertedSubType = RILineSubType.Flash;///#Sub RILineSeg.FLASH
        break;

      case RILineSeg.STEPFLASH: convertedSubType = RILineSubType.StepFlash;///#Sub RILineSeg.STEPFLASH
        break;
      case RILineSeg.HIP: convertedSubType = RILineSubType.Hip;///#Sub RILineSeg.HIP
        break;

      case RILineSeg.FLAT: convertedSubType = RILineSubType.Flat;///#Sub RILineSeg.FLAT
        break;

      case RILineSeg.PARAPET: convertedSubType = RILineSubType.Parapet;///#Sub RILineSeg.PARAPET
        break;

      case RILineSeg.SHARED: convertedSubType = RILineSubType.Shared;///#Sub RILineSeg.SHARED
        break;

      // VALLEY as a sub-type maps to None because the converter writes VALLEY into both the type
      // and the sub-type slot.
      case RILineSeg.VALLEY: convertedSubType = RILineSubType.None;///#Sub RILineSeg.VALLEY
        break;

      case RILineSeg.CORNICE: convertedSubType = RILineSubType.Cornice;///#Sub RILineSeg.CORNICE
         break;

      case RILineSeg.TRANSITION: convertedSubType = RILineSubType.Transition;///#Sub RILineSeg.TRANSITION
         break;
      }
      return convertedSubType;
    }
    /// <summary>
    /// Convert the pif type to a rif type.
    /// </summary>
    ///
    /// <param name="pifType">   The pif type.</param>
    /// <param name="pifSubType">
    /// The pif subtype.
    /// </param>
    /// <param name="convertedType">
    /// The converted type.
    /// </param>
    /// <param name="convertedSubType">
    /// The converted sub type.
    /// </param>
    /// <param name="convertedSubType2">
    /// The converted sub type 2.
    /// </param>
    public static void ConvertPIFTypeToRIFType(string pifType, string pifSubType, 
        out string convertedType, out string convertedSubType, out string convertedSubType2) {
      convertedType = null;
      convertedSubType = null;
      convertedSubType2 = null;

      // TRANSITION is carried into the second sub-type slot for every PIF type, including types
      // the switch below leaves unmapped.
      if (pifSubType == TRANSITION) ///#DefVar 
        convertedSubType2 = TRANSITION;

      // An unlisted PIF type, and null, leave the type and first sub-type null; only the
      // TRANSITION marker can survive.
      switch (pifType) {///#Switch (pifType)
      case RILineSeg.RAKE:///#Sub RILineSeg.RAKE
        convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
        convertedSubType = RILineSeg.RAKE;///#DoSub RILineSeg.RAKE
        break;

      case RILineSeg.EAVE:///#Sub RILineSeg.EAVE
        convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
        convertedSubType = RILineSeg.EAVE;///#DoSub RILineSeg.EAVE
        // CORNICE_STRIP is kept only under EAVE; for other types the cornice marker is dropped.
        if (pifSubType == RILineSeg.CORNICE) 
          convertedSubType2 = RILineSeg.CORNICE;
        break;

      case RILineSeg.STEPFLASH:///#Sub RILineSeg.STEPFLASH
        convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
        convertedSubType = RILineSeg.STEPFLASH;///#DoSub RILineSeg.STEPFLASH
        break;

      case RILineSeg.FLASH:///#Sub RILineSeg.FLASH
        convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
        convertedSubType = RILineSeg.FLASH;///#DoSub RILineSeg.FLASH
        break;

      case RILineSeg.VALLEY:///#Sub RILineSeg.VALLEY
        convertedType = RILineSeg.VALLEY;///#! DoSub RILineSeg.VALLEY
        convertedSubType = RILineSeg.VALLEY;///#! DoSub RILineSeg.VALLEY
        break;

      case RILineSeg.RIDGE:///#Sub RILineSeg.RIDGE
        convertedType = RILineSeg.RIDGE;///#DoSub RILineSeg.RIDGE
        // A PIF ridge becomes RIDGE/FLAT, which the RIF path of AssignTypeV1 reads back as a true
        // ridge and not a hip.
        convertedSubType = RILineSeg.FLAT;
        break;

      case RILineSeg.HIP:///#Sub RILineSeg.HIP
        convertedType = RILineSeg.RIDGE;///#DoSub RILineSeg.RIDGE
        convertedSubType = RILineSeg.HIP;///#DoSub RILineSeg.HIP
        break;

      case RILineSeg.PARAPET:///#Sub RILineSeg.PARAPET
        convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
        convertedSubType = RILineSeg.PARAPET;///#DoSub RILineSeg.PARAPET
        break;

      case RILineSeg.SHARED:///#Sub RILineSeg.SHARED
        convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
        convertedSubType = RILineSeg.SHARED;///#DoSub RILineSeg.SHARED
        break;
      }
    }
    /// <summary>
    /// Convert the pif type to a rif type, as the older portal expects it. Preferred to use
    /// 'RILineSeg.ConvertPIFTypeToRIFType' method in future.
    /// </summary>
    ///
    /// <param name="pifType">   The pif type.</param>
    /// <param name="pifSubType">The pif subtype.</param>
    /// <param name="convertedType">
    /// The converted type.
    /// </param>
    /// <param name="convertedSubType">
    /// The converted sub type.
    /// </param>
    /// <param name="convertedSubType2">
    /// The converted sub type 2.
    /// </param>
    public static void ConvertPIFTypeToRIFTypePortalOldCompatible(string pifType, string pifSubType, out string convertedType, out string convertedSubType, out string convertedSubType2) {
      convertedType = null;
      convertedSubType = null;
      convertedSubType2 = null;

      switch (pifType) {///#Switch (pifType)
        case RILineSeg.RAKE:///#Sub RILineSeg.RAKE
          convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
          convertedSubType = RILineSeg.RAKE;///#DoSub RILineSeg.RAKE
          break;

        case RILineSeg.EAVE:///#Sub RILineSeg.EAVE
          convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
          convertedSubType = RILineSeg.EAVE;///#DoSub RILineSeg.EAVE
          break;

        case RILineSeg.STEPFLASH:///#Sub RILineSeg.STEPFLASH
          convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
          convertedSubType = RILineSeg.STEPFLASH;///#DoSub RILineSeg.STEPFLASH
          break;

        case RILineSeg.FLASH:///#Sub RILineSeg.FLASH
          convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
          convertedSubType = RILineSeg.FLASH;///#DoSub RILineSeg.FLASH
          break;

        case RILineSeg.VALLEY:///#Sub RILineSeg.VALLEY
          convertedType = RILineSeg.VALLEY;///#!DoSub RILineSeg.VALLEY
          // Unlike ConvertPIFTypeToRIFType, a transition valley gets the FLAT sub-type, and
          // TRANSITION is emitted only for VALLEY and RIDGE.
          if (pifSubType == RILineSeg.TRANSITION) {
            convertedSubType = RILineSeg.FLAT;
            convertedSubType2 = RILineSeg.TRANSITION;
          } else {
            // Any sub-type other than FLAT, null included, falls back to VALLEY.
            convertedSubType = pifSubType == RILineSeg.FLAT ? RILineSeg.FLAT : RILineSeg.VALLEY;
          }
          break;

        case RILineSeg.RIDGE:///#Sub RILineSeg.RIDGE
          convertedType = RILineSeg.RIDGE;///#DoSub RILineSeg.RIDGE
          convertedSubType = RILineSeg.FLAT;
          if (pifSubType == RILineSeg.TRANSITION)
            convertedSubType2 = RILineSeg.TRANSITION;
          break;

        case RILineSeg.HIP:///#Sub RILineSeg.HIP
          convertedType = RILineSeg.RIDGE;///#DoSub RILineSeg.RIDGE
          convertedSubType = RILineSeg.HIP;///#DoSub RILineSeg.HIP
          break;

        case RILineSeg.PARAPET:///#Sub RILineSeg.PARAPET
          convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
          convertedSubType = RILineSeg.PARAPET;///#DoSub RILineSeg.PARAPET
          break;

        case RILineSeg.SHARED:///#Sub RILineSeg.SHARED
          convertedType = RILineSeg.EDGE;///#DoSub RILineSeg.EDGE
          convertedSubType = RILineSeg.SHARED;///#DoSub RILineSeg.SHARED
          break;
      }
    }
  }
}
