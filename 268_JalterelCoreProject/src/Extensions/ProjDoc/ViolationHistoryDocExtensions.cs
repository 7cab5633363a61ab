/*
 * Reads and edits bypass notes on violation results in a two-level history: rooms are found by
 * RoomId, and each room holds results found by RuleId. The setter and the getter both go through
 * GetRoomFromId and then GetUnresolvedViolationFromId. As a result, only the first unresolved
 * result for a rule in the first matching room is ever read or changed.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {

    public static class ViolationHistoryDocExtensions {

        #region Methods / Functions
        #region Extension Methods
        /// <summary>
        /// Returns false, with doc null, when no room has the id; if several rooms share the id,
        /// the first one wins.
        /// </summary>
        public static bool GetRoomFromId(this IViolationHistoryDoc self, int roomId, out IViolationHistoryRoomDoc doc) {
            doc = self.Items.FirstOrDefault(x => x.RoomId == roomId);

            return doc != null;
        }

        /// <summary>
        /// groupId is matched against RoomId. A missing room, or no unresolved violation for
        /// ruleId, makes this a silent no-op. Resolved results with that RuleId are never changed.
        /// </summary>
        public static void SetRuleBypassNote(this IViolationHistoryDoc self, int groupId, string ruleId, string ignoredExplanation) {
            IViolationHistoryRoomDoc roomDoc;

            if (self.GetRoomFromId(groupId, out roomDoc) == false) {
                return;
            }

            IViolationHistoryResultDoc violation;

            if (roomDoc.GetUnresolvedViolationFromId(ruleId, out violation)) {
                violation.BypassNote = ignoredExplanation;
            }
        }

        /// <summary>
        /// Returns string.Empty when the room or the unresolved violation is missing, so callers
        /// cannot tell that case apart from an empty note.
        /// </summary>
        public static string GetRuleBypassNote(this IViolationHistoryDoc self, int groupId, string ruleId) {
            IViolationHistoryRoomDoc groupDoc;
            IViolationHistoryResultDoc violation;

            if (self.GetRoomFromId(groupId, out groupDoc) && groupDoc.GetUnresolvedViolationFromId(ruleId, out violation)) {
                return violation.BypassNote;
            }

            return string.Empty;
        }
        #endregion

        #endregion
    }

    public static class ViolationHistoryRoomDocExtensions {

        #region Methods / Functions
        #region Extension Methods
        /// <summary>
        /// Skips results whose IsResolved is true. When no unresolved result has that RuleId,
        /// violation is null and the method returns false.
        /// </summary>
        public static bool GetUnresolvedViolationFromId(this IViolationHistoryRoomDoc self, string ruleId, out IViolationHistoryResultDoc violation) {
            violation = self.Items.FirstOrDefault(x => x.IsResolved == false && x.RuleId == ruleId);

            return violation != null;
        }
        #endregion
        #endregion
    }
}
