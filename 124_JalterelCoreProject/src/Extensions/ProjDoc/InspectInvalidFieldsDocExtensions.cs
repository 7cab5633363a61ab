/*
 * Maintains a list of invalid-field records. CopyTo rebuilds the destination list from new
 * CreateItem copies, and RemovedInvalidFieldByField deletes every record with a given field code.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectInvalidFieldsDocExtensions
    {
        public static void CopyTo(this IInspectInvalidFieldsDoc source, IInspectInvalidFieldsDoc dest)
        {
            dest.Items.Clear ();

            foreach (IInspectInvalidFieldDoc doc in source.Items)
            {
                IInspectInvalidFieldDoc destDoc = dest.CreateItem ();
                doc.CopyTo (destDoc);
                dest.Items.Add (destDoc);
            }
        }

		public static void RemovedInvalidFieldByField(this IInspectInvalidFieldsDoc self, int requiredFieldEnum)
		{
			var removingInvalidFieldItems = self.Items.Where (x => x.InvalidField == requiredFieldEnum);

			// ToList runs the lazy query first, so removing items does not disturb the
			// enumeration. Every matching record is removed, not just the first.
			foreach (var item in removingInvalidFieldItems.ToList ())
				self.Items.Remove (item);
		}
    }
}
