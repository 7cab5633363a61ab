/*
 * Copies an inspection room's id, description and violations into another room. It also finds a
 * room's first unresolved violation by rule name, which the estimate-level explanation helpers
 * rely on.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectRoomDocExtensions
    {
        public static void CopyTo(this IInspectRoomDoc source, IInspectRoomDoc dest)
        {
            dest.RoomId = source.RoomId;
            dest.RoomDesc = source.RoomDesc;

            dest.Items.Clear ();

            foreach (IInspectViolationDoc doc in source.Items)
            {
                IInspectViolationDoc destDoc = dest.CreateItem ();
                doc.CopyTo (destDoc);
                dest.Items.Add (destDoc);
            }
        }

		public static bool GetUnresolvedViolationFromId(this IInspectRoomDoc self, string ruleName, out IInspectViolationDoc violation)
		{
			// Resolved violations are ignored. Rule names are compared with ==, so the match is
			// case-sensitive.
			violation = self.Items.FirstOrDefault (x => !x.IsResolved && x.RuleName == ruleName);
			return violation != null;
		}
    }
}
