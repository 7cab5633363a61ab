/*
 * Works with an inspection estimate made of rooms, each of which holds violations. CopyTo
 * deep-copies the rooms through CreateItem. The explanation helpers find a room by id, then its
 * first unresolved violation by rule name, and read or set that violation's ignored explanation.
 * CompileInspectionLevelExplanationFromViolationExplanations gathers those explanations into the
 * estimate's IgnoredExplanation. GetNextAvailViolationId hands out ids by increasing
 * LastViolationId.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectEstimateDocExtensions
    {
        public static void CopyTo(this IInspectEstimateDoc source, IInspectEstimateDoc dest)
        {
            dest.IgnoredExplanation = source.IgnoredExplanation;
            // LastViolationId is copied so that the destination continues numbering from the same
            // point through GetNextAvailViolationId.
            dest.LastViolationId = source.LastViolationId;

            dest.Items.Clear ();

            foreach (IInspectRoomDoc doc in source.Items)
            {
                IInspectRoomDoc destDoc = dest.CreateItem ();
                doc.CopyTo (destDoc);
                dest.Items.Add (destDoc);
            }
        }

		public static bool GetRoomFromId(this IInspectEstimateDoc self, int roomId, out IInspectRoomDoc doc)
		{
			doc = self.Items.FirstOrDefault (x => x.RoomId == roomId);
			return doc != null;
		}

		/// <summary>
		/// groupId is matched against RoomId. The method does nothing if the room is unknown or has
		/// no unresolved violation with that rule name.
		/// </summary>
		public static void SetExplanationInViolation(this IInspectEstimateDoc self, int groupId, string ruleName, string ignoredExplanation)
		{
			IInspectRoomDoc roomDoc;

			if (!self.GetRoomFromId (groupId, out roomDoc))
				return;

			IInspectViolationDoc violation;

			if (roomDoc.GetUnresolvedViolationFromId (ruleName, out violation))
				violation.IgnoredExplanationViolationLevel = ignoredExplanation;
		}

		// Parses through all the violations in estimate and grabs estimate-level's explanations from
		// violation-level's explanations.
		public static void CompileInspectionLevelExplanationFromViolationExplanations(this IInspectEstimateDoc self)
		{	
			string combinedExplanations = "";

			foreach (IInspectRoomDoc room in self.Items)
			{
				foreach (IInspectViolationDoc violation in room.Items)
				{
					// Resolved violations have any explanation cleared and never add to the
					// combined text.
					if (violation.IsResolved)
					{
						if (!string.IsNullOrEmpty (violation.IgnoredExplanationViolationLevel))
							violation.IgnoredExplanationViolationLevel = "";
					}
					else if (!string.IsNullOrEmpty (violation.IgnoredExplanationViolationLevel) && !combinedExplanations.Contains (violation.IgnoredExplanationViolationLevel))
					{
						// Explanations are joined with "||", and one already contained in the text
						// built so far is skipped. For example, unresolved explanations "A", "B",
						// "A" give "A||B".
						if (combinedExplanations.Length > 0)
							combinedExplanations += "||";
						combinedExplanations += violation.IgnoredExplanationViolationLevel;
					}
				}
			}

			// The estimate-level explanation is overwritten on every call. It becomes empty when
			// no unresolved violation has an explanation.
			self.IgnoredExplanation = combinedExplanations;
		}

		public static string GetExplanationFromViolation(this IInspectEstimateDoc self, int groupId, string ruleName)
		{
			IInspectRoomDoc roomDoc;
			IInspectViolationDoc violation;
			// Returns an empty string, never null, when the room or unresolved violation is
			// missing or its explanation is empty.
			if (self.GetRoomFromId(groupId, out roomDoc) && roomDoc.GetUnresolvedViolationFromId(ruleName, out violation) && (violation.IgnoredExplanationViolationLevel.Length > 0))
				return violation.IgnoredExplanationViolationLevel;

			return string.Empty;
		}

		public static bool ViolationHasExplanation(this IInspectEstimateDoc self, int grpId, string ruleName)
		{
			return (!string.IsNullOrEmpty(self.GetExplanationFromViolation(grpId, ruleName)));
		}

		/// <summary>
		/// The pre-increment both stores and returns the new id. For example, a LastViolationId of
		/// 5 returns 6 and leaves 6 stored.
		/// </summary>
		public static int GetNextAvailViolationId(this IInspectEstimateDoc self)
		{
			return ++self.LastViolationId;
		}
    }
}
