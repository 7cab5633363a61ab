/*
 * Attribute on a property that describes how its value is formatted in an Excel column, and turns
 * that description into a number-format string.
 */
using System;
using Core.Sys.NoRes;

namespace Core.Sys
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ExcelField : Attribute
    {
        public ExcelFormatType FormatType { get; set; }
        public int DecimalPlaces { get; set; }
        public bool Div100 { get; set; }

        public ExcelField(ExcelFormatType formatType)
        {
            FormatType = formatType;
        }

        public string FormatString { get { return GetFormatString(this); } }

        public ExcelField(ExcelFormatType formatType, int decimalPlaces, bool div100)
        {
            FormatType = formatType;
            DecimalPlaces = decimalPlaces;
            Div100 = div100;
        }

        /// <summary>
        /// Builds the format from a fixed base for each type, padding with zeros for extra
        /// decimals. Currency with DecimalPlaces 4 gives "$#,##0.0000", while values from 0 to 2
        /// keep "$#,##0.00". Percentage with 1 gives "0.0%" and with 0 gives "0%". Number with 3
        /// gives "#,##0.000". String, Date and any other type map to fixed strings.
        /// </summary>
        public static string GetFormatString([NotNull] ExcelField ef)
        {
            ExcelFormatType fmtType = ef.FormatType;
            switch (fmtType)
            {
            case ExcelFormatType.Currency:
                string currencyFormat = "$#,##0.00";
                if (ef.DecimalPlaces > 2)
                {
                    // Adds DecimalPlaces minus 2 zeros, because the base already carries two
                    // decimals.
                    currencyFormat = currencyFormat.PadRight(currencyFormat.Length + ef.DecimalPlaces - 2, '0');
                }
                return currencyFormat;
            case ExcelFormatType.Percentage:
                string fmt = "0";
                if (ef.DecimalPlaces > 0)
                {
                    fmt += ".";
                    fmt = fmt.PadRight(fmt.Length + ef.DecimalPlaces, '0');
                }
                fmt += "%";
                return fmt;
            case ExcelFormatType.Number:
                string numberFormat = "#,##0";
                if (ef.DecimalPlaces > 0)
                {
                    numberFormat += ".";
                    numberFormat = numberFormat.PadRight(numberFormat.Length + ef.DecimalPlaces, '0');
                }
                return numberFormat;
            case ExcelFormatType.String:
                return "@";
            case ExcelFormatType.Date:
                return "mm/dd/yyyy";
            default:
                return "General";
            }
        }
    }
}
