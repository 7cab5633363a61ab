/*
 * Keeps a collection of insured docs where names are unique regardless of case. CopyTo rebuilds
 * the destination from new items made by CreateItem, Add replaces any same-named entry, and Get
 * and Remove find an entry by upper-cased name.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ISOInsuredsDocExtensions
    {
        public static void CopyTo(this IISOInsuredsDoc source, IISOInsuredsDoc dest)
        {
            // Clearing first makes the destination an exact copy, with no leftover entries.
            dest.Items.Clear ();

            foreach (IISOInsuredDoc doc in source.Items)
            {
                IISOInsuredDoc destDoc = dest.CreateItem ();
                doc.CopyTo (destDoc);
                dest.Items.Add (destDoc);
            }
        }

		public static void Add(this IISOInsuredsDoc self, IISOInsuredDoc insuredDoc)
		{
			// Always need to have uniquely-named IsoInsuredDocs, case-insensitive
			string name = insuredDoc.Name.ToUpper ();
			// ToList takes a snapshot of the matches, so removing them does not change the
			// sequence being looped over. For example, adding "smith" removes an existing "Smith".
			foreach (var item in self.Items.Where(item => item.Name.ToUpper () == name).ToList ())
			{
				self.Items.Remove (item);
			}

			self.Items.Add (insuredDoc);
		}

		public static void Remove(this IISOInsuredsDoc self, string name)
		{
			IISOInsuredDoc doc;
			if (self.Get (name, out doc))
				self.Items.Remove(doc);
		}

		public static bool Get(this IISOInsuredsDoc self, string name, out IISOInsuredDoc doc)
		{
			string upperName = name.ToUpper ();
			// Only the first match is returned, so Remove deletes at most one entry.
			doc = self.Items.FirstOrDefault (x => x.Name.ToUpper () == upperName);

			return doc != null;
		}
    }
}
