using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Core.Sys.ScaledXML;

namespace Sketch.Interface {

  /// <summary> List of takeoff items. </summary>
  [Serializable]
  public class TakeOffItemCollection : List<TakeOffItem> {
    ///<summary>Collate (merges) a list with the same properties.</summary>
    public void Collate( ) {
      CollateIgnoreColumns( null );
    }

    ///<summary>collate, by columnNames[] passed, useful when we want to not include one of the usual attributes.
    /// Two takeoffs are merged when they have the same code, description, unit, reference group and extra columns.</summary>
    /// <param name="columnNames">Column names to ignore in the derivation of attribute sameness.</param>
    public void CollateIgnoreColumns( string[] columnNames ) {
      Dictionary<string, bool> nameDict = new Dictionary<string, bool>();
      if ( columnNames != null ) {
        foreach ( string name in columnNames ) {
          // A duplicate name in columnNames throws an ArgumentException from Dictionary.Add.
          nameDict.Add( name, true );
        }
      }
      // 2 takeOffs are the same if they have the same code, the same descr, the same unit and the same ref group
      for ( int masterKeyItemIndex = 0; masterKeyItemIndex < (Count - 1); masterKeyItemIndex += 1 ) {
        TakeOffItem masterKeyItem = this[masterKeyItemIndex];
        for ( int compareAgainstItemIndex = (masterKeyItemIndex + 1); compareAgainstItemIndex < Count; compareAgainstItemIndex += 1 ) {
          TakeOffItem compareAgainstItem = this[compareAgainstItemIndex];

          if ( masterKeyItem.Code == compareAgainstItem.Code &&
              masterKeyItem.Desc == compareAgainstItem.Desc &&
              masterKeyItem.Unit == compareAgainstItem.Unit &&
              masterKeyItem.Ext.Count == compareAgainstItem.Ext.Count &&
              masterKeyItem.RefGrpID == compareAgainstItem.RefGrpID ) {
            bool equalCols = true;
            // further test columns to see if they are the same in next items
            foreach ( string colName in masterKeyItem.Ext.Keys ) {
              // Ignored columns are skipped only when values are compared. The key counts must
              // still match.
              if ( !nameDict.TryGetValue ( colName, out bool drop ) ) {
                if ( !compareAgainstItem.Ext.ContainsKey( colName ) ||
                    !masterKeyItem.Ext[colName].Equals(compareAgainstItem.Ext[colName])) {
                  // not the same value for the column, abort
                  equalCols = false;
                  break;
                }
              }
            }

            if ( equalCols ) { // merge items
              // An empty master list takes the other item's IDs. A non-empty one joins them with
              // "|", for example "4" and "7" give "4|7".
              if ( masterKeyItem.LinIDs != null &&
                  masterKeyItem.LinIDs.Length == 0 ) {
                masterKeyItem.LinIDs = compareAgainstItem.LinIDs;
              } else if ( !String.IsNullOrEmpty( compareAgainstItem.LinIDs ) ) {
                masterKeyItem.LinIDs += "|" + compareAgainstItem.LinIDs;
              }

              masterKeyItem.Qty += compareAgainstItem.Qty;
              // The index is decremented after the removal, so the item that slides into this slot
              // is still compared.
              RemoveAt( compareAgainstItemIndex-- );
            }
          }
        }
      }
    }

    ///<summary>sort Takeoffs by one column value</summary>
    /// <param name="columnName">to sort of</param>
    public void SortByColumn( string columnName ) {
      SortByColumns( new string[] { columnName } );
    }

    ///<summary>sort Takeoffs by multi-column, where columnNames is an array, sorting left to right, moving right whenever
    /// the 'left' columns show equality</summary>
    public void SortByColumns( string[] columnNames ) {
      TakeOffItemComparer comparer = new TakeOffItemComparer( columnNames );
      Sort( comparer );
    }

    ///<summary>
    /// Private class implements the compare method, which is called during the
    /// sort method, using List.Sort.
    ///</summary>
    class TakeOffItemComparer : IComparer<TakeOffItem> {

      ///<summary>Sorting order specification.</summary>
      private string[] _columns;

      ///<summary>column sort order constructor, passed as ("sheets", "Qty", "Code").</summary>
      ///<param name="columns">string[] object containing column names to be used as the
      ///sort specification.</param>
      public TakeOffItemComparer( string[] columns ) {
        _columns = columns;
      }

      ///<summary>This method implements the IComparer interface and its compare method signature.</summary>
      ///<param name="x">TakeOff item X</param>
      ///<param name="y">TakeOff item Y</param>
      ///<returns>int indicating the compare value.</returns>
      public int Compare( TakeOffItem x, TakeOffItem y ) {
        int comparerVal;
        int extraColCmp;

        // The columns are tried left to right, and the first one that differs decides the order.
        // "Units" sorts by enum value, not by display text.
        foreach ( string colName in _columns ) {
          switch ( colName ) {
            case "Desc":
              if ( (comparerVal = x.Desc.CompareTo( y.Desc )) != 0 ) {
                return ( comparerVal );
              }
              break;
            case "Code":
              if ( (comparerVal = Comparer.Default.Compare( x.Code, y.Code )) != 0 ) {
                return ( comparerVal );
              }
              break;
            case "Qty":
              if ( x.Qty < y.Qty ) {
                return ( -1 );
              } else if ( x.Qty > y.Qty ) {
                return ( 1 );
              }
              break;
            case "Units":
              if ( x.Unit < y.Unit ) {
                return ( -1 );
              } else if ( x.Unit > y.Unit ) {
                return ( 1 );
              }
              break;
            default:
              // Any other name is read from Ext, so every item must have that key, or the sort
              // throws.
              if ( (extraColCmp = String.Compare( x.Ext[colName].ToString(), y.Ext[colName].ToString() )) != 0 ) {
                return ( extraColCmp );
              }
              break;
          }
        }
        return ( 0 );
      }
    }

    /// <summary>Default constructor.</summary>
    public TakeOffItemCollection() { }

    /// <summary>Writes the items as a TAKEOFF XML string with materials and labor items.</summary>
    public override string ToString() {
      // Materials and labor go into separate sections, and each section keeps the list order.
      StringBuilder matWs = new StringBuilder();
      StringBuilder labWs = new StringBuilder();
      matWs.Append( "<MATERIALS>" );
      labWs.Append( "<LABOR_ITEMS>" );

      foreach ( TakeOffItem item in this ) {
        if ( item.IsLabor ) {
          labWs.Append( item.ToXmlString() );
        }
        else {
          matWs.Append( item.ToXmlString() );
        }
      }
      matWs.Append( "</MATERIALS>" );
      labWs.Append( "</LABOR_ITEMS>" );
      StringBuilder sb = new StringBuilder();
      sb.Append( "<TAKEOFF>" );
      sb.Append( matWs );
      sb.Append( labWs );
      sb.Append( "</TAKEOFF>" );
      return ( sb.ToString() );
    }

    /// <summary>Reads the TAKEOFF XML string into a document.</summary>
    public Document ToXml() {
      Document ret = new Document();
      // The generated string is parsed again, so Ext keys that are not valid attribute names make
      // this fail.
      ret.ReadFromString( ToString() );
      return ret;
    }

  }
}
