/*
 * Implements a numeric report field on top of the text token, with options for decimal places,
 * currency symbol, commas, negative symbol, printing zero, stripping trailing zeros, percentage
 * and variation. Boolean options are single bits in the base token's flag word, read through
 * TestFlag and set through SetFlag. String options are numbered slots in the base _strings store.
 * Each thread lazily caches its culture's NumberFormatInfo, together with a clone that has no
 * group separators. Two nested converters drive the property grid: one builds the percentage
 * formula text from the two token descriptions, and the other offers the standard negative-symbol
 * choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using Core.Data;

namespace Core.Rpt.Data
    {
    //************************************************************************
    public class NumericToken : TextToken
        {
        //********************************************************************
        //The following properties are used to identify Numeric tokens with the GUI
        internal const string	PROPERTY_CAT_FORMATTING			= "Formatting";

        /// <summary>
        /// Also serves as the initial value of _decimalPlaces.
        /// </summary>
        public const int DEFAULT_DECIMAL_PLACES = 2;

        //The following strings are stored in the base token strings
        private const int SYMBOL_FOR_NEGATIVE_STRING	= 13;
        /// <summary>
        /// Each constant names its own slot in _strings, so two properties sharing an index would
        /// overwrite each other's text.
        /// </summary>
        private const int	PERCENT_OF_STRING			    = 14;
        private const int	TOK_NAME1_STRING			        = 15;
        private const int	TOK_NAME1_DESC_STRING		    = 16;
        private const int	TOK_NAME1_DATA_PATH_STRING		= 17;
        private const int	TOK_NAME2_STRING			        = 18;
        private const int	TOK_NAME2_DESC_STRING		    = 19;
        private const int	TOK_NAME2_DATA_PATH_STRING		= 20;


        //The following flags are stored in the base token flag class
        private const uint	CURRENCY_SYMBOL  	= 2097152;
        /// <summary>
        /// Each flag is a single bit, running from 2^21 to 2^26, so all of them can sit together in
        /// one flag word without overlapping.
        /// </summary>
        private const uint	PRINT_IF_ZERO  		= 4194304;
        private const uint	USE_COMMAS  			= 8388608;
        private const uint	STRIP_TRAILING_ZERO	= 16777216;
        private const uint	USE_PERCENTAGE		= 33554432;
        private const uint	IS_VARIATION		= 67108864;

        //********************************************************************
        [ThreadStatic]
        private static System.Globalization.NumberFormatInfo _regFormat = null;
        /// <summary>
        /// Because the fields are ThreadStatic, each thread has its own cache. The null initializer
        /// does not run again per thread, but other threads still start at null, and the getters
        /// fill the cache on first use.
        /// </summary>
        [ThreadStatic]
        private static System.Globalization.NumberFormatInfo _noSepFormat = null;

        //********************************************************************
        private byte _decimalPlaces = DEFAULT_DECIMAL_PLACES;  //Default number of decimal points
        /// <summary>
        /// Picks the formula shape that PercentageOfConverter shows: 0 means division, and any
        /// other value means multiplication.
        /// </summary>
        private byte _selectedOption = 0;  //used for percentage calcs
        /// <summary>
        /// The two lists are never replaced, only refilled, so references returned by
        /// SelectableTokens and SelectableTokens2 stay current.
        /// </summary>
        private List<Token> _selectableTokens = new List<Token>(1);
        private List<Token> _selectableTokens2 = new List<Token>(1);

        //********************************************************************
        public NumericToken():base()
        {
            // Only this constructor turns PrintIfZero on. The userCreated constructor leaves the
            // flag at whatever the base sets.
            this.PrintIfZero = true;
            this.Type 		= TokenType.Numeric;
        }

        //********************************************************************
        public NumericToken(bool userCreated):base()
            {
            this.Type = TokenType.Numeric;
            this.UserCreated = userCreated;
            // Passing false does not clear Customizable; it leaves the base value unchanged.
            if(userCreated)
                this.Customizable = true;
            }

        //********************************************************************
        [Category(PROPERTY_CAT_FORMATTING)]
        public int		DecimalPlaces
            {
            get
            {
                return _decimalPlaces;
            }

            set
            {
                // The checked cast throws OverflowException for values outside 0 to 255 (for
                // example 256 or -1) instead of wrapping them.
                _decimalPlaces=checked((byte)value);
            }
            }

        //********************************************************************
        [Category(PROPERTY_CAT_FORMATTING)]
        public bool CurrencySymbol
        {
            get
            {
                return TestFlag(CURRENCY_SYMBOL);
            }

            set
            {
                this.SetFlag(NumericToken.CURRENCY_SYMBOL, value);
            }
        }

        //********************************************************************
        public NumberFormatInfo RegularNumberFormat
            {
            get
                {
                if(_regFormat == null)
                    _regFormat = CultureInfo.CurrentCulture.NumberFormat;
                return _regFormat;
                }
            }

        //********************************************************************
        public NumberFormatInfo NoSepNumberFormat
            {
            get
                {
                if(_noSepFormat == null)
                    {
                    // A writable clone is needed because clearing separators on the culture's own
                    // instance would alter it or fail if it is read-only. With this format,
                    // 1,234.50 prints as 1234.50.
                    _noSepFormat = (NumberFormatInfo)RegularNumberFormat.Clone();
                    _noSepFormat.CurrencyGroupSeparator = "";
                    _noSepFormat.NumberGroupSeparator = "";
                    }
                return _noSepFormat;
                }
            }

        //********************************************************************
        public static void ResetFormats()
        {
            // Only the calling thread's caches are cleared; other threads keep their captured
            // formats.
            _regFormat = null;
            _noSepFormat = null;
        }

        //********************************************************************
        public bool PrintIfZero
        {
            get
            {
                    return (TestFlag(NumericToken.PRINT_IF_ZERO) == true);
            }

            set
            {
                    this.SetFlag(NumericToken.PRINT_IF_ZERO, value);
            }
        }

        //********************************************************************
        [Category(PROPERTY_CAT_FORMATTING)]
        [TypeConverter(typeof(SymbolForNegativeConverter))]
        public string SymbolForNegative
            {
            get
                {
                string data = _strings.GetString(SYMBOL_FOR_NEGATIVE_STRING);
                // An empty slot stands for the "-123.10" sample, and the setter stores "" for that
                // same sample. Choosing the default therefore always leaves the slot empty, and
                // both directions round-trip.
                return data.Length == 0 ? "-123.10" : data;
                }

            set
                {
                if(value == "-123.10")
                    _strings.SetString(SYMBOL_FOR_NEGATIVE_STRING, "");
                else
                    _strings.SetString(SYMBOL_FOR_NEGATIVE_STRING, value);
                }
            }

        //********************************************************************
        [Category(PROPERTY_CAT_FORMATTING)]
        public bool UseCommas
            {
            get
                {
                return (TestFlag(NumericToken.USE_COMMAS) == true);
                }

            set
                {
                this.SetFlag(NumericToken.USE_COMMAS, value);
                }
            }

        //********************************************************************
        [TypeConverter(typeof(PercentageOfConverter))]
        [ReadOnly(true)]
        public string PercentageOf
            {
            get
                {
                // The grid shows the text built by PercentageOfConverter from the two
                // descriptions, not this stored value.
                return _strings.GetString(PERCENT_OF_STRING);
                }

            set
                {
                _strings.SetString(PERCENT_OF_STRING, value);
                }
            }

        //********************************************************************
        [Browsable(false)]
        public string TokenName1
            {
            get
                {
                return _strings.GetString(TOK_NAME1_STRING);
                }

            set
                {
                _strings.SetString(TOK_NAME1_STRING, value);
                }
            }

        //********************************************************************
        [Browsable(false)]
        public string TokenName2
            {
            get
                {
                return _strings.GetString(TOK_NAME2_STRING);
                }

            set
                {
                _strings.SetString(TOK_NAME2_STRING, value);
                }
            }

        //********************************************************************
        [Browsable(false)]
        public string TokenName1Desc
            {
            get
                {
                return _strings.GetString(TOK_NAME1_DESC_STRING);
                }

            set
                {
                _strings.SetString(TOK_NAME1_DESC_STRING, value);
                }
            }

        //********************************************************************
        [Browsable(false)]
        public string TokenName2Desc
            {
            get
                {
                return _strings.GetString(TOK_NAME2_DESC_STRING);
                }

            set
                {
                _strings.SetString(TOK_NAME2_DESC_STRING, value);
                }
            }
        //********************************************************************
        [Browsable(false)]
        public string TokenName1DataPath
            {
            get
                {
                return _strings.GetString(TOK_NAME1_DATA_PATH_STRING);
                }

            set
                {
                _strings.SetString(TOK_NAME1_DATA_PATH_STRING, value);
                }
            }

        //********************************************************************
        [Browsable(false)]
        public string TokenName2DataPath
            {
            get
                {
                return _strings.GetString(TOK_NAME2_DATA_PATH_STRING);
                }

            set
                {
                _strings.SetString(TOK_NAME2_DATA_PATH_STRING, value);
                }
            }

        //********************************************************************
        [Browsable(false)]
        public List<Token> SelectableTokens
            {
            get
                {
                return _selectableTokens;
                }
            }

        //********************************************************************
        [Browsable(false)]
        public List<Token> SelectableTokens2
            {
            get
                {
                return _selectableTokens2;
                }
            }

        //********************************************************************
        public void SetSelectableTokens(List<Token> tokens)
            {
            _selectableTokens.Clear();
            // Clears the list and refills it in place rather than replacing it, so earlier
            // references see the new contents.
            _selectableTokens.AddRange(tokens);
            }

        //********************************************************************
        public void SetSelectableTokens2(List<Token> tokens)
            {
            _selectableTokens2.Clear();
            _selectableTokens2.AddRange(tokens);
            }

        //********************************************************************
        [Browsable(false)]
        public int SelectedOption
            {
            get
                {
                return _selectedOption;
                }

            set
                {
                // Same checked narrowing as DecimalPlaces: values outside 0 to 255 throw.
                _selectedOption = checked((byte)value);
                }
            }

        //********************************************************************
        public bool UsePercentage
            {
            get
                {
                return (TestFlag(NumericToken.USE_PERCENTAGE) == true);
                }

            set
                {
                this.SetFlag(NumericToken.USE_PERCENTAGE, value);
                }
            }

        //********************************************************************
        public bool IsVariation
            {
            get
                {
                return (TestFlag(NumericToken.IS_VARIATION) == true);
                }

            set
                {
                this.SetFlag(NumericToken.IS_VARIATION, value);
                }
            }

        //********************************************************************
        protected void CopyValues(NumericToken t)
            {
            // Beyond the base copy, only DecimalPlaces and SelectedOption are set. The selectable
            // token lists are not copied, so the copy starts with empty lists.
            base.CopyValues(t);
            t.DecimalPlaces = DecimalPlaces;
            t.SelectedOption = SelectedOption;
            }

        //********************************************************************
        public override TokenBase Copy()
        {
            // The default constructor switches PrintIfZero on before CopyValues overwrites the
            // values.
            NumericToken num = new NumericToken();
            CopyValues(num);
            return num;
        }

        //********************************************************************
        [Category(PROPERTY_CAT_FORMATTING)]
        public bool StripTrailingZero
        {
            get
            {
                return (TestFlag(NumericToken.STRIP_TRAILING_ZERO) == true);
            }

            set
            {
                this.SetFlag(NumericToken.STRIP_TRAILING_ZERO, value);
            }
        }

        //********************************************************************
        public void PopulateFromLookup(NumericToken relatedToken)
            {
            // Goes through the property setters, so a SymbolForNegative of "-123.10" is stored as
            // an empty slot again. Token names, descriptions, data paths and SelectedOption are
            // not taken from relatedToken.
            base.PopulateFromLookup(relatedToken);
            //Base flags and symbols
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

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type propertyType)
            {
            if (propertyType == typeof(string))
                {
                return true;
                }
            return base.CanConvertFrom(context, propertyType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo info, object value, Type destType)
            {
            if (destType == typeof(string))
                {
                string retVal = "";
                // Treats the grid's context.Instance as the NumericToken being edited; the value
                // argument is ignored.
                NumericToken nt = (NumericToken)context.Instance;

                // Both descriptions must be non-empty, otherwise the text is empty. For example,
                // with "Sales" and "Total", option 0 gives "Sales / Total * 100" and option 1
                // gives "Sales * Total %".
                if(nt.TokenName1Desc.Length > 0 && nt.TokenName2Desc.Length > 0)
                    {
                    if(nt.SelectedOption == 0)
                        retVal = nt.TokenName1Desc + " / " + nt.TokenName2Desc + " * 100";
                    else
                        retVal = nt.TokenName1Desc + " * " + nt.TokenName2Desc + " %";
                    }
                return retVal;
                }
            // Conversions to any type other than string are handed to StringConverter.
            return base.ConvertTo(context, info, value, destType);
            }
        }

        internal sealed class SymbolForNegativeConverter : StringConverter
        {
            /// <summary>
            /// Built once by the static constructor and shared by every grid that uses this
            /// converter.
            /// </summary>
            public static StandardValuesCollection defaultValues;

            static SymbolForNegativeConverter()
            {
            string[] items = { "<NONE>", "()", "<>" };
            defaultValues = new StandardValuesCollection(items);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
            return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
            // Returning false lets the user type a symbol that is not in the list, as well as pick
            // one of the listed values.
            return false;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
            return defaultValues;
            }

        }
        }
    }
