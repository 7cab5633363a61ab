/*
 * Copies the details of a 48-hour inspection from one doc to another by direct property
 * assignment. These cover crew dispatch time, emergency services, damage cause, the structural,
 * contents and pre-existing damage fields, quantum and comments.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class Forty8HrInspectionExtensions
    {
        #region instance methods

        /// <summary>
        /// Copies Forty8HrInspection information from one Forty8HrInspection to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IForty8HrInspection source, IForty8HrInspection dest)
        {
            // Nothing on dest is cleared first; only these eight properties are overwritten.
            dest.DateTimeEmCrewDispatched = source.DateTimeEmCrewDispatched;
            dest.EmergencyServices = source.EmergencyServices;
            dest.CauseOfDamage = source.CauseOfDamage;
            dest.StructuralDamage = source.StructuralDamage;
            dest.ContentsDamage = source.ContentsDamage;
            dest.PreExistingDamage = source.PreExistingDamage;
            dest.Quantum = source.Quantum;
            dest.AdditionalComments = source.AdditionalComments;
        }

        #endregion instance methods
    }
}
