using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ABSymbolTree3Doc;


namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
    /// <summary>
    /// Extension Class for IteratedXpertVarDoc
    /// </summary>
    public static class IIteratedXpertVarDocExtensions
    {
        /// <summary>
        /// Copies (deeply) the IteratedXpertVarDoc instance to another.
        /// <para>
        /// All collection types will be reset
        /// </para>
        /// </summary>
        /// <param name="source">The source document where data is to be copied from</param>
        /// <param name="dest">The destination document where data is to be copied to</param>
        public static void CopyTo(this IIteratedXpertVarDoc source, IIteratedXpertVarDoc dest)
        {
            ((IXpertNameBaseDoc)dest).Name = ((IXpertNameBaseDoc)source).Name;
            ((IXpertNameBaseDoc)dest).IsEnum = ((IXpertNameBaseDoc)source).IsEnum;
            
            // Items are rebuilt from the source rather than merged, and each copy is created by
            // the destination.
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemCopy = dest.CreateItem();
                item.CopyTo(itemCopy);
                dest.Items.Add(itemCopy);
            }
        }

        /// <summary>
        /// Compares the questions from the doc and the pair to see if thay match
        /// </summary>
        /// <param name="doc">The document being compared</param>
        /// <param name="quest">The question being compared</param>
        /// <returns>True if the items match other false</returns>
        public static bool Compare(this IIteratedXpertVarDoc doc, ABQuestion quest)
        {
            // Same rule as the variable comparison: case-insensitive name, and a nonzero
            // QuestionID requires the enum flag.
            if (String.Compare(((IXpertNameBaseDoc)doc).Name, quest.Question, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // If an enumeration check that the ID also matches
                if (quest.QuestionID != 0)
                {
                    if (((IXpertNameBaseDoc)doc).IsEnum)
                        return true;
                }
                else
                    return true;
            }
            return false;
        }
    }
}
