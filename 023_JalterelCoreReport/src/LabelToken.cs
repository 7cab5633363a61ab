/*
 * A report label that prints multi-language text and can be tied to another token picked by its
 * description. Setting PrintOnAssociatedToken stores that description in string slot 13, finds the
 * matching token in the list given to SetSelectableTokens to set AssociatedTokenName, and turns
 * TreatAsData on for a real choice, so the list has to be set before that property for the name to
 * resolve. Copy and PopulateFromLookup carry these settings to another label.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Report
{
    public class LabelToken : TextToken
    {
        /// <summary>
        /// String slot shared by PrintOnAssociatedToken and AssociatedTokenDesc; the latter returns
        /// it raw, empty included.
        /// </summary>
        private const int ASSOCIATED_TOKEN_DESC = 13;
        private MultiLangString _text;
        private string _associatedTokenName;

        private const uint DONT_PRINT = 0x00200000;
        private readonly List<Token> _selectableTokens = new List<Token>(1);

        public LabelToken(OrientationData orientationData)
            : base(orientationData)
        {
            Type = TokenType.Label;
        }

        public LabelToken(bool userCreated, OrientationData orientationData)
            : base(orientationData)
        {
            Type = TokenType.Label;
            UserCreated = userCreated;
        }

        /// <summary>
        /// Never returns null: the first read creates and keeps an empty MultiLangString, so
        /// GetText and SetText work on a new label.
        /// </summary>
        public MultiLangString Text
        {
            get
            {
                if (_text == null)
                {
                    _text = new MultiLangString();

                    return _text;
                }

                return _text;
            }
            set { _text = value; }
        }

        public string GetText(string cultureName)
        {
            return Report.GetDisplayString(Text, cultureName);
        }

        public void SetText(string cultureName, string languageText)
        {
            Text.SetString(cultureName, languageText);
        }

        /// <summary>
        /// An empty slot reads as "&lt;NONE&gt;". The setter stores the value, resolves
        /// AssociatedTokenName, and sets TreatAsData only for a non-empty value other than
        /// "&lt;NONE&gt;": "Total" gives true, while "" or "&lt;NONE&gt;" gives false.
        /// </summary>
        [TypeConverter(typeof(PrintOnAssociatedTokenConverter))]
        public string PrintOnAssociatedToken
        {
            get
            {
                var printText = _strings.GetString(ASSOCIATED_TOKEN_DESC);
                if (printText.Length == 0)
                    return "<NONE>";
                else
                    return printText;
            }
            set
            {
                _strings.SetString(ASSOCIATED_TOKEN_DESC, value);
                SetCorrespondTokenName(value);
                if (value.Length > 0 && value != "<NONE>")
                    TreatAsData = true;
                else
                    TreatAsData = false;
            }
        }

        [Browsable(false)]
        public List<Token> SelectableTokens
        {
            get { return _selectableTokens; }
        }

        public void SetSelectableTokens(List<Token> tokens)
        {
            _selectableTokens.Clear();
            _selectableTokens.AddRange(tokens);
        }

        [Browsable(false)]
        public string AssociatedTokenName
        {
            get
            {
                if (_associatedTokenName == null)
                    return "";

                return _associatedTokenName; 
            }
            set { _associatedTokenName = value; }
        }

        [Browsable(false)]
        public string AssociatedTokenDesc
        {
            get { return _strings.GetString(ASSOCIATED_TOKEN_DESC); }
            set { _strings.SetString(ASSOCIATED_TOKEN_DESC, value); }
        }

        public bool DontPrint
        {
            get { return TestFlag(DONT_PRINT); }
            set { SetFlag(DONT_PRINT, value); }
        }

        /// <summary>
        /// Text becomes a new MultiLangString built from this one, so the copy's text is edited
        /// separately; the selectable list is refilled with the same Token objects.
        /// </summary>
        protected void CopyValues(LabelToken t)
        {
            base.CopyValues(t);
            t.Text = new MultiLangString(Text);
            t.AssociatedTokenName = AssociatedTokenName;
            t.SetSelectableTokens(SelectableTokens);
        }

        public override TokenBase Copy()
        {
            LabelToken tmp = new LabelToken(OrientationData);
            CopyValues(tmp);
            return tmp;
        }

        /// <summary>
        /// Clears the name for "&lt;NONE&gt;" or empty input; otherwise the first selectable token
        /// whose Description equals value gives its Name, and with no match the old name stays.
        /// </summary>
        private void SetCorrespondTokenName(string value)
        {
            if (value == "<NONE>" || value.Length == 0)
            {
                AssociatedTokenName = "";
                return;
            }

            for (int i = 0; i < _selectableTokens.Count; i++)
            {
                Token token = _selectableTokens[i];
                if (value == token.Description)
                {
                    AssociatedTokenName = token.Name;
                    return;
                }
            }
        }

        /// <summary>
        /// Sets the description directly, so no token lookup or TreatAsData change happens here;
        /// Text is shared with relatedToken, not copied.
        /// </summary>
        public void PopulateFromLookup(LabelToken relatedToken)
        {
            base.PopulateFromLookup(relatedToken);
            AssociatedTokenDesc = relatedToken.AssociatedTokenDesc;
            AssociatedTokenName = relatedToken.AssociatedTokenName;
            Text = relatedToken.Text;
        }
    }
}
