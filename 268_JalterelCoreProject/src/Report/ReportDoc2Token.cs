/*
 * Defines the ordinary token entry of a report document as a flat set of display and formatting
 * settings that XmlSerializer writes as attributes of an element whose XML type name is T. Most
 * settings follow one of two patterns: a boolean hidden from the serializer behind an int mirror
 * that writes 1 or 0 and is omitted at 0, or a string whose getter turns null into an empty string
 * and which is omitted when empty. A few break the pattern. Alignment, DecimalPlaces and
 * PrintIfZero are nullable but are written on every save. The date and time formats and
 * PrintIfEmpty are serialized directly with their own defaults. No setter touches another
 * property, so assignment order does not matter.
 */
namespace Jalterel.Core.Project.Report
{
    using System;
    using System.Xml.Serialization;

    #region Normal Tokens

    /// <summary>
    /// The XML type name T marks an element as a token, while the section class uses S.
    /// </summary>
    [XmlType(TypeName = "T")]
    public class ReportDoc2Token : ReportDoc2TokenBase
    {
        private string _type;
        [XmlAttribute("Type")]
        [System.ComponentModel.DefaultValue("")]
        public string Type
        {
            // Null is reported as an empty string, so a token loaded without a Type attribute
            // compares equal to one with Type="", and the empty-string default keeps either from
            // being written.
            get { return _type ?? ""; }
            set { _type = value; }
        }

        [XmlIgnore]
        public bool DrawBorder { get; set; }

        [XmlAttribute("DrawBorder")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlDrawBorder
        {
            get { return DrawBorder ? 1 : 0; }
            // A nonzero DrawBorder value, such as "1" or "3", loads as true, and a missing
            // attribute leaves the flag false because the setter is never called.
            set { DrawBorder = value != 0; }
        }

        [XmlIgnore]
        public bool IsEvalToken { get; set; }

        [XmlAttribute("evalTok")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlIsEvalToken
        {
            get { return IsEvalToken ? 1 : 0; }
            set { IsEvalToken = value != 0; }
        }

        /// <summary>
        /// Float settings such as borderWidth are serialized directly with no mirror, so the
        /// attribute carries whatever number was set, including fractions.
        /// </summary>
        [XmlAttribute("borderWidth")]
        [System.ComponentModel.DefaultValue(0)]
        public float BorderWidth { get; set; }

        private string _borderColor;
        [XmlAttribute("Bordercolor")]
        [System.ComponentModel.DefaultValue("")]
        public string BorderColor
        {
            get { return _borderColor ?? ""; }
            set { _borderColor = value; }
        }

        [XmlAttribute("borderRadius")]
        [System.ComponentModel.DefaultValue(0)]
        public float BorderRadius { get; set; }

        private string _backGroundColor;
        [XmlAttribute("BGColor")]
        [System.ComponentModel.DefaultValue("")]
        public string BackGroundColor
        {
            get { return _backGroundColor ?? ""; }
            set { _backGroundColor = value; }
        }

        private string _borderStyle;
        [XmlAttribute("BorderStyle")]
        [System.ComponentModel.DefaultValue("")]
        public string BorderStyle
        {
            get { return _borderStyle ?? ""; }
            set { _borderStyle = value; }
        }

        [XmlIgnore]
        public bool UserCreated { get; set; }

        /// <summary>
        /// The attribute names are the stored format and are often shorter than the property names,
        /// as User is here, so changing an attribute string makes documents already saved load with
        /// the setting at its default.
        /// </summary>
        [XmlAttribute("User")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlUserCreated
        {
            get { return UserCreated ? 1 : 0; }
            set { UserCreated = value != 0; }
        }

        private string _returnType;
        [XmlAttribute("ReturnType")]
        [System.ComponentModel.DefaultValue("")]
        public string ReturnType
        {
            get { return _returnType ?? ""; }
            set { _returnType = value; }
        }

        [XmlIgnore]
        public bool Customizable { get; set; }

        [XmlAttribute("Cus")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlCustomizable
        {
            get { return Customizable ? 1 : 0; }
            set { Customizable = value != 0; }
        }

        private string _preSymbol;
        [XmlAttribute("PreSymbol")]
        [System.ComponentModel.DefaultValue("")]
        public string PreSymbol
        {
            get { return _preSymbol ?? ""; }
            set { _preSymbol = value; }
        }

        private string _postSymbol;
        [XmlAttribute("PostSymbol")]
        [System.ComponentModel.DefaultValue("")]
        public string PostSymbol
        {
            get { return _postSymbol ?? ""; }
            set { _postSymbol = value; }
        }

        [XmlIgnore]
        public bool TreatAsData { get; set; }

        [XmlAttribute("AsData")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlTreatAsData
        {
            get { return TreatAsData ? 1 : 0; }
            set { TreatAsData = value != 0; }
        }

        private string _linkPath;
        [XmlAttribute("LinkPath")]
        [System.ComponentModel.DefaultValue("")]
        public string LinkPath
        {
            get { return _linkPath ?? ""; }
            set { _linkPath = value; }
        }

        private string _parentDataPath;
        [XmlAttribute("ParentDataPath")]
        [System.ComponentModel.DefaultValue("")]
        public string ParentDataPath
        {
            get { return _parentDataPath ?? ""; }
            set { _parentDataPath = value; }
        }

        private string _fontColor;
        [XmlAttribute("FontColor")]
        [System.ComponentModel.DefaultValue("")]
        public string FontColor
        {
            get { return _fontColor ?? ""; }
            set { _fontColor = value; }
        }

        private string _wrappingStyle;
        [XmlAttribute("WrappingStyle")]
        [System.ComponentModel.DefaultValue("")]
        public string WrappingStyle
        {
            get { return _wrappingStyle ?? ""; }
            set { _wrappingStyle = value; }
        }

        private string _doNotWrapOn;
        [XmlAttribute("DoNotWrapOn")]
        [System.ComponentModel.DefaultValue("")]
        public string DoNotWrapOn
        {
            get { return _doNotWrapOn ?? ""; }
            set { _doNotWrapOn = value; }
        }

        [XmlIgnore]
        public bool ForceUpperCase { get; set; }

        [XmlAttribute("UpperCase")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlForceUpperCase
        {
            get { return ForceUpperCase ? 1 : 0; }
            set { ForceUpperCase = value != 0; }
        }

        [XmlIgnore]
        public bool PrintBarCode { get; set; }

        [XmlAttribute("PrintBarcode")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPrintBarCode
        {
            get { return PrintBarCode ? 1 : 0; }
            set { PrintBarCode = value != 0; }
        }

        /// <summary>
        /// Alignment is nullable so code can leave it unset, but the value survives in the XML only
        /// as its int mirror below.
        /// </summary>
        [XmlIgnore]
        public int? Alignment { get; set; }

        /// <summary>
        /// This mirror declares no default, so Align is written on every token; a null Alignment is
        /// written as 0, so a token built with no alignment and then saved and reloaded comes back
        /// with Alignment 0 rather than null.
        /// </summary>
        [XmlAttribute("Align")]
        public int XmlAlignment
        {
            get { return Alignment ?? 0; }
            set { Alignment = value; }
        }

        [XmlIgnore]
        public bool UseCodes { get; set; }

        [XmlAttribute("UseCodes")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlUseCodes
        {
            get { return UseCodes ? 1 : 0; }
            set { UseCodes = value != 0; }
        }

        [XmlIgnore]
        public bool PrintBold { get; set; }

        /// <summary>
        /// PB here is bold printing on a token, not the page-break attributes on sections; the two
        /// classes share no meaning for similar short names.
        /// </summary>
        [XmlAttribute("PB")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPrintBold
        {
            get { return PrintBold ? 1 : 0; }
            set { PrintBold = value != 0; }
        }

        [XmlIgnore]
        public bool PrintUnderline { get; set; }

        [XmlAttribute("PU")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPrintUnderline
        {
            get { return PrintUnderline ? 1 : 0; }
            set { PrintUnderline = value != 0; }
        }

        /// <summary>
        /// BoldOnlyIf and UnderlineOnlyIf are held only as text; nothing in this class reads or
        /// evaluates them, and they default to empty.
        /// </summary>
        private string _boldOnlyIf;
        [XmlAttribute("BoldOnlyIf")]
        [System.ComponentModel.DefaultValue("")]
        public string BoldOnlyIf
        {
            get { return _boldOnlyIf ?? ""; }
            set { _boldOnlyIf = value; }
        }

        private string _underlineOnlyIf;
        [XmlAttribute("UnderlineOnlyIf")]
        [System.ComponentModel.DefaultValue("")]
        public string UnderlineOnlyIf
        {
            get { return _underlineOnlyIf ?? ""; }
            set { _underlineOnlyIf = value; }
        }

        /// <summary>
        /// TypeOfControl is a plain int written as controlType only when it is not 0; its values
        /// are not checked here, so any int round-trips unchanged.
        /// </summary>
        [XmlAttribute("controlType")]
        [System.ComponentModel.DefaultValue(0)]
        public int TypeOfControl { get; set; }

        /// <summary>
        /// DecimalPlaces works like Alignment: null while unset in code, but the mirror below has
        /// no default and always writes Decimal.
        /// </summary>
        [XmlIgnore]
        public int? DecimalPlaces { get; set; }

        [XmlAttribute("Decimal")]
        public int XmlDecimalPlaces
        {
            // Null is written as Decimal="0", so after a save and reload a token whose decimal
            // places were never chosen cannot be told apart from one set to 0.
            get { return DecimalPlaces ?? 0; }
            set { DecimalPlaces = value; }
        }

        [XmlIgnore]
        public bool CurrencySymbol { get; set; }

        [XmlAttribute("CurrencySym")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlCurrencySymbol
        {
            get { return CurrencySymbol ? 1 : 0; }
            set { CurrencySymbol = value != 0; }
        }

        /// <summary>
        /// PrintIfZero is nullable, but its int mirror has no default, so PrintIfZero is written on
        /// every token as 1 or 0.
        /// </summary>
        [XmlIgnore]
        public bool? PrintIfZero { get; set; }

        [XmlAttribute("PrintIfZero")]
        public int XmlPrintIfZero
        {
            // A null value is written as 0 here, so after one round trip an unset PrintIfZero
            // becomes false; on read any nonzero number, for example "5", sets it to true.
            get { return (PrintIfZero ?? false) ? 1 : 0; }
            set { PrintIfZero = value != 0; }
        }

        private string _symbolForNegative;
        [XmlAttribute("SymbolIfNeg")]
        [System.ComponentModel.DefaultValue("")]
        public string SymbolForNegative
        {
            get { return _symbolForNegative ?? ""; }
            set { _symbolForNegative = value; }
        }

        [XmlIgnore]
        public bool UseCommas { get; set; }

        [XmlAttribute("Comma")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlUseCommas
        {
            get { return UseCommas ? 1 : 0; }
            set { UseCommas = value != 0; }
        }

        [XmlIgnore]
        public bool UsePercentage { get; set; }

        [XmlAttribute("PercentSymbol")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlUsePercentage
        {
            get { return UsePercentage ? 1 : 0; }
            set { UsePercentage = value != 0; }
        }

        [XmlIgnore]
        public bool StripTrailingZero { get; set; }

        [XmlAttribute("StripEndZero")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlStripTrailingZero
        {
            get { return StripTrailingZero ? 1 : 0; }
            set { StripTrailingZero = value != 0; }
        }

        /// <summary>
        /// SelectedOption is a plain int stored under PercentageOpt and omitted at 0; no range is
        /// enforced here.
        /// </summary>
        [XmlAttribute("PercentageOpt")]
        [System.ComponentModel.DefaultValue(0)]
        public int SelectedOption { get; set; }

        private string _tokenName1;
        [XmlAttribute("NumT1")]
        [System.ComponentModel.DefaultValue("")]
        public string TokenName1
        {
            // TokenName1, TokenName2 and their data paths follow the null-to-empty string pattern
            // and are only stored here, not resolved.
            get { return _tokenName1 ?? ""; }
            set { _tokenName1 = value; }
        }

        private string _tokenName2;
        [XmlAttribute("NumT2")]
        [System.ComponentModel.DefaultValue("")]
        public string TokenName2
        {
            get { return _tokenName2 ?? ""; }
            set { _tokenName2 = value; }
        }

        private string _tokenName1DataPath;
        [XmlAttribute("NumT1DataPath")]
        [System.ComponentModel.DefaultValue("")]
        public string TokenName1DataPath
        {
            get { return _tokenName1DataPath ?? ""; }
            set { _tokenName1DataPath = value; }
        }

        private string _tokenName2DataPath;
        [XmlAttribute("NumT2DataPath")]
        [System.ComponentModel.DefaultValue("")]
        public string TokenName2DataPath
        {
            get { return _tokenName2DataPath ?? ""; }
            set { _tokenName2DataPath = value; }
        }

        /// <summary>
        /// These format strings have no null-to-empty getter and a null default, so they can return
        /// null; null omits the attribute, while an empty string is written as an empty attribute
        /// and reads back as empty.
        /// </summary>
        [XmlAttribute("DateFormat")]
        [System.ComponentModel.DefaultValue(null)]
        public string PrintDateFormat { get; set; }

        [XmlAttribute("PrintDateTime")]
        [System.ComponentModel.DefaultValue(null)]
        public string DateTimeToPrint { get; set; }

        /// <summary>
        /// PrintIfEmpty is a bool serialized directly, without a 0/1 mirror, so it is written as
        /// PrintIfEmpty="true" and omitted when false. On read the value must parse as an XML
        /// boolean such as true, false, 1 or 0, whereas the int mirrors accept any integer.
        /// </summary>
        [XmlAttribute("PrintIfEmpty")]
        [System.ComponentModel.DefaultValue(false)]
        public bool PrintIfEmpty { get; set; }

        [XmlAttribute("TimeFormat")]
        [System.ComponentModel.DefaultValue(null)]
        public string PrintTimeFormat { get; set; }

        private string _markType;
        [XmlAttribute("CheckType")]
        [System.ComponentModel.DefaultValue("")]
        public string MarkType
        {
            get { return _markType ?? ""; }
            set { _markType = value; }
        }

        private string _checkColor;
        [XmlAttribute("CheckColor")]
        [System.ComponentModel.DefaultValue("")]
        public string CheckColor
        {
            get { return _checkColor ?? ""; }
            set { _checkColor = value; }
        }

        [XmlIgnore]
        public bool CheckIt { get; set; }

        [XmlAttribute("CheckIt")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlCheckIt
        {
            get { return CheckIt ? 1 : 0; }
            set { CheckIt = value != 0; }
        }

        [XmlIgnore]
        public bool ReverseValue { get; set; }

        [XmlAttribute("ReverseValue")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlReverseValue
        {
            get { return ReverseValue ? 1 : 0; }
            // Like every int mirror, this setter treats any nonzero value as true, so
            // ReverseValue="-1" also loads as true.
            set { ReverseValue = value != 0; }
        }

        private string _lineColor;
        [XmlAttribute("LineColor")]
        [System.ComponentModel.DefaultValue("")]
        public string LineColor
        {
            get { return _lineColor ?? ""; }
            set { _lineColor = value; }
        }

        private string _lineDirection;
        [XmlAttribute("LineDirection")]
        [System.ComponentModel.DefaultValue("")]
        public string LineDirection
        {
            get { return _lineDirection ?? ""; }
            set { _lineDirection = value; }
        }

        [XmlAttribute("LineHeight")]
        [System.ComponentModel.DefaultValue(0)]
        public float LineHeight { get; set; }

        [XmlIgnore]
        public bool FillSection { get; set; }

        [XmlAttribute("FillSection")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlFillSection
        {
            get { return FillSection ? 1 : 0; }
            set { FillSection = value != 0; }
        }

        private string _lineStyle;
        [XmlAttribute("lineStyle")]
        [System.ComponentModel.DefaultValue("")]
        public string LineStyle
        {
            get { return _lineStyle ?? ""; }
            set { _lineStyle = value; }
        }

        private string _text;
        [XmlAttribute("Text")]
        [System.ComponentModel.DefaultValue("")]
        public string Text
        {
            get { return _text ?? ""; }
            set { _text = value; }
        }

        private string _associatedTokenName;
        [XmlAttribute("AssociateName")]
        [System.ComponentModel.DefaultValue("")]
        public string AssociatedTokenName
        {
            get { return _associatedTokenName ?? ""; }
            set { _associatedTokenName = value; }
        }

        private string _associatedTokenDesc;
        [XmlAttribute("AssociateDesc")]
        [System.ComponentModel.DefaultValue("")]
        public string AssociatedTokenDesc
        {
            get { return _associatedTokenDesc ?? ""; }
            set { _associatedTokenDesc = value; }
        }

        [XmlIgnore]
        public bool DontPrint { get; set; }

        [XmlAttribute("DP")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlDontPrint
        {
            get { return DontPrint ? 1 : 0; }
            set { DontPrint = value != 0; }
        }

        private string _sizeMode;
        [XmlAttribute("sizeMode")]
        [System.ComponentModel.DefaultValue("")]
        public string SizeMode
        {
            get { return _sizeMode ?? ""; }
            set { _sizeMode = value; }
        }

        /// <summary>
        /// SizeToContents and horizIterate reuse attribute names also found on section elements;
        /// they are separate properties here and are stored on T elements only.
        /// </summary>
        [XmlIgnore]
        public bool SizeToContents { get; set; }

        [XmlAttribute("SizeToContents")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlSizeToContents
        {
            get { return SizeToContents ? 1 : 0; }
            set { SizeToContents = value != 0; }
        }

        [XmlIgnore]
        public bool HorizontalIteration { get; set; }

        [XmlAttribute("horizIterate")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlHorizontalIteration
        {
            get { return HorizontalIteration ? 1 : 0; }
            set { HorizontalIteration = value != 0; }
        }

        private string _imageAlign;
        [XmlAttribute("IAlign")]
        [System.ComponentModel.DefaultValue("")]
        public string ImageAlign
        {
            get { return _imageAlign ?? ""; }
            set { _imageAlign = value; }
        }

        private string _image;
        [XmlAttribute("Image")]
        [System.ComponentModel.DefaultValue("")]
        public string Image
        {
            get { return _image ?? ""; }
            set { _image = value; }
        }

        /// <summary>
        /// ScalePercentage is stored as the plain int Scale and omitted at 0, so a token read
        /// without Scale has 0 rather than a full-size value; no range is checked.
        /// </summary>
        [XmlAttribute("Scale")]
        [System.ComponentModel.DefaultValue(0)]
        public int ScalePercentage { get; set; }

        /// <summary>
        /// ValueKey follows the null-to-empty pattern and uses the same ValueKey attribute name as
        /// the section class, so both kinds of entry can carry a key under one name.
        /// </summary>
        private string _valueKey;
        [XmlAttribute("ValueKey")]
        [System.ComponentModel.DefaultValue("")]
        public string ValueKey
        {
            get { return _valueKey ?? ""; }
            set { _valueKey = value; }
        }
    }
    #endregion
}
