/*
 * Carries a macro as serialized bytes plus its code, description, category and type, and converts
 * to and from a MacroDoc.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
    public class MacroDocData
    {
        public byte[] DocBytes;
        public string Code;
        public string Desc;
        public string Category;
        public string Type;

        /// <summary>
        /// Null DocBytes counts as success, with a null doc. If the bytes fail to load, it returns
        /// false and also gives a null doc.
        /// </summary>
        public bool ToDoc([CanBeNull] out MacroDoc doc)
        {
            if (DocBytes == null)
            {
                doc = null;
                return true;
            }

            doc = new MacroDoc();

            if (!doc.Load(DocBytes, true))
            {
                doc = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null doc returns false and leaves every field untouched. Otherwise it copies the four
        /// text fields, then returns the result of saving the doc into DocBytes.
        /// </summary>
        public bool FromDoc([CanBeNull] MacroDoc doc)
        {
            if (doc == null)
            {
                return false;
            }

            Code = doc.Code;
            Desc = doc.Desc;
            Category = doc.Category;
            Type = doc.Type;
            return MacroDoc.Save(doc, out DocBytes);
        }
    }
}
