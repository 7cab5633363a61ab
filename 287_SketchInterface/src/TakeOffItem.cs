using Core.Sys.ScaledXML;
using System;
using System.Collections.Generic;
using System.Text;

namespace Sketch.Interface {
  /// <summary> A single material or labor takeoff item. </summary>
  [Serializable]
  public class TakeOffItem {

    public const string SHEETS = "sheets";

    public const string LOCATION = "location";

    private double _qty = 0.0;

    private string _desc = "";

    private string _code = "";

    private string _act = "";

    private bool _isLabor = false;

    private TakeOffItemUnit _units = TakeOffItemUnit.SF;

    private Dictionary<string, string> _ext = new Dictionary<string, string>();

    private long _objID = 0;

    private string _linIDs = "";

    /// <summary> A reference to the 'original' grouping element (or add'l group element that
    /// was referenced in spreadsheet or report formula. </summary>
    private int _refGrpId = 0;

    private bool _usePlDesc = true;

    private string _laborDesc = "";

    /// <summary> Whether units are displayed as metric. </summary>
    private bool _isMetric = false;

    /// <summary> Constructor with the metric display flag.</summary>
    public TakeOffItem( bool isMetric ) {
      this._isMetric = isMetric;
    }

    public string Code {
      get { return _code; }
      set { _code = value; }
    }

    public string Act {
      get { return _act; }
      set { _act = value; }
    }

    public string Desc {
      get { return _desc; }
      set { _desc = value; }
    }

    public double Qty {
      get { return _qty; }
      set { _qty = value; }
    }

    public TakeOffItemUnit Unit {
      get { return _units; }
      set { _units = value; }
    }

    /// <summary> How it appears unit display, variable LF vs LM.</summary>
    public string UnitDisplay {
      get {
        // Only the display changes. ToXmlString still writes Unit in its imperial form, and Qty is
        // not converted.
        if ( _isMetric ) {
          switch ( this.Unit ) {
            case TakeOffItemUnit.LF:
              return ("LM");
            case TakeOffItemUnit.SF:
            case TakeOffItemUnit.SY:
              return ("M2");
            case TakeOffItemUnit.CF:
            case TakeOffItemUnit.CY:
              return ("M3");
            default:
              return (Unit.ToString());
          }
        }
        return (Unit.ToString());
      }
    }

    public bool IsLabor {
      get { return _isLabor; }
      set { _isLabor = value; }
    }

    public Dictionary<string, string> Ext {
      get {
        return _ext;
      }
    }

    public string LinIDs {
      get { return _linIDs; }
      set { _linIDs = value; }
    }

    public long ObjectID {
      get {
        return _objID;
      }
      set { _objID = value; }
    }

    public bool UsePlDesc {
      get { return _usePlDesc; }
      set { _usePlDesc = value; }
    }

    public string LaborDesc {
      get { return _laborDesc; }
      set { _laborDesc = value; }
    }

    public int RefGrpID {
      get { return _refGrpId; }
      set { _refGrpId = value; }
    }

    /// <summary> Writes the item as a MATERIAL or LABOR XML element. </summary>
    public string ToXmlString() {
      string type = "MATERIAL";
      if ( IsLabor ) {
        type = "LABOR";
      }
      StringBuilder sb = new StringBuilder();
      // Qty is formatted with the current culture, and LinIDs is written without escaping.
      sb.AppendFormat( "<{0} desc='{1}' qty='{2}' unit='{3}' code='{4}' linIDs='{5}' laborDesc='{6}'",
        type, XmlEncode( Desc ), Qty, Unit.ToString(), XmlEncode( Code ), LinIDs, XmlEncode( LaborDesc ) );
      Dictionary<string, string>.KeyCollection keyColl = Ext.Keys;
      foreach ( string key in keyColl ) {
        // Ext keys are written as attribute names exactly as they are, so each key must already be
        // a valid XML name.
        sb.AppendFormat( " {0}='{1}'", key, XmlEncode( Ext[key].ToString() ) );
      }
      sb.Append( " />" );
      return ( sb.ToString() );
    }

    /// <summary> Escapes XML special characters. </summary>
    /// <param name="toEncode"></param>
    /// <returns></returns>
    private static string XmlEncode( string toEncode ) {
      // The ampersand is replaced first, so the entities added later are not escaped a second
      // time. A null input throws.
      string val = toEncode.Replace( "&", "&amp;" );
      val = val.Replace( "\"", "&quot;" );
      val = val.Replace( "'", "&apos;" );
      val = val.Replace( "<", "&lt;" );
      val = val.Replace( ">", "&gt;" );
      return ( val );
    }
  }
}
