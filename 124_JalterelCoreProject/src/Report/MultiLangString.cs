/*
 * Stores text in several cultures inside one encoded string. The English text comes first, then
 * each other culture follows as a '|culture,text' segment, with any literal '|' in text doubled to
 * '||'. The static GetString, SetString and RemoveString work on that raw string by scanning for
 * lone separators with FindNextSeparator, and the instance methods apply them to _data. SetString
 * removes an existing entry first, so repeated calls replace a culture's text rather than add a
 * second copy.
 */
using System;
namespace Jalterel.Core.Project.Report {
    public class MultiLangString : IEquatable<MultiLangString> {
        public MultiLangString() { _data = ""; }

        public MultiLangString(MultiLangString mls) { _data = mls._data; }

        public MultiLangString(string str) { _data = str; }

        public string GetString(string cultureName) {
            return GetString(this._data, cultureName);
        }

        /// <summary>
        /// Removing English from a string with no other cultures yields null, so the field is reset
        /// to empty to keep later scans and ToString working.
        /// </summary>
        public void RemoveString(string cultureName) {
            RemoveString(ref this._data, cultureName);
            if (this._data == null) {
                this._data = "";
            }
        }

        public void SetString(string cultureName, string text) {
            SetString(ref this._data, cultureName, text);
        }

        public override string ToString() { return _data; }

        /// <summary>
        /// A non-MultiLangString argument makes the cast throw, which the catch turns into false.
        /// Equal means identical encoded text, so the same translations in a different order are
        /// not equal.
        /// </summary>
        public override bool Equals(object obj) {
            try {
                if (obj == null) {
                    return false;
                }
                MultiLangString mls = (MultiLangString)obj;
                return mls._data == this._data;
            } catch {
                return false;
            }
        }

        public bool Equals(MultiLangString peer) {
            if (peer == (MultiLangString)null) {
                return false;
            }
            return peer._data == this._data;
        }

        public override int GetHashCode() { return _data == null ? 0 : _data.GetHashCode(); }

        /// <summary>
        /// Example: for "Hello|fr-FR,Bonjour|de-DE,Hallo" and "de-DE", the first lone separator is
        /// at 5. The loop checks "fr-FR", which ends before the next separator at 19, and moves on.
        /// It then finds the comma at 25 with no later separator, matches "de-DE" and returns
        /// "Hallo".
        /// </summary>
        public static string GetString(string multLangStr, string cultureName) {
            if (multLangStr.Length == 0) {
                return "";
            }

            bool containsDoubleSep;
            int nextSeparatorPos = FindNextSeparator(multLangStr, 0, out containsDoubleSep);
            // English is the text before the first lone separator, or the whole string if there is
            // none, with doubled separators turned back into single ones.
            if (IsEnglish(cultureName)) {
                if (nextSeparatorPos < 0) {
                    if (containsDoubleSep)
                        return multLangStr.Replace(DOUBLE_SEPARATOR, SINGLE_SEPARATOR);
                    else
                        return multLangStr;
                }
                string maybeEng = multLangStr.Substring(0, nextSeparatorPos);
                if (containsDoubleSep)
                    return maybeEng.Replace(DOUBLE_SEPARATOR, SINGLE_SEPARATOR);
                else
                    return maybeEng;
            }

            if (nextSeparatorPos < 0) {
                return multLangStr;
            }

            int nextComma = 0;
            // Each pass handles the segment from nextSeparatorPos to the following lone separator
            // or the end. The culture name runs up to the first comma inside that range, so a
            // segment with no comma throws.
            while (nextComma >= 0) {
                nextComma = FindNextSeparator(multLangStr, nextSeparatorPos + 1, out containsDoubleSep);
                int comma;
                if (nextComma < 0) {
                    comma = multLangStr.IndexOf(',', nextSeparatorPos + 1);
                } else {
                    comma = multLangStr.IndexOf(',', nextSeparatorPos + 1, nextComma - nextSeparatorPos - 1);
                }
                if (comma < 0) {
                    throw new Exception("Langauge string is incorrectly formed.");
                }
                if (string.Compare(multLangStr.Substring(nextSeparatorPos + 1, comma - nextSeparatorPos - 1), cultureName, StringComparison.OrdinalIgnoreCase) == 0) {
                    string retStr;
                    if (nextComma < 0) {
                        retStr = multLangStr.Substring(comma + 1);
                    } else {
                        retStr = multLangStr.Substring(comma + 1, nextComma - comma - 1);
                    }
                    if (containsDoubleSep)
                        return retStr.Replace(DOUBLE_SEPARATOR, SINGLE_SEPARATOR);
                    else
                        return retStr;
                }
                nextSeparatorPos = nextComma;
            }

            return "";
        }

        /// <summary>
        /// Example: setting "fr-FR" to "a|b" on "Hi" gives "Hi|fr-FR,a||b". Setting English to "Yo"
        /// afterwards gives "Yo|fr-FR,a||b".
        /// </summary>
        public static void SetString(ref string multLangStr, string cultureName, string text) {
            text = text.Replace(SINGLE_SEPARATOR, DOUBLE_SEPARATOR);
            RemoveString(ref multLangStr, cultureName);
            // English goes in front because readers take everything before the first lone
            // separator as English. When RemoveString left null, the text becomes the whole
            // string.
            if (IsEnglish(cultureName)) {
                if (multLangStr == null) {
                    multLangStr = text;
                } else {
                    multLangStr = text + multLangStr;
                }
            } else {
                multLangStr = multLangStr + SINGLE_SEPARATOR + cultureName + "," + text;
            }
        }

        /// <summary>
        /// English removal drops everything before the first lone separator, leaving null when no
        /// other cultures exist. Another culture is cut out from its separator up to the next one.
        /// </summary>
        public static void RemoveString(ref string multLangStr, string cultureName) {
            bool containsDoubleSep;
            int nextSeparator = FindNextSeparator(multLangStr, 0, out containsDoubleSep);
            if (IsEnglish(cultureName)) {
                multLangStr = nextSeparator >= 0 ? multLangStr.Substring(nextSeparator) : null;
                return;
            }

            if (nextSeparator < 0) {
                return;
            }

            int nextComma = 0;
            while (nextComma >= 0) {
                nextComma = FindNextSeparator(multLangStr, nextSeparator + 1, out containsDoubleSep);
                int comma;
                if (nextComma < 0) {
                    comma = multLangStr.IndexOf(',', nextSeparator + 1);
                } else {
                    comma = multLangStr.IndexOf(',', nextSeparator + 1, nextComma - nextSeparator - 1);
                }

                if (comma < 0) {
                    throw new Exception("Langauge string is incorrectly formed");
                }
                if (string.Compare(multLangStr.Substring(nextSeparator + 1, comma - nextSeparator - 1), cultureName, StringComparison.OrdinalIgnoreCase) == 0) {
                    // Cutting up to, but not including, the next separator keeps the following
                    // segment intact.
                    if (nextComma > 0) {
                        multLangStr = multLangStr.Substring(0, nextSeparator) + multLangStr.Substring(nextComma);
                    } else {
                        multLangStr = multLangStr.Substring(0, nextSeparator);
                    }
                    return;
                }
                nextSeparator = nextComma;
            }
        }


        /// <summary>
        /// A null or empty culture name counts as English, so it reads and writes the leading
        /// untagged text.
        /// </summary>
        private static bool IsEnglish(string cultureName) {
            return string.IsNullOrEmpty(cultureName) || string.Compare(cultureName, "en-US", StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Returns the index of the first lone '|' at or after pos, or -1. Each '||' pair is
        /// stepped over and sets containsDoubleSep. A '|' in the last position is never returned,
        /// because the check needs a following character.
        /// </summary>
        private static int FindNextSeparator(string multLangStr, int pos, out bool containsDoubleSep) {
            containsDoubleSep = false;
            int length = multLangStr.Length;
            while (pos < length) {
                if ((multLangStr[pos] == SEPARATOR) && (pos + 1) < length) {
                    if (multLangStr[pos + 1] == SEPARATOR) {
                        pos++;
                        containsDoubleSep = true;
                    } else {
                        return pos;
                    }
                }
                pos++;
            }
            return -1;
        }

        /// <summary>
        /// Two nulls are equal, and one null is never equal to a non-null. Object.Equals is used so
        /// these null checks do not call this operator again.
        /// </summary>
        public static bool operator ==(MultiLangString mlStr1, MultiLangString mlStr2) {
            if (Object.Equals(mlStr1, (MultiLangString)null) || Object.Equals(mlStr2, (MultiLangString)null)) {
                return (Object.Equals(mlStr1, (MultiLangString)null) && Object.Equals(mlStr2, (MultiLangString)null));
            }
            return mlStr1._data == mlStr2._data;
        }

        public static bool operator !=(MultiLangString mlStr1, MultiLangString mlStr2) { return !(mlStr1 == mlStr2); }

        private const char SEPARATOR = '|';
        private const string SINGLE_SEPARATOR = "|";
        private const string DOUBLE_SEPARATOR = "||";
        private string _data;
    }
}
