/*
 * Mirrors two yes/no answers from an AdmDoc as nullable properties for editing. The constructor
 * runs Refresh to copy answered values in. SaveChanges writes each non-null value back and reports
 * whether either one differed from what the document held.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model.AdminInfo
{
    public class AdminInfoConstructionModel : IInspectionModel
    {
        private AdmDoc _adm;

        /// <summary>Nullable(bool). Null means the value has not been set.</summary>
        public bool? MayLastOver30Days { get; set; }


        /// <summary>Nullable(bool). Null means the value has not been set.</summary>
        public bool? MayInvolveOver500PersonDays { get; set; }


        public AdminInfoConstructionModel([NotNull] AdmDoc adm)
        {
            _adm = adm;
            Refresh();
        }

        /// <summary>
        /// Returns false only when no document is held. An unanswered question leaves its property
        /// at whatever value it already had, which starts as null.
        /// </summary>
        internal bool Refresh()
        {
            if (_adm != null)
            {
                if (_adm.GreaterThan30WorkingDaysAnswered)
                {
                    MayLastOver30Days = _adm.GreaterThan30WorkingDays;
                }

                if (_adm.GreaterThan500PersonDaysAnswered)
                {
                    MayInvolveOver500PersonDays = _adm.GreaterThan500PersonDays;
                }
                return true;
            }
            return false;
        }

        internal bool SaveChanges()
        {
            bool anyValueChanged = false;

            // Only a set property is written back; for example, MayLastOver30Days true over a
            // stored false writes true and makes the result true.
            if (MayLastOver30Days != null)
            {
                anyValueChanged = (_adm.GreaterThan30WorkingDays != (bool) MayLastOver30Days || MayLastOver30Days == null);
                _adm.GreaterThan30WorkingDays = (bool) MayLastOver30Days;
            }

            if (MayInvolveOver500PersonDays != null)
            {
                // The OR keeps a change found in the first block, so the result is true if either
                // value differed.
                anyValueChanged = (anyValueChanged || (_adm.GreaterThan500PersonDays != (bool) MayInvolveOver500PersonDays ||
                MayInvolveOver500PersonDays == null));
                _adm.GreaterThan500PersonDays = (bool) MayInvolveOver500PersonDays;
            }

            return anyValueChanged;
        }
    }
}
