/*
 * Folder whose ID carries the PersonalGroupingDoc prefix; its constructor sets the drop, add and
 * edit permissions, which all default to allowed.
 */
using System;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class PersonalFolder : Folder
    {
        public readonly string IDPrefix = PersonalGroupingDoc.IDPrefix;
        public PersonalFolder(string name, string id, bool isReadOnly = false, 
                              bool canDropFolders = true,
                              bool canDropImages = true,
                              bool canAdd = true,
                              bool editable = true) : base(name, id)
        {
            // A read-only folder ignores the permission arguments and leaves every flag false;
            // Editable takes effect here because ParentFolder is still null.
            if (!isReadOnly)
            {
                this.CanDropFolders = canDropFolders;
                this.CanDropImages = canDropImages;
                this.CanAdd = canAdd;
                this.Editable = editable;
            }
        }

        #region Properties 
        /// <summary>
        /// Parses what follows the prefix; an ID shorter than the prefix, or a non-numeric rest,
        /// throws.
        /// </summary>
        public int IID { get { return Convert.ToInt32(ID.Substring(IDPrefix.Length)); } }
        

        #endregion Properties
    }
}
