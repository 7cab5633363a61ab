/*
 * Finds inspection rooms by RoomId and reads or writes the ignored-violation explanation on a
 * room's first unresolved violation for a rule. The groupId arguments are matched against RoomId.
 * A missing room or violation makes the setter do nothing and the getter return an empty string.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectEstimateDocExtensions
    {
        public static bool GetRoomFromId(this IInspectEstimateDoc self, int roomId, out IInspectRoomDoc doc)
        {
            doc = self.Items.FirstOrDefault(x => x.RoomId == roomId);
            return doc != null;
        }

        public static void SetExplanationInViolation(this IInspectEstimateDoc self, int groupId, string ruleName, string ignoredExplanation)
        {
            IInspectRoomDoc roomDoc;

            if (!self.GetRoomFromId(groupId, out roomDoc))
            {
                return;
            }

            IInspectViolationDoc violationDoc;

            if (roomDoc.GetUnresolvedViolationFromId(ruleName, out violationDoc))
            {
                violationDoc.IgnoredExplanationViolationLevel = ignoredExplanation;
            }
        }

        public static string GetExplanationFromViolation(this IInspectEstimateDoc self, int groupId, string ruleName)
        {
            IInspectRoomDoc roomDoc;
            IInspectViolationDoc violationDoc;

            // Short-circuiting means violationDoc is read only after both lookups succeed, and an
            // empty explanation also yields string.Empty.
            if (self.GetRoomFromId(groupId, out roomDoc)
                && roomDoc.GetUnresolvedViolationFromId(ruleName, out violationDoc)
                && violationDoc.IgnoredExplanationViolationLevel.Length > 0)
            {
                return violationDoc.IgnoredExplanationViolationLevel;
            }

            return string.Empty;
        }

        /// <summary>
        /// Pre-increment stores and returns the new value: a LastViolationId of 5 becomes 6, and 6
        /// is returned.
        /// </summary>
        public static int GetNextAvailViolationId(this IInspectEstimateDoc self)
        {
            return ++self.LastViolationId;
        }
    }
}
