/*
 * Holds a list of company entries under one element and exposes their names in document order and
 * their count. Walking the entries uses the base container's first/next cursor.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement(ExcludeFromSchema = true)]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class QBCompaniesDoc : XactDocContainer<QBCompanyDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QBCompanies");

        public QBCompaniesDoc() : base(TAG_NAME) { }
        public QBCompaniesDoc(QBCompaniesDoc peer) : base(peer) { }
        public QBCompaniesDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign(QBCompaniesDoc peer) { base.Assign(peer); }

        /// <summary>
        /// Starts at the first child and advances the same variable with GetNext until it returns
        /// false, adding each Name in document order. With no children the list comes back empty.
        /// </summary>
        public List<string> GetAllNames()
        {
            List<string> names = new List<string>();
            QBCompanyDoc company;
            if (GetFirst(out company))
            {
                do
                {
                    names.Add(company.Name);
                } while (GetNext(ref company));
            }
            return names;
        }

        public int GetCount() { return GetChildCount(); }
    }
}
