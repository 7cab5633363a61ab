/*
 * Keeps exception-item children sorted by ordinal Name. Add walks the children with one reused
 * cursor, inserts before the first larger name, and rejects an equal name with a
 * DuplicateException that suggests a free name.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.PLDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ExceptionItemsListDoc : ProjPLShared.ExceptionItemsListDoc
    {
        public ExceptionItemsListDoc()
        {
        }

        public ExceptionItemsListDoc(ExceptionItemsListDoc peer)
            : base(peer)
        {
        }

        public ExceptionItemsListDoc(XactDoc parent)
            : base(parent)
        {
        }

        public void Add(ProjPLShared.ExceptionItemsDoc ExceptionItemsDoc)
        {
            var tmp = new ProjPLShared.ExceptionItemsDoc();
            var name1 = ExceptionItemsDoc.Name;

            if (GetFirstChild(tmp))
            {
                do
                {
                    var name2 = tmp.Name;

                    // An equal name is never added. The exception also carries the first unused
                    // name, taken from GetNextAvailExceptionName.
                    if (name2 == name1)
                    {
                        var name3 = GetNextAvailExceptionName(name1);

                        throw new DuplicateException("", name1, name3,
                            DuplicateException.DuplicateType.ExceptionItem);
                    }
                    // The first child that sorts after the new name marks its slot: with children
                    // A and C, adding B passes A and goes in before C.
                    if (string.CompareOrdinal(name2, name1) > 0)
                    {
                        AddChildBefore(tmp, ExceptionItemsDoc);
                        return;
                    }
                } while (GetNextChild(tmp, tmp));
            }

            // Reached on an empty list or when every existing name sorts before the new one.
            AppendChild(ExceptionItemsDoc);
        }

        public string GetNextAvailExceptionName(string name)
        {
            // Starts at the given name itself, so an unused name comes back unchanged. Otherwise
            // the name is stepped by IncrementCode until Get finds no child with it.
            string availCode;

            // Keep incrementing the value until we find an id that isn't in use

            for (availCode = name; Get(availCode, out ProjPLShared.ExceptionItemsDoc _); SysString.IncrementCode(ref availCode, KeyTypeCodes.EXTENSION_MISC_ID))
            {

            }

            return availCode;
        }

        public void RawRemove(ProjPLShared.ExceptionItemsDoc doc)
        {
            RemoveChild(doc, null);
        }
    }
}
