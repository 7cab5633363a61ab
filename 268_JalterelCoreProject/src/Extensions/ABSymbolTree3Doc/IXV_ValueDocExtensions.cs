using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
    /// <summary>
    /// Extension Class for IXV_ValueDoc
    /// </summary>
    public static class IXV_ValueDocExtensions
    {

        /// <summary>
        /// Plain Equals, unlike the coerced compare for variables: a boxed int 3 does not equal a
        /// double 3.0 here, and a null Value throws.
        /// </summary>
        public static bool Compare(this IIXV_ValueDoc doc, ABAnswer answer)
        {
            return doc.Value.Equals(answer.Answer);
        }

        /// <summary>
        /// Copies (deeply) the IXV_ValueDoc instance to another.
        /// <para>
        /// All collection types will be reset
        /// </para>
        /// </summary>
        /// <param name="source">The source document where data is to be copied from</param>
        /// <param name="dest">The destination document where data is to be copied to</param>
        public static void CopyTo(this IIXV_ValueDoc source, IIXV_ValueDoc dest)
        {
            // The value is copied as a reference, then the children are rebuilt so no child is
            // shared with the source.
            dest.Value = source.Value;
            
            dest.XpertVarItems.Clear();
            foreach (var item in source.XpertVarItems)
            {
                var itemCopy = dest.CreateXpertVarItem();
                item.CopyTo(itemCopy);
                dest.XpertVarItems.Add(itemCopy);
            }
            dest.IteratedXpertVarItems.Clear();
            foreach (var item in source.IteratedXpertVarItems)
            {
                var itemCopy = dest.CreateIteratedXpertVarItem();
                item.CopyTo(itemCopy);
                dest.IteratedXpertVarItems.Add(itemCopy);
            }
        }
    }
}
