/*
 * A text token that prints a multi-language caption and can be tied to another token picked by
 * description. Setting PrintOnAssociatedToken stores the description in string slot 13, looks up
 * the matching token's name in SelectableTokens, and turns TreatAsData on for any real choice.
 * PrintOnAssociatedTokenConverter builds the dropdown of descriptions from the same list.
 * SetSelectableTokens must therefore be called before a description is set, or no name is found.
 */
using System;
using System.ComponentModel;
using Core.Sys;

namespace Core.Rpt.Data
{
	/// <summary>
	/// LabelToken.cs print a token with a script evaluator. 
	/// It derives from the TextToken
	/// </summary>
	public class LabelToken: TextToken
	{
		#region constants
		//constants
		private const int ASSOCIATED_TOKEN_DESC = 13;

		/// <summary>
		/// Uses bit 21, the first bit TextToken leaves free through NEXT_FLAG_BIT2.
		/// </summary>
		private const UInt32 DONT_PRINT = 0x200000;   
		#endregion
		#region instance variables
		private string _associatedTokenName;
		private MultiLangString _text;
		private System.Collections.Generic.List<Token> _selectableTokens = new System.Collections.Generic.List<Token>(1);
		#endregion
		#region public instance methods
		public LabelToken()
		{
			Type = TokenType.Label;
		}

		public LabelToken(bool userCreated)
		{
			Type = TokenType.Label;
			UserCreated = userCreated;
		}

		public MultiLangString Text
		{
			get
			{
				// Created lazily so Text, GetText and SetText never see null.
				if(this._text == null)
				{
					this._text = new MultiLangString();
					return this._text;
				}
				else
					return this._text;
			}
			set
			{
				this._text = value;
			}
		}
		
		public string GetText(string cultureName)
		{
			return Report.GetDisplayString( this.Text, cultureName );
		}

		public void SetText(string cultureName, string languageText )
		{
			this.Text.SetString( cultureName, languageText );
		}

		[TypeConverterAttribute(typeof(PrintOnAssociatedTokenConverter))]
		public string PrintOnAssociatedToken
		{
			get
			{
				string retVal = _strings.GetString(ASSOCIATED_TOKEN_DESC);
				if(retVal.Length == 0)
				{
					// An empty slot reads back as the resource text for no token, not as an empty
					// string.
					return Core.Data.Res.RS.GTNONELT;
				}
				return retVal;
			}

			set
			{
				_strings.SetString(ASSOCIATED_TOKEN_DESC, value);
				// Runs after the description is stored. If no selectable token has a matching
				// description, the associated name keeps its previous value.
				SetCorrespondTokenName(value);
				// Both the literal "<NONE>" and an empty value count as no association.
				if (value.Length > 0 && value != "<NONE>")
					this.TreatAsData = true;
				else
					this.TreatAsData = false;
			}
		}

		#region public intance member

		[Browsable(false)]
		public System.Collections.Generic.List<Token> SelectableTokens
		{
			get
			{
				return _selectableTokens;
			}
		}

		/// <summary>
		/// Copies the entries into the token's own list, so later changes to the caller's list do
		/// not show here.
		/// </summary>
		public void SetSelectableTokens(System.Collections.Generic.List<Token> tokens)
		{
			_selectableTokens.Clear();
			_selectableTokens.AddRange(tokens);
		}

		[Browsable(false)]
		public string AssociatedTokenName
		{
			get
			{
				if( _associatedTokenName == null )
					return "";
				else
					return _associatedTokenName;
			}
			set
			{
				_associatedTokenName = value;
			}
		}

		[Browsable(false)]
		public string AssociatedTokenDesc
		{
			get
			{
				return _strings.GetString(ASSOCIATED_TOKEN_DESC);
			}

			set
			{
				_strings.SetString(ASSOCIATED_TOKEN_DESC, value);
			}
		}

		public bool DontPrint
		{
			get
			{
				return TestFlag(DONT_PRINT);
			}
			set
			{
				SetFlag(DONT_PRINT, value);
			}
		}
		#endregion

		#region protected methods
		protected void CopyValues(LabelToken t)
		{
			base.CopyValues(t);
			// The copy gets a new MultiLangString built from this one rather than the same object.
			t.Text = new MultiLangString(this.Text);
			t.AssociatedTokenName = this.AssociatedTokenName;
			t.SetSelectableTokens(this.SelectableTokens);
		}
		#endregion
		#region Copy
		public override TokenBase Copy()
		{
			LabelToken t = new LabelToken();

			CopyValues(t);

			return t;
		}
		#endregion
		#region private methods
		private void SetCorrespondTokenName(string value)
		{
			if( value == "<NONE>" || value.Length == 0 )
			{
				AssociatedTokenName = "";
			}
			else
			{
				for(int i = 0; i < _selectableTokens.Count; i++)
				{
					Token token = (Token)_selectableTokens[i];
					// The first token whose description matches wins, so with duplicate
					// descriptions the later ones are never chosen.
					if(value == token.Description)
					{
						AssociatedTokenName = token.Name;
						return;
					}
				}
			}
		}
		#endregion
		#endregion

		public void PopulateFromLookup(LabelToken relatedToken)
		{
			base.PopulateFromLookup(relatedToken);

			// Set through AssociatedTokenDesc rather than PrintOnAssociatedToken, so no lookup
			// runs and TreatAsData is not touched; the name is copied on the next line instead.
			AssociatedTokenDesc = relatedToken.AssociatedTokenDesc;
			AssociatedTokenName = relatedToken.AssociatedTokenName;
			// Unlike CopyValues, this assigns the related token's Text object itself.
			Text = relatedToken.Text;
		}
	}

	#region PrintOnAssociatedToken dropdown converter
	/// <summary>
	/// Gives the property grid a fixed dropdown for PrintOnAssociatedToken: "&lt;NONE&gt;" first,
	/// then each selectable token's description in list order. Because the values are exclusive,
	/// the entry is limited to these choices.
	/// </summary>
	sealed internal class PrintOnAssociatedTokenConverter : System.ComponentModel.StringConverter
	{
		private System.Collections.Generic.List<Token> _associatedTokenList;

		//getstandardvalue
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		//getstandardexclusive
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		//getstandardvalue
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// context.Instance is taken to be the LabelToken being edited.
			LabelToken token = (LabelToken)context.Instance;
			_associatedTokenList = token.SelectableTokens;

			TypeConverter.StandardValuesCollection stColl = new TypeConverter.StandardValuesCollection(new string[0]);

			if(_associatedTokenList != null)
			{
				string[] strarray = new string[_associatedTokenList.Count + 1];
				int counter = strarray.GetLowerBound(0);
				strarray[counter++] = "<NONE>";

				for(int i = 0; i < _associatedTokenList.Count; i++)
				{
					Token theToken = (Token)_associatedTokenList[i];
					strarray[counter++] = theToken.Description;
				}
				
				stColl = new TypeConverter.StandardValuesCollection(strarray);
			}
			return stColl;
		}
	}
	#endregion
}
