using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Copy and formatting helpers for a document's form list.
    /// </summary>
    public static class FormsDocExtensions
    {
        #region constants

        /// <summary>
        /// Name prefix checked by StartsWithCP. The match is case sensitive and culture sensitive.
        /// </summary>
        public const string CP = "CP";

        #endregion constants

        #region instance methods

        /// <summary>
        /// Copies form information from one FormsDoc to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IFormsDoc source, IFormsDoc dest)
        {
            // Clears dest first, so a copy replaces its forms rather than appending to them.
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemDoc = dest.CreateItem();
                item.CopyTo(itemDoc);
                dest.Items.Add(itemDoc);
            }
        }

        /// <summary>
        /// Checks if any form name in the doc starts with CP.
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static bool StartsWithCP(this IFormsDoc self)
        {
            // True as soon as one name starts with the prefix. An empty list gives false.
            return self.Items.FirstOrDefault(x => x.Name.StartsWith(CP)) != null;
        }


        /// <summary>
        /// Comma-delimits and returns a list of <see cref="IFormsDoc"/> objects using
        /// their respective name and edition date
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string CommaDelimitedList(this IFormsDoc source)
        {
            // Items keep their stored order. An entry such as a name "HO3" with edition "0511"
            // gives "HO3 0511". An empty list gives an empty string.
            return string.Join(
                ", ", 
                source.Items.Select(
                    t =>
                        t.Name + " " + t.EditionDate));
        }


        /// <summary>
        /// Comma-delimits and returns a sorted list of <see cref="IFormsDoc"/> objects using
        /// their respective name only
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string FormWithOutDateList(this IFormsDoc source)
        {
            // Names are sorted with the default culture sensitive comparison, so the output order
            // does not depend on stored order. For example, "B" and "A" give "A, B".
            var forms = source.Items.Select(item => item.Name).ToList();
            forms.Sort();

            string s = "";
            for (int i = 0; i < forms.Count; i++)
            {
                // The separator goes only between entries, so there is no trailing comma.
                if (i >= 1)
                {
                    s += ", ";
                }
                s += forms[i];
            }
            return s;
        }

        #endregion instance methods
    }
}
