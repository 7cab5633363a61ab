/*
 * Stores one runtime object's answers in a list and searches it linearly, comparing each answer's
 * Name against the upper-cased name asked for. The answers serialize as "NAME:VALUE:FLAG" records
 * joined by ';', so values added as drop-down choices or by script set commands are rejected when
 * they contain either separator. Each answer records whether it came from a default, whether it
 * was created by a script set command and whether it was seen in the latest pass. FlagAllAsUnseen,
 * FlagAsSeen and GetObsoleteAnswers use the seen flag to find answers that are no longer asked
 * for. The copy constructor and GetAllAnswers build new answer objects rather than sharing them.
 */
namespace Sketch.Busi {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text;

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance"), SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Use of List suffix to identify the fact that this is a collection of answers is what is desired.")]
    internal class ScripterRunTimeAnswers {
        /// <summary>
        /// Separates answer records in the serialized string.
        /// </summary>
        private const char SerializedAnswersSep = ';';
        /// <summary>
        /// Separates the name, value and default flag inside one record.
        /// </summary>
        private const char SerializedAnswersSplit = ':';
        private readonly List<ScripterRunTimeAnswer> _answers = new List<ScripterRunTimeAnswer>();

        public ScripterRunTimeAnswers() {
        }

        /// <summary>
        /// Rebuilds each answer through ScripterRunTimeAnswer's copy constructor, so the two
        /// collections hold separate answer objects.
        /// </summary>
        public ScripterRunTimeAnswers(ScripterRunTimeAnswers peer) {
            this._answers = new List<ScripterRunTimeAnswer>(peer._answers.Count);
            foreach (ScripterRunTimeAnswer answer in peer._answers) {
                this._answers.Add(new ScripterRunTimeAnswer(answer));
            }
        }

        /// <summary>
        /// A rejected value is dropped silently and the existing answer is kept. The value is
        /// upper-cased, so "Oak" is stored as "OAK".
        /// </summary>
        public void AddOrChangeDropDownAnswer(string name, string newValue, bool fromDefault) {
            // so it's safe to serialize later, disallow ';' and ':' in these values
            if ((newValue.IndexOf(';') >= 0) || (newValue.IndexOf(':') >= 0)) {
                return;
            }
            string upperName = name.ToUpper();
            string upperNewVal = newValue.ToUpper();
            foreach (ScripterRunTimeAnswer ans in this._answers) {
                if (ans.Name == upperName) {
                    ans.Value = upperNewVal;
                    ans.FromDefault = fromDefault;
                    return;
                }
            }

            ScripterRunTimeAnswer newAns = new ScripterRunTimeAnswer(name, upperNewVal, fromDefault);
            this._answers.Add(newAns);
        }

        public void AddOrChangeNumericAnswer(string name, double newValue, bool fromDefault) {
            string upperName = name.ToUpper();
            // Despite its name, this holds the new value formatted invariantly, so 2.5 becomes
            // "2.5". No separator check is needed, because invariant double text contains neither
            // ';' nor ':'.
            string oldVal = newValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            foreach (ScripterRunTimeAnswer ans in this._answers) {
                if (ans.Name == upperName) {
                    ans.Value = oldVal;
                    ans.FromDefault = fromDefault;
                    return;
                }
            }

            ScripterRunTimeAnswer newAns = new ScripterRunTimeAnswer(name, oldVal, fromDefault);
            this._answers.Add(newAns);
        }

        /// <summary>
        /// Keeps the value's case, unlike the drop-down path, and marks it as not from a default.
        /// InternalFromScript is set only when a new answer is created; an existing answer keeps
        /// its flag.
        /// </summary>
        public void AddOrChangeAnswerFromScriptSetCommand(string name, string newValue) {
            // so it's safe to serialize later, disallow ';' and ':' in these values
            if ((newValue.IndexOf(';') >= 0) || (newValue.IndexOf(':') >= 0)) {
                return;
            }
            string upperName = name.ToUpper();
            string usrDefValue = newValue;
            foreach (ScripterRunTimeAnswer ans in this._answers) {
                if (ans.Name == upperName) {
                    ans.Value = usrDefValue;
                    ans.FromDefault = false;
                    return;
                }
            }

            ScripterRunTimeAnswer newAns = new ScripterRunTimeAnswer(name, usrDefValue, false);
            newAns.InternalFromScript = true;
            this._answers.Add(newAns);
        }

        /// <summary>
        /// Removes only the first matching answer, and does nothing when none matches.
        /// </summary>
        public void SetUnknown(string name) {
            string upperName = name.ToUpper();
            for (int i = 0; i < this._answers.Count; i++) {
                if (this._answers[i].Name == upperName) {
                    this._answers.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Marks an existing answer as confirmed by the user; an unknown name is ignored.
        /// </summary>
        public void ConfirmAnswer(string name) {
            string upperName = name.ToUpper();
            foreach (ScripterRunTimeAnswer ans in this._answers) {
                if (ans.Name == upperName) {
                    ans.FromDefault = false;
                    return;
                }
            }
        }

        public bool TryGetAnswer(string name, out ScripterRunTimeAnswer ans) {
            string upperName = name.ToUpper();
            foreach (ScripterRunTimeAnswer temp in this._answers) {
                if (temp.Name == upperName) {
                    ans = temp;
                    return true;
                }
            }
            ans = null;
            return false;
        }

        /// <summary>
        /// Returns copies, so changing them does not affect this collection; they are ordered by
        /// the answer type's default comparison.
        /// </summary>
        public List<ScripterRunTimeAnswer> GetAllAnswers() {
            List<ScripterRunTimeAnswer> retList = new List<ScripterRunTimeAnswer>(this._answers.Count);
            foreach (ScripterRunTimeAnswer answer in this._answers) {
                retList.Add(new ScripterRunTimeAnswer(answer));
            }
            retList.Sort();
            return retList;
        }

        public string Serialize() {
            return ScripterRunTimeAnswers.Serialize(this._answers);
        }

        /// <summary>
        /// Two answers, for example, produce "WIDTH:2.5:0;COLOR:OAK:1", where the last field is 1
        /// for answers from a default.
        /// </summary>
        private static string Serialize(List<ScripterRunTimeAnswer> answers) {
            StringBuilder buf = new StringBuilder();
            foreach (ScripterRunTimeAnswer ans in answers) {
                if (buf.Length > 0) {
                    buf.Append(ScripterRunTimeAnswers.SerializedAnswersSep);
                }
                buf.Append(ans.Name + ScripterRunTimeAnswers.SerializedAnswersSplit + ans.Value + ScripterRunTimeAnswers.SerializedAnswersSplit + (ans.FromDefault ? "1" : "0"));
            }

            return buf.ToString();
        }

        public void Deserialize(string serializedAnswers) {
            ScripterRunTimeAnswers.Deserialize(serializedAnswers, this._answers);
        }

        private static void Deserialize(string serializedAnswers, List<ScripterRunTimeAnswer> answers) {
            // An empty string leaves the existing answers untouched instead of clearing them.
            if (serializedAnswers.Length == 0) {
                // no need to check for errors if blank
                return;
            }
            // this needs to stay in sync with Serialize
            answers.Clear();
            char[] ansSep = { ScripterRunTimeAnswers.SerializedAnswersSep };
            char[] propSep = { ScripterRunTimeAnswers.SerializedAnswersSplit };
            string[] oneAnswerList = serializedAnswers.Split(ansSep);
            foreach (string oneAnswer in oneAnswerList) {
                string[] parts = oneAnswer.Split(propSep);
                // Records that do not split into exactly three fields are skipped, so "A:B" is
                // dropped. The seen and script flags are not part of the format.
                if (parts.Length == 3) {
                    string name = parts[0];
                    string value = parts[1];
                    string valueFromDef = parts[2];
                    answers.Add(new ScripterRunTimeAnswer(name, value, valueFromDef == "1"));
                }
            }
        }

        /// <summary>
        /// Works on a fresh list and never touches an instance. Every record with the name is
        /// updated, and a missing one is added marked as from a default. An empty input yields a
        /// single record.
        /// </summary>
        internal static string AddOrReplaceAnswerInSerializedString(string serializedAnswers, string questionName, string answer) {
            questionName = questionName.ToUpper();
            answer = answer.ToUpper();
            List<ScripterRunTimeAnswer> answers = new List<ScripterRunTimeAnswer>();
            ScripterRunTimeAnswers.Deserialize(serializedAnswers, answers);
            bool exists = false;
            foreach (ScripterRunTimeAnswer ans in answers) {
                if (ans.Name == questionName) {
                    ans.Value = answer;
                    exists = true;
                }
            }
            if (!exists) {
                answers.Add(new ScripterRunTimeAnswer(questionName, answer, true));
            }
            return ScripterRunTimeAnswers.Serialize(answers);
        }

        /// <summary>
        /// Starts a new pass; answers that are not flagged again before GetObsoleteAnswers are
        /// reported as obsolete.
        /// </summary>
        internal void FlagAllAsUnseen() {
            foreach (ScripterRunTimeAnswer answer in this._answers) {
                answer.FlaggedAsSeen = false;
            }
        }

        internal void FlagAsSeen(string name) {
            string upper = name.ToUpper();
            foreach (ScripterRunTimeAnswer answer in this._answers) {
                if (answer.Name == upper) {
                    answer.FlaggedAsSeen = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Lists answers not flagged as seen, leaving out those created by a script set command.
        /// </summary>
        internal List<string> GetObsoleteAnswers() {
            List<string> retList = new List<string>();
            foreach (ScripterRunTimeAnswer answer in this._answers) {
                if (!answer.FlaggedAsSeen) {
                    if (!answer.InternalFromScript) {
                        retList.Add(answer.Name);
                    }
                }
            }

            return retList;
        }
    }
}
