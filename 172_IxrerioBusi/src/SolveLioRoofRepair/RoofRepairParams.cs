/*
 * Immutable, validated parameter set made of three non-empty codes and an integer value. Instances
 * come only from Create, which returns a failed Result instead of throwing. SetCat and SetSel
 * build a new instance through Create and leave the original untouched.
 */
using Core.Sys;

namespace Ixrerio.Busi.SolveLioRoofRepair
{
    public class RoofRepairParams
    {
        private readonly string _cat;
        private readonly string _sel;
        private readonly string _act;
        private readonly int _value;

        public string Cat => _cat;
        public string Sel => _sel;
        public string Act => _act;
        public int Value => _value;

        private RoofRepairParams(string cat, string sel, string act, int value)
        {
            _cat = cat;
            _sel = sel;
            _act = act;
            _value = value;
        }

        public Result<RoofRepairParams> SetCat(string proposedCat)
        {
            return Create(proposedCat, _sel, _act, _value);
        }

        public Result<RoofRepairParams> SetSel(string proposedSel)
        {
            return Create(_cat, proposedSel, _act, _value);
        }

        public static Result<RoofRepairParams> Create(string cat, string sel, string act, int value)
        {
            // Checks run in the order cat, sel, act, so only the first empty one is reported;
            // value is not checked at all.
            if (string.IsNullOrEmpty(cat)) return Result<RoofRepairParams>.Fail(@"cat cannot be empty");
            if (string.IsNullOrEmpty(sel)) return Result<RoofRepairParams>.Fail(@"sel cannot be empty");
            if (string.IsNullOrEmpty(act)) return Result<RoofRepairParams>.Fail(@"act cannot be empty");

            return Result<RoofRepairParams>.OK(new RoofRepairParams(cat, sel, act, value));
        }

        /// <summary>
        /// Curried form: Create("RFG", "220S", "&amp;")(75) gives the same Result as the
        /// four-argument call, which lets callers supply the value last.
        /// </summary>
        public static System.Func<int, Result<RoofRepairParams>> Create(string cat, string sel, string act)
        {
            return value => Create(cat, sel, act, value);
        }
    }
}
