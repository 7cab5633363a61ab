/*
 * Wraps one IHExceptionsDoc and offers a flat API for editing it: hiding images and headers,
 * adding or removing new and changed headers, and adding or hiding items under a header. Most
 * calls pass straight to the document. HideItemFromHeader and AddItemToHeader first find the
 * header entry by its joined path, then edit that entry's children. Loading replaces the held
 * document, and TheDoc lets callers read or swap it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.SystemDoc
{
    public class ItemHeiarchyException
    {
        private IHExceptionsDoc _exceptionsDoc;

        #region Constructors

        public ItemHeiarchyException()
        {
            _exceptionsDoc = new IHExceptionsDoc();
        }

        public ItemHeiarchyException(IHExceptionsDoc doc)
        {
            _exceptionsDoc = doc;
        }

        #endregion

        #region File Operations

        /// <summary>
        /// The current document is replaced before loading, so its previous content is gone even
        /// when the load fails. LoadDoc's bool result is not passed back, so callers cannot tell
        /// whether the file was read.
        /// </summary>
        public void LoadFromFile(String path)
        {
            _exceptionsDoc = new IHExceptionsDoc();
            _exceptionsDoc.LoadDoc(path);
        }

        /// <summary>
        /// SaveDoc writes only when the path ends with ".zip". Its false result for any other name
        /// is dropped here.
        /// </summary>
        public void SaveToFile(String path)
        {
            _exceptionsDoc.SaveDoc(path);
        }

        #endregion

        #region Operations

        public void AddHideImage(String imageID)
        {
            _exceptionsDoc.AddImageHideDoc(imageID);
        }

        public void RemoveHideImage(String imageID)
        {
            _exceptionsDoc.RemoveImageHideDoc(imageID);
        }

        public void AddHideHeader(String parentHeader, String header)
        {
            _exceptionsDoc.AddHeaderHideDoc(parentHeader, header);
        }

        public void RemoveHideHeader(String parentHeader, String header)
        {
            _exceptionsDoc.RemoveHeaderHideDoc(parentHeader, header);
        }

        public void AddNewHeader(String parentHeader, String headerName, String displayString)
        {
            _exceptionsDoc.AddNewHeaderDoc(parentHeader, headerName, displayString);
        }

        public void RemoveNewHeader(String parentHeader, String headerName)
        {
            _exceptionsDoc.RemoveNewHeaderDoc(parentHeader, headerName);
        }

        public void AddChangeHeader(String parentHeader, String headerName)
        {
            _exceptionsDoc.AddChangeHeaderDoc(parentHeader, headerName);
        }

        public void RemoveChangeHeader(String parentHeader, String headerName)
        {
            _exceptionsDoc.RemoveChangeHeaderDoc(parentHeader, headerName);
        }

        /// <summary>
        /// headerPath must be the joined form that GetPath builds. A change header is tried first:
        /// an item it added is removed, and otherwise an item hide is recorded. For a new header,
        /// the only action is removing a matching addition, and true is returned even when none
        /// existed. False means the path names neither kind of header.
        /// </summary>
        public bool HideItemFromHeader(String headerPath, String cat, String sel)
        {
            IHChangeHeaderDoc changeDoc;
            IHItemAdditionDoc itemAddDoc;
            if (_exceptionsDoc.CheckIfChangeHeaderDocExists(headerPath, out changeDoc))
            {
                if (changeDoc.CheckIfItemAdditionDocExists(cat, sel, out itemAddDoc))
                    changeDoc.RemoveItemAdditionDoc(cat, sel);
                else
                    changeDoc.AddItemHideDoc(cat, sel);
                return true;
            }
            IHNewHeaderDoc newDoc;
            if (_exceptionsDoc.CheckIfNewHeaderDocExists(headerPath, out newDoc))
            {
                IHItemAdditionDoc itemAdd;
                if (newDoc.CheckIfItemAdditionDocExists(cat, sel, out itemAdd))
                    newDoc.RemoveItemAdditionDoc(cat, sel);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Change headers are searched first, so if the same path exists as both kinds, only the
        /// change header gets the addition. A repeated addition is ignored. False means no header
        /// with that path exists.
        /// </summary>
        public bool AddItemToHeader(String headerPath, String cat, String sel)
        {
            IHChangeHeaderDoc changeDoc;
            if (_exceptionsDoc.CheckIfChangeHeaderDocExists(headerPath, out changeDoc))
            {
                changeDoc.AddItemAdditionDoc(cat, sel);
                return true;
            }
            IHNewHeaderDoc newDoc;
            if (_exceptionsDoc.CheckIfNewHeaderDocExists(headerPath, out newDoc))
            {
                newDoc.AddItemAdditionDoc(cat, sel);
                return true;
            }
            return false;
        }

        public List<IHImageHideDoc> GetImageHideDocs()
        {
            return _exceptionsDoc.GetImageHideDocs();
        }

        public List<IHHeaderHideDoc> GetHeaderHideDocs()
        {
            return _exceptionsDoc.GetHeaderHideDocs();
        }

        public List<IHNewHeaderDoc> GetNewHeaderDocs()
        {
            return _exceptionsDoc.GetNewHeaderDocs();
        }

        public List<IHChangeHeaderDoc> GetChangeHeaderDocs()
        {
            return _exceptionsDoc.GetChangeHeaderDocs();
        }
        
        /// <summary>
        /// Joins with the same separator the document uses for its keys. GetPath("Root", "Sales")
        /// yields "Root|Sales", a value that HideItemFromHeader and AddItemToHeader can match.
        /// </summary>
        public String GetPath(String parent, String child)
        {
            return parent + IHExceptionBaseDoc.ELEMENT_SEPERATOR + child;
        }

        #region Properties

        public IHExceptionsDoc TheDoc
        {
            get
            {
                return _exceptionsDoc;
            }
            set
            {
                _exceptionsDoc = value;
            }
        }

        #endregion

        #endregion
    }
}
