using System;
using System.Collections.Generic;
using System.Text;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public class TakeOffItem
    {
        public const string SHEETS = "sheets";
        public const string LOCATION = "location";

        /// <summary>
        /// The metric flag changes only UnitDisplay; ToXmlString always writes the imperial unit
        /// name.
        /// </summary>
        public TakeOffItem(bool isMetric)
        {
            _isMetric = isMetric;
        }

        private double _qty = 0;
        private TakeOffItemUnit _units = TakeOffItemUnit.SF;
        private bool _isLabor = false;
        private Dictionary<string, string> _ext= new Dictionary<string, string>();
        private string _linIDs = "";
        private string _desc = "";
        private string _code = String.Empty;
        private string _act = String.Empty;
        private SktID _objID;
        private bool _usePlDesc = true;
        private string _laborDesc = "";
        private int _refGrpId;

        private bool _isMetric;

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Act
        {
            get { return _act; }
            set { _act = value; }
        }

        public string Desc
        {
            get
            {
                return _desc;
            }

            set
            {
                _desc = value;
            }
        }

        public double Qty
        {
            get
            {
                return _qty;
            }

            set
            {
                _qty = value;
            }
        }

        public TakeOffItemUnit Unit
        {
            get
            {
                return _units;
            }

            set
            {
                _units = value;
            }
        }

        public string UnitDisplay
        {
            get
            {
                // Imperial mode returns the enum name as it is.
                if (!_isMetric)
                {
                    return Unit.ToString();
                }

                switch (Unit)
                {
                    case TakeOffItemUnit.LF:
                        {
                            return "LM"; // LinearMeters
                        }
                    // Square feet and square yards both show as M2, so in metric the label does not
                    // tell them apart.
                    case TakeOffItemUnit.SF:
                    case TakeOffItemUnit.SY:
                        {
                            return "M2"; // Squared Meters
                        }
                    case TakeOffItemUnit.CF:
                    case TakeOffItemUnit.CY:
                        {
                            return "M3"; // Cubed Meters
                        }
                    default:
                        {
                            return Unit.ToString();  // Do not know ... just send the measurement
                        }
                }
            }
        }

        public bool IsLabor
        {
            get
            {
                return _isLabor;
            }

            set
            {
                _isLabor = value;
            }
        }

        /// <summary>
        /// Ext has no setter, so callers fill the dictionary that is already here.
        /// </summary>
        public Dictionary<string, string> Ext
        {
            get
            {
                return _ext;
            }
        }

        public string LinIDs
        {
            get
            {
                return _linIDs;
            }

            set
            {
                _linIDs = value;
            }
        }

        public SktID ObjectID
        {
            get
            {
                return _objID;
            }

            set
            {
                _objID = value;
            }
        }

        public bool UsePlDesc
        {
            get
            {
                return _usePlDesc;
            }

            set
            {
                _usePlDesc = value;
            }
        }

        public string LaborDesc
        {
            get
            {
                return _laborDesc;
            }

            set
            {
                _laborDesc = value;
            }
        }

        public int RefGrpID
        {
            get
            {
                return _refGrpId;
            }

            set
            {
                _refGrpId = value;
            }
        }

        /// <summary>
        /// Converts all the TOI information to an Xml string that can then be passed to
        /// iQuote. This currently abuses the optional data dictionary "Ext."
        /// </summary>
        /// <returns></returns>
        // NOTE: Ext attributes will add or update Takeoff item fields if you use the keyword "material" or "labor"
        //       For example:
        //       <takeoff>
        //           <material cat="shingle" item="natural shingle" desc="Owens Corning Oakridge Natural" manuf="Owens Corning" unit="squares" qty="7.322739" unitPrice=""  />
        //           <labor      crewSize ="5" hrsPerSq="2" laborRate="75" />
        //       </takeoff>
        public string ToXmlString()
        {
            // The XML element name is MATERIAL or LABOR, depending on IsLabor.
            string strType = "MATERIAL";

            if (IsLabor)
                strType = "LABOR";

            StringBuilder sb = new StringBuilder();
            // Qty is formatted with the current culture. LinIDs and the Ext keys are written
            // unencoded, and Desc, Code and LaborDesc must not be null or XmlEncode throws.
            sb.AppendFormat("<{0} desc='{1}' qty='{2}' unit='{3}' code='{4}' linIDs='{5}' laborDesc='{6}'", strType, XmlEncode(this.Desc), this.Qty, this.Unit.ToString(), XmlEncode(this.Code), this.LinIDs, XmlEncode(this.LaborDesc));

            // Each Ext entry becomes an extra attribute, so its keys must be valid attribute names
            // and must differ from the fixed ones.
            foreach (string key in this.Ext.Keys)
            {
                sb.AppendFormat(" {0}='{1}'", key, XmlEncode(this.Ext[key].ToString()));
            }

            sb.Append(" />");
            return sb.ToString();
        }

        /// <summary>
        /// Converts a string, so that it can be put inside an Xml attribute
        /// </summary>
        /// <param name="toEncode"></param>
        /// <returns></returns>
        private static string XmlEncode(string toEncode)
        {
            // '&' is replaced first so the entities added afterwards are not escaped twice; "a&<b"
            // becomes "a&amp;&lt;b".
            return toEncode.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("\'", "&apos;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
