/*
 * Folder whose ID carries the GroupingDoc prefix; unless created read-only, it accepts dropped
 * images.
 */
using System;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class EstimateFolder : Folder
    {
        public readonly string IDPrefix = GroupingDoc.IDPrefix;
        public EstimateFolder(string name, string id, bool isReadOnly = false) : base(name, id)
        {
             if (!isReadOnly)
             {
                this.CanDropImages = true;
             }
        }

        #region Properties
        /// <summary>
        /// Removes the prefix and parses the rest, e.g. a three-character prefix and ID "abc42"
        /// give 42; a shorter ID or a non-numeric rest throws.
        /// </summary>
        public int IID { get { return Convert.ToInt32(ID.Substring(IDPrefix.Length)); } }
        #endregion Properties
    }
}
