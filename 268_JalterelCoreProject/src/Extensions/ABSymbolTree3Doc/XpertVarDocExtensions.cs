using System;
using System.Reflection;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
    /// <summary>
    /// Extension Class for XpertVarDoc
    /// </summary>
    public static class XpertVarDocExtensions
    {
        /// <summary>
        /// Copies (deeply) the XpertVarDoc instance to another.
        /// <para>
        /// All collection types will be reset
        /// </para>
        /// </summary>
        /// <param name="source">The source document where data is to be copied from</param>
        /// <param name="dest">The destination document where data is to be copied to</param>
        public static void CopyTo(this IXpertVarDoc source, IXpertVarDoc dest)
        {
            // Scalars are copied first; the child lists are then rebuilt from scratch, so the
            // destination ends up with exactly the source's children.
            dest.Name = source.Name;
            dest.IsEnum = source.IsEnum;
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

        /// <summary>
        /// Checks whether the document holds any variables or iterated variables
        /// </summary>
        /// <param name="doc">The document being checked</param>
        /// <returns>True if the document has children otherwise false</returns>
        public static bool HasChildren(this IXpertVarDoc doc)
            => doc.XpertVarItems.Count + doc.IteratedXpertVarItems.Count > 0;

        /// <summary>
        /// Compares the question and the answer of the pair with the document
        /// </summary>
        /// <param name="doc">The document being compared</param>
        /// <param name="pair">The A/B pair being compared</param>
        /// <returns>True if both question and answer match otherwise false</returns>
        public static bool Compare(this IXpertVarDoc doc, ABPair pair)
        {
            if (doc.Compare(pair.Question))
            {
                object answer = pair.Answer.Answer;
                // The pair's answer is compared with coercion, so an int 3 and a double 3.0 count
                // as equal.
                if (doc.CompareCoerced(answer, doc.Value))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares two values, comparing primitive values as numbers
        /// </summary>
        /// <param name="doc">The document the values belong to</param>
        /// <param name="obj1">The first value</param>
        /// <param name="obj2">The second value</param>
        /// <returns>True if the values match otherwise false</returns>
        public static bool CompareCoerced(this IXpertVarDoc doc, object obj1, object obj2)
        {
            // Two nulls match; one null never matches anything.
            if (obj1 == null && obj2 == null)
                return true;

            if (obj1 == null || obj2 == null)
                return false;

            if (obj1.GetType().GetTypeInfo().IsPrimitive && obj2.GetType().GetTypeInfo().IsPrimitive)
            {
                double value1 = Convert.ToDouble(obj1);
                double value2 = Convert.ToDouble(obj2);
                return value1 == value2;
            }

            // Mixed or non-primitive values fall back to Equals, so a string "3" does not equal
            // the number 3.
            return obj1.Equals(obj2);
        }

        /// <summary>
        /// Compares the name of the document with the question
        /// </summary>
        /// <param name="doc">The document being compared</param>
        /// <param name="quest">The question being compared</param>
        /// <returns>True if the items match otherwise false</returns>
        public static bool Compare(this IXpertVarDoc doc, ABQuestion quest)
            => string.Compare(doc.Name, quest.Question, StringComparison.CurrentCultureIgnoreCase) == 0
                && (quest.QuestionID == 0 || doc.IsEnum);
    }
}
