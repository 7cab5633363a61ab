/*
 * Keeps a set of identifier names and produces unique ones for groups, reference points and
 * reference lines. GetNamesIn rebuilds the set from a group and renames duplicates as it goes.
 * Uniquify derives a free name by stripping trailing digits and appending a counter, and IsValid
 * applies the shared text validator plus a letter-first rule. _highestUsed remembers the last
 * counter per base name and is not cleared by Clear or GetNamesIn, so numbering resumes from
 * there.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    [Serializable]
    public class Namespace {
        public Namespace() {
            // Validation is on by default; SetValidation(false) lets Add and Uniquify accept names
            // that IsValid would reject.
            _useValidation = true;
        }
        public static readonly SketchTextValidator Validator = new SketchTextValidator(
            1, 12,
            true, //leading digit not allowed
            true, //empty space not allowed
            "_" //valid special is
            );

        public static bool IsValid(string name) {
            if (Validator.ValidateText(name).IsError()) {
                return false;
            }
            // Beyond the validator's checks, this also rejects an empty name and any name that
            // does not start with a letter.
            if (name.Length == 0 || !(Char.IsLetter(name[0]))) {
                return false;
            }
            return true;
        }
        public bool Contains(string name) {
            if (name == null) {
                return false;
            }
            return _names.Contains(name);
        }
        public void Clear() {
            _names.Clear();
        }
        public void GetNamesIn(Group group, SktID ignore) {
            GetNamesIn(group, ignore, true);
        }

        public void GetNamesIn(Group group, SktID ignore, bool checkCode) {
            Dimensioneds dimensioneds = new Dimensioneds();
            // The set is rebuilt from scratch, starting with the group's own code or name, so each
            // item is checked against the group and the items before it.
            _names.Clear();
            AddNameNullCheck(checkCode ? group.Code : group.Name);
            group.GetAllDimensioned(dimensioneds);
            for (int i = 0; i < dimensioneds.Count; i++) {
                Dimensioned dimensioned = dimensioneds[i];
                bool isGroup = dimensioned.IsA(TypeID.Group);
                if (isGroup || dimensioned.IsA(TypeID.RefPoint) || dimensioned.IsA(TypeID.RefLine)) {
                    if (dimensioned.ID != ignore) {
                        string name = checkCode ? dimensioned.Code : dimensioned.Name;
                        if (Contains(name)) {
                            // Duplicate levels directly under a document keep their name. Any
                            // other duplicate is renamed and written back to the code or name
                            // property that was checked.
                            if (!group.IsA(TypeID.Document) || !dimensioned.IsA(TypeID.Level)) {
                                Uniquify(ref name);
                                if (checkCode) {
                                    dimensioned.Code = name;
                                } else {
                                    dimensioned.Name = name;
                                }
                                if (isGroup && !dimensioned.IsSubGroup()) {
                                    ((Group)dimensioned).UpdateGrouping(false);    //all identifiers of type group are groups, so this works
                                }
                            }
                        }
                        // The possibly renamed name is added so that later items in the loop
                        // cannot take it.
                        AddNameNullCheck(name);
                    }
                }
            }
        }
        public bool Add(string name) {
            if (name == null || (_useValidation && !IsValid(name))) {
                return false;
            }
            AddNameNullCheck(name);
            return true;
        }
        private void AddNameNullCheck(string name) {
            if (name != null) {
                _names.Add(name);
            }
        }
        public void Remove(string name) {
            if (name != null) {
                _names.Remove(name);
            }
        }
        public bool Uniquify(ref string name) {
            return Uniquify(ref name, 12);
        }
        public bool Uniquify(ref string name, int maxGroupNameLen) {
            if (_useValidation && !IsValid(name)) {
                return false;
            }

            if (!Contains(name)) {
                return true;
            }

            string baseName;
            // Trailing digits are stripped to get the base; for example, Wall12 gives Wall. The
            // scan stops at index 0, so the first character is kept even if it is a digit.
            int index = name.Length - 1;
            if (index > 0 && Char.IsDigit(name[index])) {
                do {
                    --index;
                } while (index > 0 && Char.IsDigit(name[index]));
                ++index;
                baseName = name.Substring(0, index);
            } else {
                baseName = name;
            }

            // Numbering resumes after the highest suffix this instance handed out for the base,
            // not from the digits that were stripped.
            if (!_highestUsed.TryGetValue(baseName, out index)) {
                index = 0;
            }

            string newNameString;
            do {
                index++;
                if (index > MAX_UNIQUIFY_ATTEMPTS) {
                    return false;
                }
                newNameString = baseName + index.ToString();
                if (newNameString.Length > maxGroupNameLen) {
                    // If base plus suffix exceeds maxGroupNameLen, the base is cut from its end.
                    // For example, with a limit of 12, base LongGroupNam and index 1 give
                    // LongGroupNa1.
                    baseName = baseName.Substring(0, baseName.Length - (newNameString.Length - maxGroupNameLen));
                    newNameString = baseName + index.ToString();
                }
            } while (Contains(newNameString));

            // The counter is stored under the possibly shortened base. The new name is not added
            // to the set, so callers must add it themselves.
            _highestUsed[baseName] = index;
            name = newNameString;
            return true;
        }
        public void SetValidation(bool validate) {
            _useValidation = validate;
        }

        private HashSet<string> _names = new HashSet<string>();
        private Dictionary<string, int> _highestUsed = new Dictionary<string, int>();

        private const int MAX_UNIQUIFY_ATTEMPTS = 1000000;

        bool _useValidation;
    }
}
