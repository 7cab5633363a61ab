using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD.QuickEntry
{
    /// <summary>
    /// QuickEntryTagColumn is XAML columns to match up with a QuickEntry customer tagdef
    /// that is also rendered with a margin tag for the item  this column will appear
    /// under. If TagName is not set, TagDisplayName will instead be used. You should only
    /// need one or the other with an xaml column  TagName is a property to support highly
    /// programatic UI generation.
    /// </summary>
    /// <example>
    /// <code language="xml">
    /// <![CDATA[
    /// <ns1:QuickEntryTagColumn x:Uid="qualcoat" x:Name="qualcoat" TagName="qualcoat" TagDisplayName="QualiCoatFill"
    ///                         Header="Qual. Coat" Width="0.5*" />
    /// ]]>
    /// </code>
    /// </example>
    public class QuickEntryTagColumn : QuickEntryDataColumn
    {
        private string _tagName;

        /// <summary>
        /// Tag columns show only in line item rows, never in the add row, and are never editable.
        /// They use CellClick, matching the non-editable setting of SetEditTriggers.
        /// </summary>
        public QuickEntryTagColumn()
        {
            IsCustomColumn = true;
            IsAvailableInAddRow = false;
            IsLineItemonlyColumn = true;
            CanEditLineItem = CanEditSummary = false;
            CellModifiedCheck = CellModifiedCheckType.None;
            this.EditTriggers = Telerik.Windows.Controls.GridView.GridViewEditTriggers.CellClick;
        }

        /// <summary>
        /// Always read-only. Setting IsReadOnly, including through SetEditTriggers, does not change
        /// what this getter returns.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Setting TagName also derives the column's UniqueName and Name from it.
        /// </summary>
        public string TagName
        {
            get
            {
                return _tagName;
            }
            set
            {
                _tagName = value;
                MakeUniqueName(value);
            }
        }

        public string TagDisplayName { get; set; }

        /// <summary>
        /// The header always shows TagDisplayName, so a Header set in XAML is not what is returned.
        /// </summary>
        public override object Header
        {
            get
            {
                return TagDisplayName;
            }
        }

        protected override FrameworkElement GetModifyRow(IQuickEntryModifyRow row)
        {
            // TagName takes precedence over TagDisplayName. A null tag value renders an empty
            // block.
            var text = TagName == null ? row.GetTagValueByDisplayName(TagDisplayName) : row.GetTagValue(TagName);
            if (text != null)
            { 
                var textBlock = new TextBlock{ Text = text};
                return textBlock;
            }

            return QuickEntryDataColumn.EmptyBlock;
        }

        /// <summary>
        /// If no usable name can be derived, UniqueName and Name are left unchanged.
        /// </summary>
        private void MakeUniqueName(string name)
        {
            string uniqueName = GetUniqueName(name);
            if (uniqueName != null)
            {
                this.UniqueName=uniqueName;
                this.SetValue(FrameworkElement.NameProperty, uniqueName);
            }
        }

        /// <summary>
        /// Builds an upper-case name of letters and digits, with leading digits dropped so the name
        /// starts with a letter. For example, " qual-coat 2 " becomes "QUALCOAT2" and "2abc"
        /// becomes "ABC". Returns null for null or empty input, or when no letter remains, as with
        /// "123".
        /// </summary>
        public static string GetUniqueName(string tagName)
        {
            if (string.IsNullOrEmpty(tagName))
            {
                return null;
            }

            var chars = tagName.ToUpperInvariant().Trim().ToCharArray();
            var result = string.Empty;
            foreach (var c in chars)
            {
                if (char.IsLetter(c) || (char.IsDigit(c) && result.Length > 0))
                {
                    result = result + c;
                }
            }

            if (result.Length == 0)
            {
                return null;
            }

            return result;
        }
    }
}
