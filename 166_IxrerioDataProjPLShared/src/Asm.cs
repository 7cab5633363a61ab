using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjPLShared
{
    /// <summary>
    /// Assembly component.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class Asm
    {
        // assembly component type, Equip/Labor/Material/etc
        private string _asmType;
        // code of component, string as crafted by tradeShare
        private string _cmpCode;
        // component description
        private string _cmpDesc;
        // direct price of component being used.  Cmp Master price + PM mod.
        private double _cmpPrice;
        // component unit of measure
        private string _unit;
        // direct yield building component uses before Sub Price Tweaker +/-
        private double _dYield;
        // Combined Sub Price Tweaker + and - 
        private string _spt;
        // Per cent sub type
        private double _sptPer;
        // Sub price tweaker description/ID
        private string _sptDesc;
        // Is this Asm component from folder or payItem?  Used for copying and fill in.
        private readonly bool _inherited;

        // yield of component taking into account currently building component yield/output qty.=DIR YIELD / ThLink Yield
        private double _yield;
        // price per unit being used by assembly.  Yield * CmpPrice
        private double _ppu;

        /// <summary>
        /// Assembly Component type designation, Equip/labor/material/etc.
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string AsmType
        {
            get { return _asmType; }
            set { _asmType              = value; }
        }

        /// <summary>
        /// Assembly Component type designation, Equip/labor/material/etc (in String)
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string AsmTypeUI
        {
            get
            { 
                // Null or empty types give an empty string without building the lookup list.
                if (!string.IsNullOrEmpty(_asmType))
                {
                    // A new PLConst is built on each read because AsmTypeList is an instance
                    // field.
                    PLConst pc  = new PLConst();
                    return pc.AsmTypeList.GetDisplayText(_asmType);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Assembly component code from TradeShare, description in CmpDesc
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string CmpCode
        {
            get { return _cmpCode; }
            set { _cmpCode              = value; }
        }

        /// <summary>
        /// Assembly component description, full description from TradeShare in human readable.
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string CmpDesc
        {
            get { return _cmpDesc; }
            set { _cmpDesc              = value; }
        }

        /// <summary>
        /// Component price in some weird 3 decimal format.
        /// </summary>
        [ ExcelField( ExcelFormatType.Number, DecimalPlaces = 3 ) ]
        public double CmpPrice
        {
            get { return _cmpPrice; }
            set { _cmpPrice             = value; }
        }

        /// <summary>
        /// Unit of measure for this component
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string Unit
        {
            get { return _unit; }
            set { _unit                 = value; }
        }

        /// <summary>
        /// Direct Yield from link before Sub Price Tweaker used
        /// </summary>
        [ ExcelField( ExcelFormatType.Percentage, DecimalPlaces = 3 ) ]
        public double DirectYield
        {
            get { return _dYield; }
            set { _dYield               = value; }
        }

        /// <summary>
        /// Sub Price Tweaker, as a code + or -
        /// </summary>
        public string Spt
        {
            get { return _spt; }
            set { _spt                  = value; }
        }

        /// <summary>
        /// Sub Price Tweaker, as a percent
        /// </summary>
        public double SptPer
        {
            get { return _sptPer;       }
            set { _sptPer               = value; }
        }

        /// <summary>
        /// Description of SPT as TradeShare id + description of SPT %
        /// </summary>
        public string SptDesc
        {
            get { return _sptDesc; }
            set { _sptDesc              = value; }
        }

        /// <summary>
        /// Full SPT, std legacy format "+Desc(%)"
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string FullSpt
        {
            // SptPer is a whole-number percent; dividing by 100 suits the "p3" format, e.g. 12.5
            // becomes "12.500 %" after the code.
            get { return _spt + "(" + ( _sptPer / 100.0 ).ToString( "p3" ) + ")"; }
        }

        /// <summary>
        /// Is this component inherited from folder or paid item, are we in a payItem assembly or folder
        /// when this component is created
        /// </summary>
        public bool Inherited
        {
            // Read only; fixed at construction, and the default constructor leaves it false.
            get { return _inherited; }
        }

        /// <summary>
        /// Yield after weird 3 decimal format.  Direct Yield / ThLink Yield
        /// </summary>
        [ ExcelField( ExcelFormatType.Percentage, DecimalPlaces = 3 ) ]
        public double Yield
        {
            get { return _yield; }
            set { _yield                = value; }
        }

        /// <summary>
        /// Price of Unit in 3 silly decimals places, yield * CmpPirce
        /// </summary>
        [ ExcelField( ExcelFormatType.Percentage, DecimalPlaces = 3 ) ]
        public double PPU
        {
            get { return _ppu; }
            set { _ppu                  = value; }
        }

        /// <summary>
        /// Standard constructore, sets up defaults for strings to ""
        /// </summary>
        public Asm()
        {
            // Only the string fields shown get "" defaults; _unit and _sptDesc stay null and
            // numbers stay 0.
            _asmType                    = "";
            _cmpCode                    = "";
            _cmpDesc                    = "";
            _spt                        = "";
        }

        /// <summary>
        /// Complete constructor
        /// </summary>
        /// <param name="asmType">assembly type that is building this component (equip/labor/etc).</param>
        /// <param name="cmpCode">tradeshare component code.</param>
        /// <param name="cmpDesc">description from tradeshare.</param>
        /// <param name="cmpPrice">current cmp price in silly 3 decimal point.</param>
        /// <param name="unit">unit of measure for component.</param>
        /// <param name="dYield">dir yield from thLink.</param>
        /// <param name="spt">spt and +/- representation.</param>
        /// <param name="sptPer">percent sub type as number.</param>
        /// <param name="sptDesc">description of sub price tweaker and %.</param>
        /// <param name="inherited">is this component inherited by folder/payitem.</param>
        /// <param name="yield">calculated yield for this component</param>
        /// <param name="ppu">calculated ppu for this component.</param>
        public Asm( string asmType, string cmpCode, string cmpDesc, double cmpPrice, string unit,
                   double dYield, string spt, double sptPer, string sptDesc, bool inherited,
                   double yield, double ppu )
        {
            // Yield and ppu are stored as passed; nothing here recomputes them from the other
            // values.
            _asmType                    = asmType;
            _cmpCode                    = cmpCode;
            _cmpDesc                    = cmpDesc;
            _cmpPrice                   = cmpPrice;
            _unit                       = unit;
            _dYield                     = dYield;
            _spt                        = spt;
            _sptPer                     = sptPer;
            _sptDesc                    = sptDesc;
            _inherited                  = inherited;
            _yield                      = yield;
            _ppu                        = ppu;
        }
    }
}
