using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.Serialization;

using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
	[Serializable]
	public class Token : TokenBase, ISerializable
	{
		internal const string PROPERTY_CAT_BORDER = "Border";
		internal const string PROPERTY_CAT_PROFILE = "profile";

		public const float DEFAULT_WIDTH = 1;

		/// <summary>
		/// Slot numbers in the shared compressed string set; subclasses continue from NEXT_STRING
		/// (11).
		/// </summary>
		const int PRINT_ONLY_IF_STRING = 0;
		const int PRE_SYMBOL_STRING = 1;
		const int POST_SYMBOL_STRING = 2;
		const int DESC_STRING = 3;
		const int RETURN_TYPE_STRING = 4;
		const int DATA_PATH_STRING = 5;
		const int PARENT_DATA_PATH_STRING = 6;
		const int LINK_PATH_STRING = 7;
		const int NODE_PATH_STRING = 8;
		const int YOUR_HELP_STRING = 9;
		const int INCLUDE_PROFILES = 10;
		protected new const int NEXT_STRING = 11;

		string _value;

		/// <summary>
		///	the type of token which this instance represents
		/// </summary>
		private TokenType _type;

		private DashStyle _borderStyle;

		/// <summary>gets or sets whether the property associated with this token is Read Only.</summary>
		public bool PropertyReadOnly 
		{
			get
			{ return this.TestFlag(PROPERTY_READ_ONLY); }
			set
			{ this.SetFlag(PROPERTY_READ_ONLY, value); }		
		}

		/// <summary>
		/// Describes when to print A Token. Eg is includ flag perpage.
		/// </summary>
		public string PrintOnlyIf
		{
			get
			{
				return (this._strings.GetString(PRINT_ONLY_IF_STRING));
			}
			set
			{
				this._strings.SetString(PRINT_ONLY_IF_STRING, value);
			}
		}

		/// <summary>
		/// Get PrintOnlyIf for a given LocaleID.
		/// </summary>
		public string GetPrintOnlyIf(string cultureName)
		{
			MultiLangString mls = new MultiLangString(this._strings.GetString(PRINT_ONLY_IF_STRING));
			return Report.GetDisplayString(mls, cultureName);
		}

		/// <summary>
		/// Set PrintOnlyIf for a given LocaleID.
		/// </summary>
		public void SetPrintOnlyIf(string text, string cultureName)
		{
			string sOrig = this._strings.GetString(PRINT_ONLY_IF_STRING);
			MultiLangString.SetString(ref sOrig, cultureName, text);
			this._strings.SetString(PRINT_ONLY_IF_STRING, sOrig);
		}

		private Color _borderColor = Color.Black;
		private Color _backGroundColor = Color.Transparent;

		private short _groupID;

		///<summary>Bit flags.</summary>
		protected uint _flags;

		/// <summary>
		/// Bit 0x1 is not used here. Subclass flags start at bit NEXT_FLAG_BIT (12).
		/// </summary>
		const uint ITERATIVE			= 0x00000002;
		const uint PROPERTY_READ_ONLY	= 0x00000004;
		const uint DRAW_BORDER			= 0x00000008;
		const uint NOT_SHOW_ON_UI		= 0x00000010;
		const uint IS_EVAL_TOKEN		= 0x00000020;
		const uint IS_ON_DEFINITION		= 0x00000040;
		const uint NOT_VISIBLE_ON_DEF	= 0x00000080;
		const uint USER_CREATED			= 0x00000100;
		const uint CUSTOMIZABLE			= 0x00000200;
		const uint TREAT_AS_DATA		= 0x00000400;
		const uint DOCK_TO_RIGHT		= 0x00000800;
		protected new const int NEXT_FLAG_BIT = 12;

		protected bool TestFlag(uint flag)
		{
			return (this._flags & flag) != 0;
		}
		protected void SetFlag(uint flag, bool state)
		{
			if (state)
				this._flags |= flag;
			else
				this._flags &= (~flag);
		}

		private float _borderWidth = .0125f;

		protected CompressedStringSet _strings = new CompressedStringSet();

		public Token(OrientationData orientationData) 
			: base(orientationData)
		{
			//Set the default size
			this._lWidth = Token.DEFAULT_WIDTH;
			this._pWidth = Token.DEFAULT_WIDTH;
			this._height = 0.24f;
		}

		/// <summary>
		/// Only description, name, type and current value are written out; layout and flags are not
		/// part of this serialized form.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("_desc", this.Description);
			info.AddValue("_name", base.Name);
			info.AddValue("_type", this.Type);
			info.AddValue("_value", this.CurrentValue);
		}

		#region " Children "

		/// <summary>
		/// Removes a token witht he given name
		/// </summary>
		public bool RemoveToken(string tokenName)
		{
			bool foundToken = false;

			// Removes only the first child whose name matches, and returns whether one was
			// removed.
			for (int idx = this.ChildrenCount, i = 0; i < idx; i++)
			{
				if (this._children[i] is Token && ((Token)this._children[i]).Name == tokenName)
				{
					this._children.Remove(this._children[i]);
					foundToken = true;
					break;
				}
			}

			return foundToken;
		}

		/// <summary>
		/// Inserts in ordinal name order before the first larger name, so the children stay sorted
		/// as long as they were sorted before. Equal names go after the existing ones.
		/// </summary>
		public void AddToken(Token t)
		{
			for (int idx = this.ChildrenCount, i = 0; i < idx; i++)
			{
				if (this.Children[i].Name.CompareTo(t.Name) > 0)
				{
					this.Children.Insert(i, t);
					return;
				}
			}

			this.Children.Add(t);
		}



		#endregion

		/// <summary>
		/// Copies the values of this token, including copies of its child tokens, to the given token.
		/// </summary>
		protected virtual void CopyValues(Token t)
		{
			base.CopyValues(t);
			t.Type = this.Type;
			t.CurrentValue = this.CurrentValue;
			t.BorderColor = this.BorderColor;
			t.DrawBorder = this.DrawBorder;
			t.BorderWidth = this.BorderWidth;
			t.BorderStyle = this.BorderStyle;
			t.BorderRadius = this.BorderRadius;
			t.BackGroundColor = this.BackGroundColor;
			t.GroupID = this.GroupID;
			t.IsEvalToken = this.IsEvalToken;
			// Overwrites every flag set by the earlier property copies; the order works because
			// those copies also write the same bits.
			t._flags = this._flags;
			// The string set is duplicated so that editing the copy does not change this token's
			// strings.
			t._strings = new CompressedStringSet(this._strings);
			// The copy is always editable, whatever the source's setting was.
			t.PropertyReadOnly = false;

			if (this.HasChildren)
			{
				for (int idx = this._children.Count, i = 0; i < idx; i++)
				{
					// Children are deep-copied through their own Copy; children that are not Token
					// are skipped.
					Token child = this._children[i] as Token;
					if (child != null)
						t.Children.Add(child.Copy());
				}
			}
		}

		public override TokenBase Copy()
		{
			Token t = new Token(OrientationData);
			this.CopyValues(t);

			return t;
		}

		/// <summary>
		/// Checks whether this token's position and size fit within its parent section.
		/// </summary>
		public override bool IsValidPosition()
		{
			// A token with no parent always counts as valid. Otherwise it must lie fully inside
			// the section in the current orientation, edges included.
			return this.Parent == null
				|| (this.Left >= 0
					&& this.Top >= 0
					&& this.Top + this._height <= this.Parent.Height
					&& this.Left + this.Width <= this.Parent.Width);
		}

		/// <summary>
		/// Gets or sets whether the print of this token is grouped to the token of the same group ID.
		/// </summary>
		public int GroupID
		{
			get
			{
				return this._groupID;
			}
			set
			{
				// Stored as a short, so values outside the Int16 range wrap on assignment.
				this._groupID = (short)value;
			}
		}

		/// <summary>
		/// Gets or sets whether this instance is iterative.
		/// </summary>
		public bool IsIterative
		{
			get
			{ return this.TestFlag(ITERATIVE); }
			set
			{ this.SetFlag(ITERATIVE, value); }		
		}

		/// <summary>
		/// gets or sets whether this token should draw a border when it's printed
		/// </summary>
		[Category(PROPERTY_CAT_BORDER)]
		public bool DrawBorder
		{
			get
			{ return this.TestFlag(DRAW_BORDER); }
			set
			{ this.SetFlag(DRAW_BORDER, value);	}		
		}
		
		/// <summary>
		/// gets or sets the color of the border when this token prints a border
		/// </summary>
		[Category(PROPERTY_CAT_BORDER)]
		public Color BorderColor
		{
			get
			{ 
				return this._borderColor;
			}
			set
			{ 
				this._borderColor = value;
			}
		}

		/// <summary>
		/// gets or sets the radius of the border when this token prints a border
		/// </summary>
		public float BorderRadius { get; set; }

		/// <summary>
		/// gets or sets the style of the border when this token prints a border
		/// </summary>
		[Category(PROPERTY_CAT_BORDER)]
		public DashStyle BorderStyle
		{
			get
			{ 
				return this._borderStyle; 
			}
			set
			{ 
				this._borderStyle = value;
			}
		}

		/// <summary>
		/// gets or sets the color of the background of this token when it prints a border
		/// </summary>
		public Color BackGroundColor
		{
			get
			{ 
				return this._backGroundColor;
			}
			set
			{ 
				this._backGroundColor = value;
			}
		}

		/// <summary>
		/// Path for the PropertyDescriptor
		/// </summary>
		[Browsable(false)]
		public string NodePath
		{
			get
			{
				return this._strings.GetString(NODE_PATH_STRING);
			}
			set
			{
				this._strings.SetString(NODE_PATH_STRING, value);
			}
		}

		/// <summary>
		/// Gets or sets the value being printed for this token
		/// </summary>
		[Browsable(false)]
		public string CurrentValue
		{
			get
			{
				// Never returns null; an unset value reads as an empty string.
				if (this._value == null)
					return "";
				else
					return this._value;
			}
			set
			{
				this._value = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of token, of type TokenType, which this instance represents
		/// </summary>
		[ReadOnly(true)]
		public TokenType Type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		/// <summary>
		/// Gets or sets the description of this token
		/// </summary>
		public virtual string Description
		{
			get
			{
				return (this._strings.GetString(DESC_STRING));
			}
			set
			{
				this._strings.SetString(DESC_STRING, value);
			}
		}

		/// <summary>
		/// Gets or sets whether this token was created by the user.
		/// </summary>
		[Browsable(false)]
		public bool UserCreated
		{
			get
			{ return this.TestFlag(USER_CREATED); }
			set
			{ this.SetFlag(USER_CREATED,value); }		
		}

		/// <summary>Gets the orientation independent width as a string.</summary>
		/// <remarks>Printport requires the short/long widths to be backed up together.</remarks>
		public string WidthOrientations
		{
			get
			{
				// Writes "portrait|landscape", for example "1|2.5". A landscape width of 0 writes
				// only the portrait part.
				if (this._lWidth != 0)
                    return this._pWidth.ToString(NumberFormats.EngNumFmtNoSep) + "|" + this._lWidth.ToString(NumberFormats.EngNumFmtNoSep);
				else
                    return this._pWidth.ToString(NumberFormats.EngNumFmtNoSep);
			}
			set
			{
				// Deal with backwards-compatibility with old project files.
				if (base.OrientationData.OrientationToLoad == OrientationToLoad.All)
				{
					int idx = value.IndexOf('|');
					if (idx != -1)
					{
						StringToFloat(value.Substring(0, idx), out this._pWidth);
						StringToFloat(value.Substring(idx + 1), out this._lWidth);
						return;
					}
				}
				if (base.OrientationData.OrientationToLoad == OrientationToLoad.Landscape)
				{
					StringToFloat(value, out this._lWidth);
					return;
				}

				StringToFloat(value, out this._pWidth);
			}

		}

		public string YourHelp
		{
			get
			{
				return (this._strings.GetString(YOUR_HELP_STRING));
			}
			set
			{
				this._strings.SetString(YOUR_HELP_STRING, value);
			}
		}

		public string ReturnType
		{
			get
			{
				return (this._strings.GetString(RETURN_TYPE_STRING));
			}
			set
			{
				this._strings.SetString(RETURN_TYPE_STRING, value);
			}
		}

		public string DataPath
		{
			get
			{
				return (this._strings.GetString(DATA_PATH_STRING));
			}
			set
			{
				this._strings.SetString(DATA_PATH_STRING, value);
			}
		}

		/// <summary>
		/// Gets or sets semi colon delimited token profiles representinig report profiles that the token is included in
		/// </summary>
		[ReadOnly(true)]
		[Category(PROPERTY_CAT_PROFILE)]
		public string Include
		{
			get
			{
				return (this._strings.GetString(INCLUDE_PROFILES));
			}
			set
			{
				this._strings.SetString(INCLUDE_PROFILES, value);
			}
		}

		[Browsable(false)]
		public bool TreatAsData
		{
			get
			{ return this.TestFlag(TREAT_AS_DATA); }
			set
			{ this.SetFlag(TREAT_AS_DATA,value); }		
		}

		public bool DockToRight
		{
			get
			{ return this.TestFlag(DOCK_TO_RIGHT); }
			set
			{ this.SetFlag(DOCK_TO_RIGHT,value); }		
		}

		public bool Customizable
		{
			get
			{ return this.TestFlag(CUSTOMIZABLE); }
			set
			{ this.SetFlag(CUSTOMIZABLE, value); }
		}
	
		public string PreSymbol
		{
			get
			{
				return (this._strings.GetString(PRE_SYMBOL_STRING));
			}
			set
			{
				this._strings.SetString(PRE_SYMBOL_STRING, value);
			}
		}

		/// <summary>
		/// Get PreSymbol for a given LocaleID.
		/// </summary>
		public string GetPreSymbol(string cultureName)
		{
			string s = this._strings.GetString(PRE_SYMBOL_STRING);
			if (s.Length == 0)
				return string.Empty;
			MultiLangString mls = new MultiLangString(s);
			return Report.GetDisplayString(mls, cultureName);
		}

		/// <summary>
		/// Set PreSymbol for a given LocaleID.
		/// </summary>
		public void SetPreSymbol(string text, string cultureName)
		{
			string sOrig = this._strings.GetString(PRE_SYMBOL_STRING);
			MultiLangString.SetString(ref sOrig, cultureName, text);
			this._strings.SetString(PRE_SYMBOL_STRING, sOrig);
		}

		public string PostSymbol
		{
			get
			{
				return (this._strings.GetString(POST_SYMBOL_STRING));
			}
			set
			{
				this._strings.SetString(POST_SYMBOL_STRING, value);
			}
		}

		/// <summary>
		/// Get PostSymbol for a given LocaleID.
		/// </summary>
		public string GetPostSymbol(string cultureName)
		{
			string s = this._strings.GetString(POST_SYMBOL_STRING);
			if (s.Length == 0)
				return string.Empty;
			MultiLangString mls = new MultiLangString(s);
			return Report.GetDisplayString(mls, cultureName);
		}

		/// <summary>
		/// Set PostSymbol for a given LocaleID.
		/// </summary>
		public void SetPostSymbol(string text, string cultureName)
		{
			string sOrig = this._strings.GetString(POST_SYMBOL_STRING);
			MultiLangString.SetString(ref sOrig, cultureName, text);
			this._strings.SetString(POST_SYMBOL_STRING, sOrig);
		}

		public string LinkPath
		{
			get
			{
				return (this._strings.GetString(LINK_PATH_STRING));
			}
			set
			{
				this._strings.SetString(LINK_PATH_STRING, value);
			}
		}

		/// <summary>gets or sets whether this token should be removed from the UI when the print format is IsPageData or IsHeaderData</summary>
		public bool NotVisibleOnDef
		{
			get { return this.TestFlag(NOT_VISIBLE_ON_DEF); }
			set { this.SetFlag(NOT_VISIBLE_ON_DEF, value); }
		}

		/// <summary>gets or sets whether this token is on a definition</summary>
		public bool IsOnDefinition
		{
			get { return this.TestFlag(IS_ON_DEFINITION); }
			set { this.SetFlag(IS_ON_DEFINITION, value); }
		}

		/// <summary>
		/// Gets or sets the with of the border when this instance prints a border.
		/// </summary>
		public float BorderWidth
		{
			get { return this._borderWidth; }
			set { this._borderWidth = value; }
		}

		/// <summary>
		/// gets or sets whethe this instance should be shown to the user
		/// </summary>
		public bool NotShowOnUI
		{
			get { return this.TestFlag(NOT_SHOW_ON_UI); }
			set { this.SetFlag(NOT_SHOW_ON_UI, value); }
		}

		/// <summary>gets or sets whether this is an evaluating token</summary>
		public bool IsEvalToken
		{
			get
			{ return this.TestFlag(IS_EVAL_TOKEN); }
			set
			{ this.SetFlag(IS_EVAL_TOKEN, value); }		
		}

		public string ParentDataPath
		{
			get
			{
				return (this._strings.GetString(PARENT_DATA_PATH_STRING));
			}
			set
			{
				this._strings.SetString(PARENT_DATA_PATH_STRING, value);
			}
		}

		/// <summary>
		/// Populate the fromLookup token using the attributes from this token using a Token.
		/// </summary>
		/// <param name="relatedToken">The token to be populated from</param>
		public void PopulateFromLookup(Token relatedToken)
		{
			// Raw fields are copied so that both orientations are taken, not just the current one.
			this._pTop = relatedToken._pTop; 
			this._lTop = relatedToken._lTop; 
			this._pLeft	= relatedToken._pLeft; 
			this._lLeft	= relatedToken._lLeft; 
			this._pWidth = relatedToken._pWidth; 
			this._lWidth = relatedToken._lWidth; 
			this._height = relatedToken._height; 

			this.IsIterative		= relatedToken.IsIterative;
			this.Name				= relatedToken.Name;
			this.BackGroundColor	= relatedToken.BackGroundColor;
			this.BorderColor		= relatedToken.BorderColor;
			this.BorderStyle		= relatedToken.BorderStyle;
			this.BorderWidth		= relatedToken.BorderWidth;
			this.BorderRadius		= relatedToken.BorderRadius;
			this.DrawBorder			= relatedToken.DrawBorder;
			this.TreatAsData		= relatedToken.TreatAsData;
			this.PreSymbol			= relatedToken.PreSymbol;
			this.PostSymbol			= relatedToken.PostSymbol;
			this.PrintOnlyIf		= relatedToken.PrintOnlyIf;
			this.NotShowOnUI		= relatedToken.NotShowOnUI;
			this.GroupID			= relatedToken.GroupID;
		}

	}
}
