#region Using directives

using System;
using Core.Sys;
using Core.Data;
using Core.Data.Res;
using Ixrerio.Data.Res;
using Core.Data.Estimation;

#endregion

namespace Ixrerio.Data
{
    /// <summary>
    /// A Grouping item is an entry for the combo box used by the Grouping Management dialog.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class GroupingItem
    {
        #region Constructors
        /// <summary>
        /// A plain combo-box entry; it is not saved as a document.
        /// </summary>
        public GroupingItem()
        { }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the default size name for this grouping item. It exists in the user profile as a sizeName field, but it never actually gets saved. It's used for the calculation of the commision and overhead.
        /// </summary>
        /// <value>The name of the default size.</value>
        public string DefaultSizeName { get; set; }

        /// <summary>
        /// Gets or sets the code for this grouping item.
        /// </summary>
        /// <value>The code.</value>
        public string Code
        {
            // Null is ignored by the setter, so Code and Desc are never null and start as empty.
            get { return _code; }
            set
            {
                if (value != null)
                {
                    _code = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the description for this grouping item.
        /// </summary>
        /// <value>The desc.</value>
        public string Desc
        {
            get { return _desc; }
            set
            {
                if (value != null)
                {
                    _desc = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of grouping item.
        /// </summary>
        /// <value>The type.</value>
        public GroupingType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the coverage that is associated with this grouping item.
        /// </summary>
        /// <value>The coverage ID.</value>
        public int CoverageID
        {
            get { return _covID; }
            set { _covID = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the subcoverage that is associated with this grouping item.
        /// </summary>
        /// <value>The subcoverage ID.</value>
        public int SubcoverageID
        {
            get { return _subCovID; }
            set { _subCovID = value; }
        }

        /// <summary>
        /// Gets or sets the ID associated with the grouping item.
        /// </summary>
        /// <value>The GRP ID.</value>
        public int GrpID
        {
            get { return _grpId; }
            set { _grpId = value; }
        }
        #endregion

        #region Private Members

        /// <summary>
        /// The IDs default to zero and the type to its first value until set.
        /// </summary>
        private GroupingType _type;
        private int _covID, _subCovID, _grpId;
        private string _code = String.Empty;
        private string _desc = String.Empty;
        #endregion
    }
}
