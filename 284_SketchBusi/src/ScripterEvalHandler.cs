/*
 * Resolves variable names for the expression evaluator on behalf of one runtime object. EvalVar
 * upper-cases the name and answers a few built-in names first. Next it returns names it earlier
 * turned into constants, rewrites THIS. names using the current filter name, forwards EXT_ names
 * to the runtime's callback and formats TOSTRING_ values invariantly. All other names go to
 * GetVariableValueFromScripterObject. That method handles the ASSOC_ and DEFINED_ prefixes, then
 * searches local variables, external globals, the object's external variables and its answers, in
 * that order. A name that nothing matches becomes a string constant and is cached, so later
 * lookups skip the search.
 */
namespace Sketch.Busi {
    using Busi.Data;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterEvalHandler : SktEvalHandler {
        /// <summary>
        /// These prefixes are matched against names that have already been upper-cased, so they
        /// have to stay in upper case.
        /// </summary>
        private const string ASSOC_PREFIX = "ASSOC_";
        private const string DEFINED_PREFIX = "DEFINED_";
        private const string TO_STRING_PREFIX = "TOSTRING_";
        private const string EXTERNAL_PREFIX = "EXT_";
        private const string THIS_PREFIX = "THIS.";

        readonly ScripterRuntime _runTime;
        readonly ScripterRuntimeObject _runTimeObject;
        /// <summary>
        /// Created on first access through LocalVars, so a handler that never sets local variables
        /// allocates no collection.
        /// </summary>
        ScripterVariableCollection _localVars;

        internal ScripterVariableCollection LocalVars {
            get {
                return this._localVars ?? (this._localVars = new ScripterVariableCollection());
            }
        }

        /// <summary>
        /// Prepended when rewriting THIS. names. With CurFilterName "F1", "THIS.WIDTH" becomes
        /// "F1.WIDTH"; if it is null, the result is just ".WIDTH".
        /// </summary>
        internal string CurFilterName { get; set; }

        /// <summary>
        /// Names that failed every lookup while substitution was allowed. EvalVar checks this set
        /// before any lookup, so such a name keeps evaluating to itself even if a variable with
        /// that name is defined later.
        /// </summary>
        readonly HashSet<string> _treatAsValue = new HashSet<string>();

        public ScripterEvalHandler(ScripterRuntime runTime, ScripterRuntimeObject runTimeObject) :
           base(SktEvaluatorFlags.NoImpliedMultiply | SktEvaluatorFlags.NoFeetInches) {
            this._runTime = runTime;
            this._runTimeObject = runTimeObject;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public override bool EvalVar(string variable, out object retValue) {
            variable = variable.ToUpper(); // do this once so we don't have to do over and over below
            // OBJTYPE fails when there is no runtime object. LANG turns hyphens into underscores,
            // so "en-US" becomes "en_US".
            switch (variable) {
                case "OBJTYPE":
                    if (this._runTimeObject != null) {
                        retValue = this._runTimeObject.Type;
                        return true;
                    }
                    retValue = null;
                    return false;
                case "LANG":
                    retValue = this._runTime.Culture.Replace("-", "_");
                    return true;
                case "ENGINEVERSION":
                    retValue = this._runTime.CurrentEngineVersion;
                    return true;
            }
            if (this._treatAsValue.Contains(variable)) {
                retValue = variable;
                return true;
            }

            if (variable.StartsWith(THIS_PREFIX, StringComparison.Ordinal)) {
                // Substring(Length - 1) keeps the prefix's dot, so the filter name is joined to
                // the rest of the name with a dot.
                variable = this.CurFilterName + variable.Substring(THIS_PREFIX.Length - 1);
            }

            // EXT_ is forwarded only when the runtime has a callback; otherwise a name like
            // "EXT_FOO" goes on through the ordinary lookups under its full name.
            if (variable.StartsWith(EXTERNAL_PREFIX, StringComparison.Ordinal) && this._runTime.EvalVar != null) {
                return this._runTime.EvalVar(variable.Substring(EXTERNAL_PREFIX.Length), out retValue);
            }

            if (variable.StartsWith(TO_STRING_PREFIX, StringComparison.Ordinal)) {
                // convert value to string before returning it
                string baseVar = variable.Substring(TO_STRING_PREFIX.Length);
                object objVal;
                // Looks the name up without substitution, so an unknown base name is not turned
                // into a constant. If the lookup fails, the full TOSTRING_ name falls through to
                // the last line and can itself become a constant.
                if (this.GetVariableValueFromScripterObject(this._runTimeObject, baseVar, false, out objVal)) {
                    // Formats numbers with the invariant culture, so 2.5 becomes "2.5" whatever
                    // the current locale.
                    if (objVal is double) {
                        retValue = ((double)objVal).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        return true;
                    }
                    if (objVal is int) {
                        retValue = ((int)objVal).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        return true;
                    }
                    retValue = Convert.ToString(objVal, System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }
            }

            return this.GetVariableValueFromScripterObject(this._runTimeObject, variable, true, out retValue);
        }

        private bool GetVariableValueFromScripterObject(ScripterRuntimeObject obj, string variable, bool allowSubstitute, out object retValue) {
            // This check is repeated here because ASSOC_ recursion passes the associated object.
            // For example, "ASSOC_DOOR_OBJTYPE" yields the associated object's type.
            if (variable == "OBJTYPE") {
                if (obj != null) {
                    retValue = obj.Type;
                    return true;
                }
                retValue = null;
                return false;
            }

            if (variable.StartsWith(ASSOC_PREFIX, StringComparison.Ordinal)) {
                ScripterRuntimeObject associatedRunTimeObj;
                string subVariable;
                // If no associated object is found, the full ASSOC_ name is not returned early and
                // goes through the ordinary lookups below.
                if (this.GetAssocParentAndVar(variable, out subVariable, out associatedRunTimeObj)) {
                    return this.GetVariableValueFromScripterObject(associatedRunTimeObj, subVariable, allowSubstitute, out retValue);
                }
            } else if (variable.StartsWith(DEFINED_PREFIX, StringComparison.OrdinalIgnoreCase)) {
                string definedVar = variable.Substring(DEFINED_PREFIX.Length);
                retValue = (object)this.GetVariableValueFromScripterObject(obj, definedVar, false, out object val);
                return true;
            }

            // The lookup order sets precedence: local variables shadow external globals, which
            // shadow the object's external variables and its answers.
            if (this.LocalVars.GetVar(variable, out retValue)) {
                return true;
            }

            if (this._runTime.ExternalGlobalVars.GetVar(variable, out retValue)) {
                return true;
            }

            if (obj != null) {
                if (obj.RemapObsoleteVariables != null) {
                    // Obsolete names are remapped only before the object's own lookups; locals and
                    // globals were already searched under the name as given.
                    variable = obj.RemapObsoleteVariables(obj.ID, variable);
                }
                if (obj.ExternalVars.GetVar(variable, out retValue)) {
                    return true;
                }

                ScripterRunTimeAnswer answer;
                if (obj.TryGetAnswer(variable, out answer)) {
                    string val1 = answer.Value;
                    double num;
                    // Answers are stored as strings. A value that parses as an invariant number,
                    // thousands separators allowed, is returned as a double, so "1,250.5" gives
                    // 1250.5, while a value like "OAK" stays a string.
                    if (double.TryParse(val1, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out num)) {
                        retValue = num;
                    } else {
                        retValue = val1;
                    }
                    return true;
                }
            }

            // an unrecognized variable becomes a constant unless allowSubstitute is false
            if (allowSubstitute) {
                // The name itself becomes the value and is remembered in _treatAsValue for later
                // calls.
                retValue = variable;
                this._treatAsValue.Add(variable);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the part after ASSOC_ at its first underscore. For example, "ASSOC_DOOR_WIDTH"
        /// gives the name "DOOR" and the sub-variable "WIDTH". A leading underscore, which would
        /// leave an empty name, fails. The association is looked up on this handler's own runtime
        /// object, even during recursion, with the runtime's master association used as a fallback
        /// when the id is negative.
        /// </summary>
        private bool GetAssocParentAndVar(string variable, out string subVar, out ScripterRuntimeObject parentRunTimeObj) {
            if (this._runTimeObject != null) {
                string assocVar = variable.Substring(ASSOC_PREFIX.Length);
                int firstUnder = assocVar.IndexOf("_", StringComparison.Ordinal);
                if (firstUnder > 0) {
                    string name = assocVar.Substring(0, firstUnder);
                    subVar = assocVar.Substring(firstUnder + 1);
                    long id = this._runTimeObject.GetAssociatedParent(name);
                    if (id < 0) {
                        id = this._runTime.GetMasterAssociatedParent(name);
                    }
                    if (id >= 0) {
                        if (this._runTime.TryGetObjectInternal(id, out parentRunTimeObj)) {
                            return true;
                        }
                    }
                }
            }
            subVar = null;
            parentRunTimeObj = null;
            return false;
        }
    }
}
