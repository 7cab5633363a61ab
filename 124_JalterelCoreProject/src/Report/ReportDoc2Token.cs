/*
 * A report token that holds the display, formatting and data-binding settings for one item, read
 * from and written to XML attributes on an element named T. Each flag is a bool hidden from the
 * serializer with an int companion that writes 1 or 0 and reads any nonzero value as true.
 * PrintIfEmpty is the exception: it is a bool written directly, as true or false. String
 * properties with backing fields never return null, and DefaultValue lets XmlSerializer leave out
 * attributes that still hold their default. Nullable settings rely on ShouldSerialize methods, so
 * an attribute appears only once a value has been assigned. CloneTokenAttributesTo copies the
 * settings onto another token and then runs the base class copy, and ClearValues uses it to reset
 * an instance.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalterel.Core.Project.Report
{
	/// <summary>
	/// Class for the special handling of Tokens.
	/// </summary>
	[XmlType(TypeName = "T")]  // Tell the serializer to write out the item as T instead of ReportDoc2Token
	public class ReportDoc2Token : ReportDoc2TokenBase
	{
		#region Fields
		/// <summary>
		/// These fields stay null until assigned, and each matching property getter turns null into
		/// an empty string. A null here and an explicit "" therefore read the same way, and both
		/// are left out of the XML by DefaultValue("").
		/// </summary>
		private string _type;
		private string _borderColor;
		private string _backGroundColor;
		private string _borderStyle;
		private string _returnType;
		private string _preSymbol;
		private string _postSymbol;
		private string _linkPath;
		private string _parentDataPath;
		private string _fontColor;
		private string _wrappingStyle;
		private string _doNotWrapOn;
		private string _boldOnlyIf;
		private string _underlineOnlyIf;
		private string _symbolForNegative;
		private string _tokenName1;
		private string _tokenName2;
		private string _tokenName1DataPath;
		private string _tokenName2DataPath;
		private string _markType;
		private string _checkColor;
		private string _lineColor;
		private string _lineDirection;
		private string _lineStyle;
		private string _text;
		private string _associatedTokenName;
		private string _associatedTokenDesc;
		private string _sizeMode;
		private string _imageAlign;
		private string _image;
		private string _valueKey;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportDoc2Token"/> class.
		/// </summary>
		public ReportDoc2Token()
		{
		}

		[XmlAttribute("Type")]
		[DefaultValue("")]
		public string Type
		{
			get
			{
				// Because of the coalescing, callers can compare or concatenate Type without a
				// null check. The same pattern repeats for every string property backed by a field
				// below.
				return _type ?? string.Empty;
			}

			set
			{
				_type = value;
			}
		}

		/// <summary>
		/// The bool is kept out of the XML and stored through XmlDrawBorder instead, so the
		/// attribute holds 1 or 0 rather than true or false. Every flag that pairs an XmlIgnore
		/// bool with an int Xml property works the same way.
		/// </summary>
		[XmlIgnore]
		public bool DrawBorder { get; set; }

		[XmlAttribute("DrawBorder")]
		[DefaultValue(0)]
		public int XmlDrawBorder
		{
			get
			{
				// Writing 0 for false matches DefaultValue(0), so a false flag produces no
				// DrawBorder attribute at all.
				return this.DrawBorder ? 1 : 0;
			}

			set
			{
				// Any nonzero integer in the XML reads back as true, for example DrawBorder="2".
				// Only 0 gives false.
				this.DrawBorder = (value != 0);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this ReportDoc2Token class is a pricelist variable (evaltoken)
		/// </summary>
		[XmlIgnore]
		public bool IsEvalToken { get; set; }

		/// <summary>
		/// Gets or sets an XML string indicating whether this ReportDoc2Token class is a pricelist variable (evaltoken)
		/// </summary>
		[XmlAttribute("evalTok")]
		[DefaultValue(0)]
		public int XmlIsEvalToken
		{
			get
			{
				return this.IsEvalToken ? 1 : 0;
			}

			set
			{
				this.IsEvalToken = (value != 0);
			}
		}

		[XmlAttribute("borderWidth")]
		[DefaultValue(0)]
		public float BorderWidth { get; set; }

		[XmlAttribute("Bordercolor")]
		[DefaultValue("")]
		public string BorderColor
		{
			get
			{
				return _borderColor ?? string.Empty;
			}

			set
			{
				_borderColor = value;
			}
		}

		[XmlAttribute("borderRadius")]
		[DefaultValue(0)]
		public float BorderRadius { get; set; }

		/// <summary>
		/// Gets or sets the Hex color to be used as the background of the Rectangle.
		/// </summary>
		[XmlAttribute("BGColor")]
		[DefaultValue("")]
		public string BackGroundColor
		{
			get
			{
				return _backGroundColor ?? string.Empty;
			}

			set
			{
				_backGroundColor = value;
			}
		}

		[XmlAttribute("BorderStyle")]
		[DefaultValue("")]
		public string BorderStyle
		{
			get
			{
				return _borderStyle ?? string.Empty;
			}

			set
			{
				_borderStyle = value;
			}
		}

		[XmlIgnore]
		public bool UserCreated { get; set; }

		[XmlAttribute("User")]
		[DefaultValue(0)]
		public int XmlUserCreated
		{
			get
			{
				return this.UserCreated ? 1 : 0;
			}

			set
			{
				this.UserCreated = (value != 0);
			}
		}

		[XmlAttribute("ReturnType")]
		[DefaultValue("")]
		public string ReturnType
		{
			get
			{
				return _returnType ?? string.Empty;
			}

			set
			{
				_returnType = value;
			}
		}

		[XmlIgnore]
		public bool Customizable { get; set; }

		[XmlAttribute("Cus")]
		[DefaultValue(0)]
		public int XmlCustomizable
		{
			get
			{
				return this.Customizable ? 1 : 0;
			}

			set
			{
				this.Customizable = (value != 0);
			}
		}

		[XmlAttribute("PreSymbol")]
		[DefaultValue("")]
		public string PreSymbol
		{
			get
			{
				return _preSymbol ?? string.Empty;
			}

			set
			{
				_preSymbol = value;
			}
		}

		[XmlAttribute("PostSymbol")]
		[DefaultValue("")]
		public string PostSymbol
		{
			get
			{
				return _postSymbol ?? string.Empty;
			}

			set
			{
				_postSymbol = value;
			}
		}

		[XmlIgnore]
		public bool TreatAsData { get; set; }

		[XmlAttribute("AsData")]
		[DefaultValue(0)]
		public int XmlTreatAsData
		{
			get
			{
				return this.TreatAsData ? 1 : 0;
			}

			set
			{
				this.TreatAsData = (value != 0);
			}
		}

		[XmlAttribute("LinkPath")]
		[DefaultValue("")]
		public string LinkPath
		{
			get
			{
				return _linkPath ?? string.Empty;
			}

			set
			{
				_linkPath = value;
			}
		}

		[XmlAttribute("ParentDataPath")]
		[DefaultValue("")]
		public string ParentDataPath
		{
			get
			{
				return _parentDataPath ?? string.Empty;
			}

			set
			{
				_parentDataPath = value;
			}
		}

		[XmlAttribute("FontColor")]
		[DefaultValue("")]
		public string FontColor
		{
			get
			{
				return _fontColor ?? string.Empty;
			}

			set
			{
				_fontColor = value;
			}
		}

		[XmlAttribute("WrappingStyle")]
		[DefaultValue("")]
		public string WrappingStyle
		{
			get
			{
				return _wrappingStyle ?? string.Empty;
			}

			set
			{
				_wrappingStyle = value;
			}
		}

		[XmlAttribute("DoNotWrapOn")]
		[DefaultValue("")]
		public string DoNotWrapOn
		{
			get
			{
				return _doNotWrapOn ?? string.Empty;
			}

			set
			{
				_doNotWrapOn = value;
			}
		}

		[XmlIgnore]
		public bool ForceUpperCase { get; set; }

		[XmlAttribute("UpperCase")]
		[DefaultValue(0)]
		public int XmlForceUpperCase
		{
			get
			{
				return this.ForceUpperCase ? 1 : 0;
			}

			set
			{
				this.ForceUpperCase = (value != 0);
			}
		}

		[XmlIgnore]
		public bool PrintBarCode { get; set; }

		[XmlAttribute("PrintBarcode")]
		[DefaultValue(0)]
		public int XmlPrintBarCode
		{
			get
			{
				return this.PrintBarCode ? 1 : 0;
			}

			set
			{
				this.PrintBarCode = (value != 0);
			}
		}

		/// <summary>
		/// Alignment is nullable so that "never set" differs from 0. XmlAlignment has no
		/// DefaultValue, so an explicit 0 is still written as Align="0", while a null Alignment is
		/// suppressed by ShouldSerializeXmlAlignment. If Align is absent on load, the setter never
		/// runs and Alignment stays null.
		/// </summary>
		[XmlIgnore]
		public int? Alignment { get; set; }

		[XmlAttribute("Align")]
		public int XmlAlignment
		{
			// For a null Alignment this yields 0, but the serializer checks
			// ShouldSerializeXmlAlignment first and skips the attribute, so that 0 is never
			// written.
			get { return this.Alignment.GetValueOrDefault(); }
			set { this.Alignment = value; }
		}

		/// <summary>
		/// XmlSerializer finds this method by the name ShouldSerialize followed by the property
		/// name. Renaming XmlAlignment without renaming this method would make Align appear on
		/// every write, as 0 when unset.
		/// </summary>
		public bool ShouldSerializeXmlAlignment()
		{
			return this.Alignment != null;
		}

		[XmlIgnore]
		public bool UseCodes { get; set; }

		[XmlAttribute("UseCodes")]
		[DefaultValue(0)]
		public int XmlUseCodes
		{
			get
			{
				return this.UseCodes ? 1 : 0;
			}

			set
			{
				this.UseCodes = (value != 0);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to make the token printed on the report bold.
		/// </summary>
		[XmlIgnore]
		public bool PrintBold { get; set; }

		/// <summary>
		/// Gets an XML integer value indicating whether to make the token printed on the report bold.
		/// </summary>
		[XmlAttribute("PB")]
		[DefaultValue(0)]
		public int XmlPrintBold  // used for serialization
		{
			get
			{
				return this.PrintBold ? 1 : 0;
			}

			set
			{
				this.PrintBold = (value != 0);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to underline the token printed on the report.
		/// </summary>
		[XmlIgnore]
		public bool PrintUnderline { get; set; }

		/// <summary>
		/// Gets an XML integer value indicating whether to underline the token printed on the report.
		/// </summary>
		[XmlAttribute("PU")]
		[DefaultValue(0)]
		public int XmlPrintUnderline  // used for serialization
		{
			get
			{
				return this.PrintUnderline ? 1 : 0;
			}

			set
			{
				this.PrintUnderline = (value != 0);
			}
		}

		[XmlAttribute("BoldOnlyIf")]
		[DefaultValue("")]
		public string BoldOnlyIf
		{
			get
			{
				return _boldOnlyIf ?? string.Empty;
			}

			set
			{
				_boldOnlyIf = value;
			}
		}

		[XmlAttribute("UnderlineOnlyIf")]
		[DefaultValue("")]
		public string UnderlineOnlyIf
		{
			get
			{
				return _underlineOnlyIf ?? string.Empty;
			}

			set
			{
				_underlineOnlyIf = value;
			}
		}

		[XmlAttribute("controlType")]
		[DefaultValue(0)]
		public int TypeOfControl { get; set; }

		/// <summary>
		/// Uses the same nullable scheme as Alignment: Decimal is written only when DecimalPlaces
		/// has a value, including an explicit 0.
		/// </summary>
		[XmlIgnore]
		public int? DecimalPlaces { get; set; }

		[XmlAttribute("Decimal")]
		public int XmlDecimalPlaces
		{
			get { return this.DecimalPlaces.GetValueOrDefault(); }
			set { this.DecimalPlaces = value; }
		}

		public bool ShouldSerializeXmlDecimalPlaces()
		{
			return this.DecimalPlaces != null;
		}

		[XmlIgnore]
		public bool CurrencySymbol { get; set; }

		[XmlAttribute("CurrencySym")]
		[DefaultValue(0)]
		public int XmlCurrencySymbol
		{
			get
			{
				return this.CurrencySymbol ? 1 : 0;
			}

			set
			{
				this.CurrencySymbol = (value != 0);
			}
		}

		/// <summary>
		/// Three states: null means unset and is not written, false is written as 0, and true is
		/// written as 1.
		/// </summary>
		[XmlIgnore]
		public bool? PrintIfZero { get; set; }

		[XmlAttribute("PrintIfZero")]
		public int XmlPrintIfZero
		{
			// Worked cases: null gives 0 but is suppressed by ShouldSerializeXmlPrintIfZero; false
			// gives PrintIfZero="0"; true gives "1". Reading "0" back sets false rather than null,
			// so an explicit false survives a round trip.
			get { return (int)((this.PrintIfZero == true) ? 1 : 0); }
			set { this.PrintIfZero = value != 0; }
		}

		public bool ShouldSerializeXmlPrintIfZero()
		{
			return this.PrintIfZero != null;
		}

		[XmlAttribute("SymbolIfNeg")]
		[DefaultValue("")]
		public string SymbolForNegative
		{
			get
			{
				return _symbolForNegative ?? string.Empty;
			}

			set
			{
				_symbolForNegative = value;
			}
		}

		[XmlIgnore]
		public bool UseCommas { get; set; }

		[XmlAttribute("Comma")]
		[DefaultValue(0)]
		public int XmlUseCommas
		{
			get
			{
				return this.UseCommas ? 1 : 0;
			}

			set
			{
				this.UseCommas = (value != 0);
			}
		}

		[XmlIgnore]
		public bool UsePercentage { get; set; }

		[XmlAttribute("PercentSymbol")]
		[DefaultValue(0)]
		public int XmlUsePercentage
		{
			get
			{
				return this.UsePercentage ? 1 : 0;
			}

			set
			{
				this.UsePercentage = (value != 0);
			}
		}

		[XmlIgnore]
		public bool StripTrailingZero { get; set; }

		[XmlAttribute("StripEndZero")]
		[DefaultValue(0)]
		public int XmlStripTrailingZero
		{
			get
			{
				return this.StripTrailingZero ? 1 : 0;
			}

			set
			{
				this.StripTrailingZero = (value != 0);
			}
		}

		/// <summary>
		/// Stored under the PercentageOpt attribute as a plain int, and omitted when it is 0.
		/// </summary>
		[XmlAttribute("PercentageOpt")]
		[DefaultValue(0)]
		public int SelectedOption { get; set; }

		/// <summary>
		/// Saved documents use the XmlAttribute name, here NumT1, not the property name. Renaming
		/// the property leaves the XML unchanged, but changing the attribute string means older
		/// documents no longer fill this property, because XmlSerializer ignores attributes it does
		/// not recognise.
		/// </summary>
		[XmlAttribute("NumT1")]
		[DefaultValue("")]
		public string TokenName1
		{
			get
			{
				return _tokenName1 ?? string.Empty;
			}

			set
			{
				_tokenName1 = value;
			}
		}

		[XmlAttribute("NumT2")]
		[DefaultValue("")]
		public string TokenName2
		{
			get
			{
				return _tokenName2 ?? string.Empty;
			}

			set
			{
				_tokenName2 = value;
			}
		}

		[XmlAttribute("NumT1DataPath")]
		[DefaultValue("")]
		public string TokenName1DataPath
		{
			get
			{
				return _tokenName1DataPath ?? string.Empty;
			}

			set
			{
				_tokenName1DataPath = value;
			}
		}

		[XmlAttribute("NumT2DataPath")]
		[DefaultValue("")]
		public string TokenName2DataPath
		{
			get
			{
				return _tokenName2DataPath ?? string.Empty;
			}

			set
			{
				_tokenName2DataPath = value;
			}
		}

		/// <summary>
		/// Unlike the field-backed strings, this auto-property can return null. DateFormat is left
		/// out only while it is null, and an empty string is still written as DateFormat="".
		/// PrintDateTime and TimeFormat below behave the same way.
		/// </summary>
		[XmlAttribute("DateFormat")]
		[DefaultValue(null)]
		public string PrintDateFormat { get; set; }

		[XmlAttribute("PrintDateTime")]
		[DefaultValue(null)]
		public string DateTimeToPrint { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to print the token with no value if the value is invalid.
		/// </summary>
		[XmlAttribute("PrintIfEmpty")]
		[DefaultValue(false)]
		public bool PrintIfEmpty { get; set; }

		[XmlAttribute("TimeFormat")]
		[DefaultValue(null)]
		public string PrintTimeFormat { get; set; }

		[XmlAttribute("CheckType")]
		[DefaultValue("")]
		public string MarkType
		{
			get
			{
				return _markType ?? string.Empty;
			}

			set
			{
				_markType = value;
			}
		}

		[XmlAttribute("CheckColor")]
		[DefaultValue("")]
		public string CheckColor
		{
			get
			{
				return _checkColor ?? string.Empty;
			}

			set
			{
				_checkColor = value;
			}
		}

		[XmlIgnore]
		public bool CheckIt { get; set; }

		[XmlAttribute("CheckIt")]
		[DefaultValue(0)]
		public int XmlCheckIt
		{
			get
			{
				return this.CheckIt ? 1 : 0;
			}

			set
			{
				this.CheckIt = (value != 0);
			}
		}

		[XmlIgnore]
		public bool ReverseValue { get; set; }

		[XmlAttribute("ReverseValue")]
		[DefaultValue(0)]
		public int XmlReverseValue
		{
			get
			{
				return this.ReverseValue ? 1 : 0;
			}

			set
			{
				this.ReverseValue = (value != 0);
			}
		}

		[XmlAttribute("LineColor")]
		[DefaultValue("")]
		public string LineColor
		{
			get
			{
				return _lineColor ?? string.Empty;
			}

			set
			{
				_lineColor = value;
			}
		}

		[XmlAttribute("LineDirection")]
		[DefaultValue("")]
		public string LineDirection
		{
			get
			{
				return _lineDirection ?? string.Empty;
			}

			set
			{
				_lineDirection = value;
			}
		}

		[XmlAttribute("LineHeight")]
		[DefaultValue(0)]
		public float LineHeight { get; set; }

		[XmlIgnore]
		public bool FillSection { get; set; }

		[XmlAttribute("FillSection")]
		[DefaultValue(0)]
		public int XmlFillSection
		{
			get
			{
				return this.FillSection ? 1 : 0;
			}

			set
			{
				this.FillSection = (value != 0);
			}
		}

		[XmlAttribute("lineStyle")]
		[DefaultValue("")]
		public string LineStyle
		{
			get
			{
				return _lineStyle ?? string.Empty;
			}

			set
			{
				_lineStyle = value;
			}
		}

		[XmlAttribute("Text")]
		[DefaultValue("")]
		public string Text
		{
			get
			{
				return _text ?? string.Empty;
			}

			set
			{
				_text = value;
			}
		}

		[XmlAttribute("AssociateName")]
		[DefaultValue("")]
		public string AssociatedTokenName
		{
			get
			{
				return _associatedTokenName ?? string.Empty;
			}

			set
			{
				_associatedTokenName = value;
			}
		}

		[XmlAttribute("AssociateDesc")]
		[DefaultValue("")]
		public string AssociatedTokenDesc
		{
			get
			{
				return _associatedTokenDesc ?? string.Empty;
			}

			set
			{
				_associatedTokenDesc = value;
			}
		}

		[XmlIgnore]
		public bool DontPrint { get; set; }

		[XmlAttribute("DP")]
		[DefaultValue(0)]
		public int XmlDontPrint
		{
			get
			{
				return this.DontPrint ? 1 : 0;
			}

			set
			{
				this.DontPrint = (value != 0);
			}
		}

		[XmlAttribute("sizeMode")]
		[DefaultValue("")]
		public string SizeMode
		{
			get
			{
				return _sizeMode ?? string.Empty;
			}

			set
			{
				_sizeMode = value;
			}
		}

		[XmlIgnore]
		public bool SizeToContents { get; set; }

		[XmlAttribute("SizeToContents")]
		[DefaultValue(0)]
		public int XmlSizeToContents
		{
			get
			{
				return this.SizeToContents ? 1 : 0;
			}

			set
			{
				this.SizeToContents = (value != 0);
			}
		}

		[XmlIgnore]
		public bool HorizontalIteration { get; set; }

		[XmlAttribute("horizIterate")]
		[DefaultValue(0)]
		public int XmlHorizontalIteration
		{
			get
			{
				return this.HorizontalIteration ? 1 : 0;
			}

			set
			{
				this.HorizontalIteration = (value != 0);
			}
		}

		[XmlAttribute("IAlign")]
		[DefaultValue("")]
		public string ImageAlign
		{
			get
			{
				return _imageAlign ?? string.Empty;
			}

			set
			{
				_imageAlign = value;
			}
		}

		[XmlAttribute("Image")]
		[DefaultValue("")]
		public string Image
		{
			get
			{
				return _image ?? string.Empty;
			}

			set
			{
				_image = value;
			}
		}

		/// <summary>
		/// Written directly as an int under Scale and omitted when 0. Nothing in this class limits
		/// its range.
		/// </summary>
		[XmlAttribute("Scale")]
		[DefaultValue(0)]
		public int ScalePercentage { get; set; }

		[XmlAttribute("ValueKey")]
		[DefaultValue("")]
		public string ValueKey
		{
			get
			{
				return _valueKey ?? string.Empty;
			}

			set
			{
				_valueKey = value;
			}
		}

		/// <summary>
		/// Resets this token by copying a freshly constructed one onto it. Afterwards flags are
		/// false, numbers are 0, nullable settings and the date and time formats are null, and
		/// field-backed strings are empty rather than null. The base class copy runs as part of
		/// this, so inherited attributes are reset as well.
		/// </summary>
		public void ClearValues()
		{
			// Despite its name, this blank instance is the source of the copy and the current
			// token is the destination.
			var target = new ReportDoc2Token();
			target.CloneTokenAttributesTo(this);
		}

		/// <summary>
		/// Copies this token's settings onto target, which must not be null because it is
		/// dereferenced straight away. Strings are read through the getters, so a null field here
		/// arrives on target as an empty string. Bool and nullable values are copied through the
		/// plain properties, not their int XML companions.
		/// </summary>
		public void CloneTokenAttributesTo(ReportDoc2Token target)
		{
			target.Type = this.Type;
			target.DrawBorder = this.DrawBorder;
			target.IsEvalToken = this.IsEvalToken;
			target.BorderWidth = this.BorderWidth;
			target.BorderColor = this.BorderColor;
			target.BorderRadius = this.BorderRadius;
			target.BackGroundColor = this.BackGroundColor;
			target.BorderStyle = this.BorderStyle;
			target.UserCreated = this.UserCreated;
			target.ReturnType = this.ReturnType;
			target.Customizable = this.Customizable;
			target.PreSymbol = this.PreSymbol;
			target.PostSymbol = this.PostSymbol;
			target.TreatAsData = this.TreatAsData;
			target.LinkPath = this.LinkPath;
			target.ParentDataPath = this.ParentDataPath;
			target.FontColor = this.FontColor;
			target.WrappingStyle = this.WrappingStyle;
			target.DoNotWrapOn = this.DoNotWrapOn;
			target.ForceUpperCase = this.ForceUpperCase;
			target.PrintBarCode = this.PrintBarCode;
			// Alignment is copied directly rather than through XmlAlignment, so a null stays null
			// on the target. Going through XmlAlignment would turn null into 0 and make Align
			// serialize.
			target.Alignment = this.Alignment;
			target.UseCodes = this.UseCodes;
			target.PrintBold = this.PrintBold;
			target.PrintUnderline = this.PrintUnderline;
			target.BoldOnlyIf = this.BoldOnlyIf;
			target.UnderlineOnlyIf = this.UnderlineOnlyIf;
			target.TypeOfControl = this.TypeOfControl;
			target.DecimalPlaces = this.DecimalPlaces;
			target.CurrencySymbol = this.CurrencySymbol;
			// Copying the nullable property keeps the distinction between unset and false. The int
			// companion would collapse both to 0.
			target.PrintIfZero = this.PrintIfZero;
			target.SymbolForNegative = this.SymbolForNegative;
			target.UseCommas = this.UseCommas;
			target.UsePercentage = this.UsePercentage;
			target.StripTrailingZero = this.StripTrailingZero;
			target.SelectedOption = this.SelectedOption;
			target.TokenName1 = this.TokenName1;
			target.TokenName2 = this.TokenName2;
			target.TokenName1DataPath = this.TokenName1DataPath;
			target.TokenName2DataPath = this.TokenName2DataPath;
			target.PrintDateFormat = this.PrintDateFormat;
			target.DateTimeToPrint = this.DateTimeToPrint;
			target.PrintIfEmpty = this.PrintIfEmpty;
			target.PrintTimeFormat = this.PrintTimeFormat;
			target.MarkType = this.MarkType;
			target.CheckColor = this.CheckColor;
			target.CheckIt = this.CheckIt;
			target.ReverseValue = this.ReverseValue;
			target.LineColor = this.LineColor;
			target.LineDirection = this.LineDirection;
			target.LineHeight = this.LineHeight;
			target.FillSection = this.FillSection;
			target.LineStyle = this.LineStyle;
			target.Text = this.Text;
			target.AssociatedTokenName = this.AssociatedTokenName;
			target.AssociatedTokenDesc = this.AssociatedTokenDesc;
			target.DontPrint = this.DontPrint;
			target.SizeMode = this.SizeMode;
			target.HorizontalIteration = this.HorizontalIteration;
			target.SizeToContents = this.SizeToContents;
			target.ImageAlign = this.ImageAlign;
			target.Image = this.Image;
			target.ScalePercentage = this.ScalePercentage;
			target.ValueKey = this.ValueKey;
			// The assignments above cover only the properties declared in this class. Inherited
			// settings are copied by CloneBaseAttributesTo, which runs last.
			this.CloneBaseAttributesTo(target);
		}

		/// <summary>
		/// Always reports ReportDoc2Type.Token for this class, whatever the string in the Type
		/// property holds.
		/// </summary>
		public override ReportDoc2Type ObjectType
		{
			get { return ReportDoc2Type.Token; }
		}
	}
}
