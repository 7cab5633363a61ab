using System;
using Jalterel.Core.Project.CustomForms.Json;

namespace Jalterel.Core.Project.CustomForms
{
    /// <summary>
    /// Holds generic information about a custom form regardless of whether it's JSON or XML (xpert)
    /// </summary>
    public class CustomFormInfoGeneric : IComparable<CustomFormInfoGeneric>
    {
        #region class members

        /// <summary>
        /// Returns the title from whichever object is not null
        /// </summary>
        public string Title => IsJson ? this.JsonForm.Title : this.XmlForm.Title;

        /// <summary>
        /// Selects which of JsonForm or XmlForm is populated; the other one stays null.
        /// </summary>
        public bool IsJson { get; }

        public string IdAsString { get; }

        public IJsonFormEstData JsonForm { get; }

        public IForm XmlForm { get; }
		public bool PrintMe { get; set; }
        #endregion

        #region constructors

        /// <summary>
        /// The JSON form's in-estimate ID becomes the string identifier, and XmlForm stays null.
        /// </summary>
        internal CustomFormInfoGeneric(IJsonFormEstData form)
        {
            this.IsJson = true;
            this.JsonForm = form;
            this.IdAsString = form.IdInEst.ToString();
        }

        /// <summary>
        /// The XML form's Id becomes the string identifier, and JsonForm stays null.
        /// </summary>
        internal CustomFormInfoGeneric(IForm form)
        {
            this.IsJson = false;
            this.XmlForm = form;
            this.IdAsString = form.Id.ToString();
        }

        #endregion

        #region overrides and helper methods

        /// <inheritdoc cref="CustomFormInfoGeneric" />
        public int CompareTo(CustomFormInfoGeneric compareItem)
        {
            // A null value means that the compare item 
            // occurs later in the sort, so this one is
            // the same or less than the item being compared with.
            if (compareItem == null)
            {
                // Any instance sorts after null.
                return 1;
            }

            // Ordinal comparison makes the order case-sensitive and independent of culture.
            return String.Compare(this.Title, compareItem.Title, StringComparison.Ordinal);
        }

        #endregion
    }
}
