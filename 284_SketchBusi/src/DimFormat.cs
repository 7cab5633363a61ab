/*
 * Builds the unit label shown next to a dimension. MakeDimUnitStr takes the Symbol of the
 * definition returned by GetDimUnitDef and appends a superscript for squared or cubed degrees.
 * GetDimUnitDef maps each unit to resource strings and falls back to count. VariableDef groups a
 * variable's name, unit, degree and description.
 */
using Sketch.Data.Res;

namespace Sketch.Busi
{
    public class DimFormat
    {

        /// <summary>
        /// Only degree 2 or 3 adds a suffix, so 1, 0, negative or larger degrees all return the
        /// bare symbol; for example, a degree-2 unit yields its symbol followed by " ²".
        /// </summary>
        public static string MakeDimUnitStr( SKT_DIM_UNIT unit, int degree )
        {
            string str = GetDimUnitDef( unit ).Symbol;

            switch ( degree )
            {
                case 2:
                    str += " ²";
                    break;
                case 3:
                    str += " ³";
                    break;
                case 1:
                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// Builds a new definition on every call rather than caching one. An unrecognized unit gets
        /// the same count definition as SKT_DIM_COUNT, with an empty final argument.
        /// </summary>
        private static SKT_DIM_UNIT_DEF GetDimUnitDef( SKT_DIM_UNIT unit )
        {
            switch ( unit )
            {
                case SKT_DIM_UNIT.SKT_DIM_COUNT:
                    return new SKT_DIM_UNIT_DEF( SKT_DIM_UNIT.SKT_DIM_COUNT, RS.SKETCH_COUNT_LOWERCASE, RS.SKETCH_COUNT_LOWERCASE, "" );
                case SKT_DIM_UNIT.SKT_DIM_INCH:
                    return new SKT_DIM_UNIT_DEF( SKT_DIM_UNIT.SKT_DIM_INCH, RS.SKT_DIM_INCH, RS.SKT_DIM_INCH_PLURAL, RS.SKT_DIM_INCH_UNITS );
                case SKT_DIM_UNIT.SKT_DIM_FOOT:
                    return new SKT_DIM_UNIT_DEF( SKT_DIM_UNIT.SKT_DIM_FOOT, RS.SKT_DIM_FOOT, RS.SKT_DIM_FOOT_PLURAL, RS.SKT_DIM_FOOT_UNITS );
                case SKT_DIM_UNIT.SKT_DIM_YARD:
                    return new SKT_DIM_UNIT_DEF( SKT_DIM_UNIT.SKT_DIM_YARD, RS.SKT_DIM_YARD, RS.SKT_DIM_YARD_PLURAL, RS.SKT_DIM_YARD_UNITS );
                case SKT_DIM_UNIT.SKT_DIM_SQUARE:
                    return new SKT_DIM_UNIT_DEF( SKT_DIM_UNIT.SKT_DIM_SQUARE, RS.SQUARE, RS.SKT_DIM_SQUARE_PLURAL, RS.SKT_DIM_SQUARE_UNITS );
                case SKT_DIM_UNIT.SKT_DIM_METER:
                    return new SKT_DIM_UNIT_DEF( SKT_DIM_UNIT.SKT_DIM_METER, RS.SKT_DIM_METER, RS.SKT_DIM_METER_PLURAL, RS.SKT_DIM_METERS_UNITS );
                default:
                    return new SKT_DIM_UNIT_DEF( SKT_DIM_UNIT.SKT_DIM_COUNT, RS.SKETCH_COUNT_LOWERCASE, RS.SKETCH_COUNT_LOWERCASE, "" );
            }
        }
    }

    /// <summary>
    /// As a struct, assigning or passing it copies all four fields, so edits to a copy leave the
    /// original unchanged.
    /// </summary>
    public struct VariableDef
    {
        public string name;
        public SKT_DIM_UNIT unit;
        public int degree;
        public string desc;

        public VariableDef( string n, SKT_DIM_UNIT u, int d, string de )
        {
            name = n;
            unit = u;
            degree = d;
            desc = de;
        }
    }



}
