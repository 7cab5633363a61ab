/*
 * Tracks a total license count split into assigned and unassigned parts, with a flag on each part
 * marking it as a guess. The constructors, AddToTotal and SetAssigned move unassigned by the same
 * amount that total or assigned changes. When a side becomes unlimited, the derived side is set to
 * unlimited and flagged as a guess. The Assigned and Unassigned getters report a guessed part as
 * unlimited while the total is unlimited. Serialize and Deserialize store all five fields as one
 * pipe-separated string.
 */
using System;

using Core.Sys;

namespace Core.Data
{
    public class LicenseCounts
    {
        const char SEPARATOR = '|';

        LicenseCount _total = LicenseCount.Zero;
        LicenseCount _assigned = LicenseCount.Zero;
        LicenseCount _unassigned = LicenseCount.Zero;

        /// <summary>
        /// A flag is set when its part was derived rather than given; IsDifferent and Serialize
        /// both include these flags.
        /// </summary>
        bool _assignedIsGuess;
        bool _unassignedIsGuess;

        public LicenseCounts()
        {
        }

        /// <summary>
        /// Every license starts unassigned: a total of 5 gives assigned 0 and unassigned 5, and
        /// neither is a guess.
        /// </summary>
        public LicenseCounts(LicenseCount total)
        {
            _total = total;
            SetUnassignedDirect(total, false);
            SetAssignedDirect(LicenseCount.Zero, false);
        }

        /// <summary>
        /// Total is derived as assigned plus unassigned, so 2 and 3 give 5. An unlimited assigned
        /// count makes unassigned an unlimited guess, and the total becomes unlimited.
        /// </summary>
        public LicenseCounts(LicenseCount assigned, LicenseCount unassigned)
        {
            SetAssignedDirect(assigned, false);
            if (Assigned.IsUnlimited)
            {
                SetUnassignedDirect(LicenseCount.Unlimited, true);
            }
            else
            {
                SetUnassignedDirect(unassigned, false);
            }
            _total = Assigned.Add(Unassigned);
        }

        public LicenseCounts(LicenseCounts peer)
        {
            _total = peer._total;
            _assigned = peer._assigned;
            _unassigned = peer._unassigned;
            _assignedIsGuess = peer._assignedIsGuess;
            _unassignedIsGuess = peer._unassignedIsGuess;
        }

        public LicenseCount Total { get { return _total; } }

        /// <summary>
        /// A guessed value is returned as stored while the total is finite. Once the total is
        /// unlimited, a guess is reported as unlimited whatever is stored; Unassigned below follows
        /// the same rule.
        /// </summary>
        public LicenseCount Assigned
        {
            get
            {
                if (!_assignedIsGuess)
                {
                    return _assigned;
                }
                if (!_total.IsUnlimited)
                {
                    return _assigned;
                }
                return LicenseCount.Unlimited;
            }
        }

        public LicenseCount Unassigned
        {
            get
            {
                if (!_unassignedIsGuess)
                {
                    return _unassigned;
                }
                if (!_total.IsUnlimited)
                {
                    return _unassigned;
                }
                return LicenseCount.Unlimited;
            }
        }

        void SetAssignedDirect(LicenseCount licenses, bool isGuess)
        {
            _assigned = licenses;
            _assignedIsGuess = isGuess;
        }

        void SetUnassignedDirect(LicenseCount licenses, bool isGuess)
        {
            _unassigned = licenses;
            _unassignedIsGuess = isGuess;
        }

        /// <summary>
        /// Zero, or a total that is already unlimited, changes nothing. Adding unlimited makes
        /// total and unassigned unlimited and marks unassigned as a guess. Otherwise both grow by
        /// the same amount, keeping the existing guess flag: total 5 and unassigned 2, plus 3,
        /// become 8 and 5.
        /// </summary>
        public void AddToTotal(LicenseCount licenses)
        {
            if (licenses.IsZero)
            {
                return;
            }
            if (_total.IsUnlimited)
            {
                return;
            }
            if (licenses.IsUnlimited)
            {
                _total = LicenseCount.Unlimited;
                SetUnassignedDirect(LicenseCount.Unlimited, true);
                return;
            }
            _total = _total.Add(licenses);
            SetUnassignedDirect(_unassigned.Add(licenses), _unassignedIsGuess);
        }

        /// <summary>
        /// The request is clamped to the total first, so asking for 12 of 10 assigns 10. An equal
        /// value only clears the guess flag. Otherwise unassigned absorbs the difference: with
        /// total 10, assigned 6 and unassigned 4, setting 2 gives unassigned 8, and setting 9 gives
        /// unassigned 1.
        /// </summary>
        public void SetAssigned(LicenseCount licenses)
        {
            if (licenses.Compare(_total) > 0)
            {
                licenses = _total;
            }

            int comparison = _assigned.Compare(licenses);
            if (comparison == 0)
            {
                _assignedIsGuess = false;
                return;
            }

            if (comparison > 0)
            {
                // Assigned was greater than parameter.
                if (_assigned.IsUnlimited)
                {
                    // Assigned was unlimited. Parameter is definitely less than that.
                    SetAssignedDirect(licenses, false);
                    // This runs after _assigned was replaced, so it yields total minus the new
                    // count. Total 10 with a new assigned count of 4 gives unassigned 6, marked as
                    // a guess.
                    SetUnassignedDirect(_total.Remove(_assigned), true);

                }
                else
                {
                    LicenseCount newUnassigned = _assigned.Remove(licenses);
                    SetAssignedDirect(licenses, false);
                    SetUnassignedDirect(_unassigned.Add(newUnassigned), _unassignedIsGuess);
                }
            }
            else
            {
                // Assigned was less than parameter.
                if (licenses.IsUnlimited)
                {
                    SetAssignedDirect(licenses, false);
                    // An unlimited assignment makes unassigned an unlimited guess as well.
                    SetUnassignedDirect(LicenseCount.Unlimited, true);
                }
                else
                {
                    // Parameter is a numeric count.
                    LicenseCount additional = licenses.Remove(_assigned);
                    SetAssignedDirect(licenses, false);
                    // Remove saturates, so if unassigned held less than the increase it drops to
                    // zero instead of going negative.
                    SetUnassignedDirect(_unassigned.Remove(additional), _unassignedIsGuess);
                }
            }
        }

        /// <summary>
        /// Compares the raw fields, not the getters, so two objects that report the same Assigned
        /// but store different guessed values still count as different.
        /// </summary>
        public static bool IsDifferent(LicenseCounts a, LicenseCounts b)
        {
            if (a == null || b == null)
            {
                return a != b;
            }
            if (LicenseCount.IsDifferent(a._total, b._total)) { return true; }
            if (LicenseCount.IsDifferent(a._assigned, b._assigned)) { return true; }
            if (LicenseCount.IsDifferent(a._unassigned, b._unassigned)) { return true; }
            if (a._assignedIsGuess != b._assignedIsGuess) { return true; }
            if (a._unassignedIsGuess != b._unassignedIsGuess) { return true; }
            return false;
        }

        [NotNull]
        public static string Serialize(LicenseCounts obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            // Produces total|assigned|unassigned|assignedIsGuess|unassignedIsGuess, for example
            // 10|6|4|False|False. The booleans are in bool.ToString form, which bool.TryParse
            // reads back.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                LicenseCount.Serialize(obj._total), SEPARATOR,
                LicenseCount.Serialize(obj._assigned), SEPARATOR,
                LicenseCount.Serialize(obj._unassigned), SEPARATOR,
                obj._assignedIsGuess, SEPARATOR,
                obj._unassignedIsGuess);
        }

        [CanBeNull]
        public static LicenseCounts Deserialize(string serialized)
        {
            if (string.IsNullOrEmpty(serialized))
            {
                return null;
            }
            string[] items = serialized.Split(new char[] { SEPARATOR });
            // Anything other than exactly five fields gives null, and so does a guess flag that
            // will not parse.
            if (items.Length != 5)
            {
                return null;
            }
            bool assignedGuess;
            if (!bool.TryParse(items[3], out assignedGuess))
            {
                return null;
            }
            bool unassignedGuess;
            if (!bool.TryParse(items[4], out unassignedGuess))
            {
                return null;
            }
            // Count fields go through LicenseCount.Deserialize, so a non-numeric field becomes a
            // null count instead of failing the whole parse. The object initializer sets fields
            // directly and skips the derivations the constructors perform.
            LicenseCounts obj = new LicenseCounts()
            {
                _total = LicenseCount.Deserialize(items[0]),
                _assigned = LicenseCount.Deserialize(items[1]),
                _unassigned = LicenseCount.Deserialize(items[2]),
                _assignedIsGuess = assignedGuess,
                _unassignedIsGuess = unassignedGuess,
            };
            return obj;
        }
    }
}
