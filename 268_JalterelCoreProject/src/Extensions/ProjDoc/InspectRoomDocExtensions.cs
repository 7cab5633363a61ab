/*
 * Finds a room's first unresolved violation whose RuleName matches; resolved violations for that
 * rule are skipped, and the bool tells whether one was found.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectRoomDocExtensions
    {
        public static bool GetUnresolvedViolationFromId(this IInspectRoomDoc self, string ruleName, out IInspectViolationDoc violation)
        {
            violation = self.Items.FirstOrDefault(x => !x.IsResolved && x.RuleName == ruleName);
            return violation != null;
        }
    }
}
