/*
 * Holds exception children in ascending ordinal order of Name. Add scans them with a single cursor
 * refilled by GetFirstChild and GetNextChild, and places the new child before the first larger
 * name. A name that is already present throws instead, naming an unused alternative.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.PLDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ExceptionsListDoc : ProjPLShared.ExceptionsListDoc
    {
        public ExceptionsListDoc()
        {
        }

        public ExceptionsListDoc(ExceptionsListDoc peer)
            : base(peer)
        {
        }

        public ExceptionsListDoc(XactDoc parent)
            : base(parent)
        {
        }
        public void Add(ProjPLShared.ExceptionsDoc exceptionsDoc)
        {
            var tmp = new ProjPLShared.ExceptionsDoc();
            var name1 = exceptionsDoc.Name;

            if (GetFirstChild(tmp))
            {
                do
                {
                    var name2 = tmp.Name;

                    // A duplicate throws rather than being added, and the next free name from
                    // GetNextAvailExceptionName goes into the exception.
                    if (name2 == name1)
                    {
                        var name3 = GetNextAvailExceptionName(name1);

                        throw new DuplicateException("", name1, name3,
                            DuplicateException.DuplicateType.Exception);
                    }
                    // Ordinal comparison fixes the sort rule. Inserting ahead of the first greater
                    // name keeps the whole list ordered.
                    if (string.CompareOrdinal(name2, name1) > 0)
                    {
                        AddChildBefore(tmp, exceptionsDoc);
                        return;
                    }
                } while (GetNextChild(tmp, tmp));
            }

            // Appending is correct only because the scan found no larger name, or no children at
            // all.
            AppendChild(exceptionsDoc);
        }

        public string GetNextAvailExceptionName(string name)
        {
            // The loop body is empty: the condition and the increment step do the work. The loop
            // stops on the first code for which Get reports no matching child.
            string availCode;

            // Keep incrementing the value until we find an id that isn't in use

            for (availCode = name; Get(availCode, out ProjPLShared.ExceptionsDoc _); SysString.IncrementCode(ref availCode, KeyTypeCodes.EXTENSION_MISC_ID))
            {

            }

            return availCode;
        }

        public void RawRemove(ProjPLShared.ExceptionsDoc doc)
        {
            RemoveChild(doc, null);
        }
    }
}
