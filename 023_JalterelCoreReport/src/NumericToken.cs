/*
 * A report token that prints a number, holding its formatting choices as bit flags, a
 * decimal-place count and text in the base string slots 13 to 20, among them two operand token
 * names, descriptions and data paths used for percentage expressions. The two selectable-token
 * lists feed those choices, PercentageOfConverter turns the stored descriptions into a readable
 * formula, and SymbolForNegativeConverter offers preset negative styles. Number formats are cached
 * per thread from the current culture and have to be dropped through ResetFormats once that
 * culture changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Report
{
    public class NumericToken : TextToken
    {
        /// <summary>
        /// Thread-static caches: each thread fills its own on first use, because a field
        /// initializer would run for only one thread, so the getters check for null instead.
        /// </summary>
        [ThreadStatic]
        private static NumberFormatInfo _regFormat;
        [ThreadStatic]
        private static NumberFormatInfo _noSepFormat;
        internal const string PROPERTY_CAT_FORMATTING = "Formatting";
        public const int DEFAULT_DECIMAL_PLACES = 2;
        /// <summary>
        /// Stored as a byte; in an unchecked context the setter keeps only the low byte, so 258
        /// becomes 2.
        /// </summary>
        private byte _decimalPlaces = DEFAULT_DECIMAL_PLACES;
        private byte _selectedOption;

        /// <summary>
        /// Slot indexes in the base token's string store for the text settings below.
        /// </summary>
        private const int SYMBOL_FOR_NEGATIVE_STRING = 13;
        private const int PERCENT_OF_STRING = 14;
        private const int TOK_NAME1_STRING = 15;
        private const int TOK_NAME1_DESC_STRING = 16;
        private const int TOK_NAME1_DATA_PATH_STRING = 17;
        private const int TOK_NAME2_STRING = 18;
        private const int TOK_NAME2_DESC_STRING = 19;
        private const int TOK_NAME2_DATA_PATH_STRING = 20;

        /// <summary>
        /// Bits in the base token's flag word, one per boolean formatting setting.
        /// </summary>
        private const uint CURRENCY_SYMBOL = 0x00200000;
        private const uint PRINT_IF_ZERO = 0x00400000;
        private const uint USE_COMMAS = 0x00800000;
        private const uint STRIP_TRAILING_ZERO = 0x01000000;
        private const uint USE_PERCENTAGE = 0x02000000;
        private const uint IS_VARIATION = 0x04000000;

        private readonly List<Token> _selectableTokens = new List<Token>(1);
        private readonly List<Token> _selectableTokens2 = new List<Token>(1);

        /// <summary>
        /// This constructor turns PrintIfZero on, while the userCreated one does not set it and
        /// instead marks user-created tokens Customizable.
        /// </summary>
        public NumericToken(OrientationData orientationData)
            : base(orientationData)
        {
            PrintIfZero = true;
            Type = TokenType.Numeric;
        }

        public NumericToken(bool userCreated, OrientationData orientationData)
            : base(orientationData)
        {
            Type = TokenType.Numeric;
            UserCreated = userCreated;
            if (userCreated)
                Customizable = true;
        }

        [Category(PROPERTY_CAT_FORMATTING)]
        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = (byte)value; }
        }

        [Category(PROPERTY_CAT_FORMATTING)]
        public bool CurrencySymbol
        {
            get { return TestFlag(CURRENCY_SYMBOL); }
            set { SetFlag(CURRENCY_SYMBOL, value); }
        }

        /// <summary>
        /// Taken from CultureInfo.CurrentCulture on this thread's first read and kept afterwards,
        /// so a later culture change is not seen until ResetFormats.
        /// </summary>
        public NumberFormatInfo RegularNumberFormat
        {
            get
            {
                if (_regFormat == null)
                {
                    _regFormat = CultureInfo.CurrentCulture.NumberFormat;
                }
                return _regFormat;
            }
        }

        /// <summary>
        /// A writable clone of RegularNumberFormat with both group separators blanked, so under
        /// en-US 1234567.5 formatted with "N2" gives "1234567.50" instead of "1,234,567.50";
        /// cloning leaves the culture's own format untouched.
        /// </summary>
        public NumberFormatInfo NoSepNumberFormat
        {
            get
            {
                if (_noSepFormat == null)
                {
                    _noSepFormat = (NumberFormatInfo)RegularNumberFormat.Clone();
                    _noSepFormat.CurrencyGroupSeparator = "";
                    _noSepFormat.NumberGroupSeparator = "";
                }
                return _noSepFormat;
            }
        }

        /// <summary>
        /// Clears only the calling thread's cached formats; other threads keep theirs until they
        /// call this too.
        /// </summary>
        public static void ResetFormats()
        {
            _regFormat = null;
            _noSepFormat = null;
        }

        public bool PrintIfZero
        {
            get { return TestFlag(PRINT_IF_ZERO); }
            set { SetFlag(PRINT_IF_ZERO, value); }
        }

        /// <summary>
        /// "-123.10" is the default and is stored as an empty string, and an empty slot reads back
        /// as "-123.10", so the default never occupies the slot.
        /// </summary>
        [Category(PROPERTY_CAT_FORMATTING)]
        [TypeConverter(typeof(SymbolForNegativeConverter))]
        public string SymbolForNegative
        {
            get
            {
                var stringVal = _strings.GetString(SYMBOL_FOR_NEGATIVE_STRING);
                if (stringVal.Length == 0)
                    return "-123.10";
                else
                    return stringVal;
            }
            set
            {
                if (value == "-123.10")
                    _strings.SetString(SYMBOL_FOR_NEGATIVE_STRING, "");
                else
                    _strings.SetString(SYMBOL_FOR_NEGATIVE_STRING, value);
            }
        }

        [Category(PROPERTY_CAT_FORMATTING)]
        public bool UseCommas
        {
            get { return TestFlag(USE_COMMAS); }
            set { SetFlag(USE_COMMAS, value); }
        }

        /// <summary>
        /// Read-only in a property grid; what is shown there comes from PercentageOfConverter,
        /// which builds text from the operand descriptions rather than from this stored value.
        /// </summary>
        [ReadOnly(true)]
        [TypeConverter(typeof(PercentageOfConverter))]
        public string PercentageOf
        {
            get { return _strings.GetString(PERCENT_OF_STRING); }
            set { _strings.SetString(PERCENT_OF_STRING, value); }
        }

        [Browsable(false)]
        public string TokenName1
        {
            get { return _strings.GetString(TOK_NAME1_STRING); }
            set { _strings.SetString(TOK_NAME1_STRING, value); }
        }

        [Browsable(false)]
        public string TokenName2
        {
            get { return _strings.GetString(TOK_NAME2_STRING); }
            set { _strings.SetString(TOK_NAME2_STRING, value); }
        }

        [Browsable(false)]
        public string TokenName1Desc
        {
            get { return _strings.GetString(TOK_NAME1_DESC_STRING); }
            set { _strings.SetString(TOK_NAME1_DESC_STRING, value); }
        }

        [Browsable(false)]
        public string TokenName2Desc
        {
            get { return _strings.GetString(TOK_NAME2_DESC_STRING); }
            set { _strings.SetString(TOK_NAME2_DESC_STRING, value); }
        }

        [Browsable(false)]
        public string TokenName1DataPath
        {
            get { return _strings.GetString(TOK_NAME1_DATA_PATH_STRING); }
            set { _strings.SetString(TOK_NAME1_DATA_PATH_STRING, value); }
        }

        [Browsable(false)]
        public string TokenName2DataPath
        {
            get { return _strings.GetString(TOK_NAME2_DATA_PATH_STRING); }
            set { _strings.SetString(TOK_NAME2_DATA_PATH_STRING, value); }
        }

        [Browsable(false)]
        public List<Token> SelectableTokens
        {
            get { return _selectableTokens; }
        }

        [Browsable(false)]
        public List<Token> SelectableTokens2
        {
            get { return _selectableTokens2; }
        }

        /// <summary>
        /// Both setters copy the entries into the token's own list; the Token objects stay shared
        /// with the caller.
        /// </summary>
        public void SetSelectableTokens(List<Token> tokens)
        {
            _selectableTokens.Clear();
            _selectableTokens.AddRange(tokens);
        }

        public void SetSelectableTokens2(List<Token> tokens)
        {
            _selectableTokens2.Clear();
            _selectableTokens2.AddRange(tokens);
        }

        /// <summary>
        /// Picks the formula shape shown by PercentageOfConverter: 0 for a quotient, any other
        /// value for a product; stored as a byte.
        /// </summary>
        [Browsable(false)]
        public int SelectedOption
        {
            get { return _selectedOption; }
            set { _selectedOption = (byte)value; }
        }

        public bool UsePercentage
        {
            get { return TestFlag(USE_PERCENTAGE); }
            set { SetFlag(USE_PERCENTAGE, value); }
        }

        public bool IsVariation
        {
            get { return TestFlag(IS_VARIATION); }
            set { SetFlag(IS_VARIATION, value); }
        }

        /// <summary>
        /// Beyond base.CopyValues, only DecimalPlaces and SelectedOption are set here.
        /// </summary>
        protected void CopyValues(NumericToken t)
        {
            base.CopyValues(t);
            t.DecimalPlaces = DecimalPlaces;
            t.SelectedOption = SelectedOption;
        }

        public override TokenBase Copy()
        {
            NumericToken tmp = new NumericToken(OrientationData);
            CopyValues(tmp);
            return tmp;
        }

        [Category(PROPERTY_CAT_FORMATTING)]
        public bool StripTrailingZero
        {
            get { return TestFlag(STRIP_TRAILING_ZERO); }
            set { SetFlag(STRIP_TRAILING_ZERO, value); }
        }

        /// <summary>
        /// Copies the formatting choices through their properties, so SymbolForNegative's default
        /// again maps to an empty slot; the operand names and SelectedOption are not copied here.
        /// </summary>
        public void PopulateFromLookup(NumericToken relatedToken)
        {
            base.PopulateFromLookup(relatedToken);
            CurrencySymbol = relatedToken.CurrencySymbol;
            DecimalPlaces = relatedToken.DecimalPlaces;
            IsVariation = relatedToken.IsVariation;
            PercentageOf = relatedToken.PercentageOf;
            PrintIfZero = relatedToken.PrintIfZero;
            StripTrailingZero = relatedToken.StripTrailingZero;
            SymbolForNegative = relatedToken.SymbolForNegative;
            UseCommas = relatedToken.UseCommas;
            UsePercentage = relatedToken.UsePercentage;
        }

        internal sealed class PercentageOfConverter : StringConverter
        {
            public PercentageOfConverter()
            {
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type propertyType)
            {
                if (propertyType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, propertyType);
            }

            /// <summary>
            /// Ignores value and reads the token being edited from context.Instance. With both
            /// descriptions present, e.g. "Labor" and "Total", option 0 gives "Labor / Total * 100"
            /// and any other option gives "Labor * Total %"; if either is empty the result is an
            /// empty string.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo info, object value, System.Type destType)
            {
                if (destType == typeof(string))
                {
                    string stringVal = "";
                    NumericToken t = (NumericToken)context.Instance;
                    if (t.TokenName1Desc.Length != 0 && t.TokenName2Desc.Length != 0)
                    {
                        if (t.SelectedOption == 0)
                            stringVal = t.TokenName1Desc + " / " + t.TokenName2Desc + " * 100";
                        else
                            stringVal = t.TokenName1Desc + " * " + t.TokenName2Desc + " %";
                    }
                    return stringVal;
                }
                return base.ConvertTo(context, info, value, destType);
            }
        }

        internal sealed class SymbolForNegativeConverter : StringConverter
        {
            /// <summary>
            /// Preset negative styles for the drop-down; GetStandardValuesExclusive returns false,
            /// so other text can still be typed.
            /// </summary>
            public static TypeConverter.StandardValuesCollection defaultValues = new TypeConverter.StandardValuesCollection(new[] { "<NONE>", "()", "<>" });
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return false;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return defaultValues;
            }
        }
    }
}
