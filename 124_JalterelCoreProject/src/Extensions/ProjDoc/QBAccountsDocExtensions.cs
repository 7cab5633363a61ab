using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Extension methods for a <see cref="IQBAccountsDoc" />
    /// </summary>
    public static class QBAccountsDocExtensions
    {
        /// <summary>
        /// Copies the given <see cref="IQBAccountsDoc" /> into the given <see cref="IQBAccountsDoc" />
        /// </summary>
        /// <param name="source">The source <see cref="IQBAccountsDoc" />.</param>
        /// <param name="dest">The destination <see cref="IQBAccountsDoc" />.</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc source, Jalterel.Core.Project.ProjDoc.IQBAccountsDoc dest)
        {
            // Both account and phase lists are cleared and rebuilt from destination-created
            // children; price list and company name are plain assignments.
            dest.QBAccountItems.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IQBAccountDoc parentDoc in source.QBAccountItems)
            {
                Jalterel.Core.Project.ProjDoc.IQBAccountDoc child = dest.CreateQBAccountChild();
                parentDoc.CopyTo(child);
                dest.QBAccountItems.Add(child);
            }

            dest.QBPhaseItems.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IQBPhaseDoc parentDoc in source.QBPhaseItems)
            {
                Jalterel.Core.Project.ProjDoc.IQBPhaseDoc child = dest.CreateQBPhaseChild();
                parentDoc.CopyTo(child);
                dest.QBPhaseItems.Add(child);
            }

            dest.SelectedPriceList = source.SelectedPriceList;
            dest.QBCompanyName = source.QBCompanyName;
        }

        /// <summary>
        /// Adds the given <see cref="IQBAccountDoc" /> to the given <see cref="IQBAccountsDoc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" /> to be extended.</param>
        /// <param name="acctDoc">The <see cref="IQBAccountDoc" /> to be added.</param>
        public static void Add(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, Jalterel.Core.Project.ProjDoc.IQBAccountDoc acctDoc)
        {
            // Adds with no duplicate check, so GetFromID may later meet more than one item with
            // the same QBAccountDesc and returns only the first.
            accounts.QBAccountItems.Add(acctDoc);
        }

        /// <summary>
        /// Adds the given <see cref="IQBPhaseDoc" /> to the given <see cref="IQBAccountsDoc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" /> to be extended.</param>
        /// <param name="phaseDoc">The <see cref="IQBPhaseDoc" /> to be added.</param>
        public static void Add(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, Jalterel.Core.Project.ProjDoc.IQBPhaseDoc phaseDoc)
        {
            // Adds with no duplicate check, like the account overload.
            accounts.QBPhaseItems.Add(phaseDoc);
        }

        /// <summary>
        /// Removes the given identified <see cref="IQBAccountDoc" /> from the given <see cref="IQBAccountsDoc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        /// <param name="id">The QBAccountDesc of the <see cref="IQBAccountDoc" /> to remove.</param>
        public static void Remove(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, string id)
        {
            Jalterel.Core.Project.ProjDoc.IQBAccountDoc accountChild;
            // The match is by QBAccountDesc and only the first match is removed; an unknown
            // description does nothing.
            if (accounts.GetFromID(id, out accountChild))
            {
                // The out variable is typed IQBAccountDoc, so this calls the account overload and
                // does not recurse into the string version.
                accounts.Remove(accountChild);
            }
        }

        /// <summary>
        /// Removes the given <see cref="IQBAccountDoc" /> from the given <see cref="IQBAccountsDoc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        /// <param name="doc">The <see cref="IQBAccountDoc" /> to remove.</param>
        public static void Remove(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, Jalterel.Core.Project.ProjDoc.IQBAccountDoc doc)
        {
            // Removes by the collection's own equality; phase items are untouched.
            accounts.QBAccountItems.Remove(doc);
        }

        /// <summary>
        /// Removes the given <see cref="IQBPhaseDoc" /> from the given <see cref="IQBAccountsDoc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        /// <param name="doc">The <see cref="IQBPhaseDoc" /> to remove.</param>
        public static void Remove(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, Jalterel.Core.Project.ProjDoc.IQBPhaseDoc doc)
        {
            accounts.QBPhaseItems.Remove(doc);
        }

        /// <summary>
        /// Removes all <see cref="IQBAccountDoc" /> and <see cref="IQBPhaseDoc" /> from the given <see cref="IQBAccountsDoc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        public static void RemoveAll(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts)
        {
            // Only the two lists are cleared; SelectedPriceList and QBCompanyName stay.
            accounts.QBAccountItems.Clear();
            accounts.QBPhaseItems.Clear();
        }

        /// <summary>
        /// Gets an <see cref="IQBAccountDoc" /> from the given <see cref="IQBAccountsDoc" /> with the given <see cref="IQBAccountDoc.QBAccountDesc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        /// <param name="id">The <see cref="IQBAccountDoc.QBAccountDesc" />.</param>
        /// <param name="doc">The out value for the given <see cref="IQBAccountDoc.QBAccountDesc" />.</param>
        /// <returns>true if the operation was successfull, false otherwise.</returns>
        public static bool GetFromID(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, string id, out Jalterel.Core.Project.ProjDoc.IQBAccountDoc doc)
        {
            // QBAccountDesc acts as the key; the compare is ordinal and case-sensitive, and a null
            // id matches items whose description is null.
            doc = accounts.QBAccountItems.FirstOrDefault(child => child.QBAccountDesc == id);
            return doc != null;
        }

        /// <summary>
        /// Gets an <see cref="IQBPhaseDoc" /> from the given <see cref="IQBAccountsDoc" /> with the given <see cref="IQBPhaseDoc.QBAccountDesc" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        /// <param name="id">The <see cref="IQBPhaseDoc.QBAccountDesc" />.</param>
        /// <param name="doc">The out value for the given <see cref="IQBPhaseDoc.QBAccountDesc" />.</param>
        /// <returns>true if the operation was successfull, false otherwise.</returns>
        public static bool GetFromID(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, string id, out Jalterel.Core.Project.ProjDoc.IQBPhaseDoc doc)
        {
            // Phase lookups also key on QBAccountDesc, not PhaseID; use GetFromTypePhase to match
            // by phase.
            doc = accounts.QBPhaseItems.FirstOrDefault(child => child.QBAccountDesc == id);
            return doc != null;
        }

        /// <summary>
        /// Gets an <see cref="IQBAccountDoc" /> from the given <see cref="IQBAccountsDoc" /> with the given <see cref="QBLineTypeEnum" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        /// <param name="type">The <see cref="QBLineTypeEnum" />.</param>
        /// <param name="cat">The category string of the doc to find.</param>
        /// <param name="doc">The out value for the given <see cref="IQBAccountDoc.QBAccountDesc" />.</param>
        /// <returns>true if the operation was successfull, false otherwise.</returns>
        public static bool GetFromTypeCat(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, QBLineTypeEnum type, string cat, out Jalterel.Core.Project.ProjDoc.IQBAccountDoc doc)
        {
            // Both type and category must match; the first match in list order is returned.
            doc = accounts.QBAccountItems.FirstOrDefault(child => child.Type == type && child.Cat == cat);
            return doc != null;
        }

        /// <summary>
        /// Gets an <see cref="IQBPhaseDoc" /> from the given <see cref="IQBAccountsDoc" /> with the given <see cref="QBLineTypeEnum" />.
        /// </summary>
        /// <param name="accounts">The <see cref="IQBAccountsDoc" />.</param>
        /// <param name="type">The <see cref="QBLineTypeEnum" />.</param>
        /// <param name="phaseID">The PhaseID of the doc to find.</param>
        /// <param name="doc">The out value for the given <see cref="IQBPhaseDoc.QBAccountDesc" />.</param>
        /// <returns>true if the operation was successfull, false otherwise.</returns>
        public static bool GetFromTypePhase(this Jalterel.Core.Project.ProjDoc.IQBAccountsDoc accounts, QBLineTypeEnum type, int phaseID, out Jalterel.Core.Project.ProjDoc.IQBPhaseDoc doc)
        {
            // Both type and PhaseID must match.
            doc = accounts.QBPhaseItems.FirstOrDefault(child => child.Type == type && child.PhaseID == phaseID);
            return doc != null;
        }
    }
}
