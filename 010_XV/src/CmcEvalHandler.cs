/*
 * Resolves the variable names used in eval expressions into numbers taken from one CMC's data,
 * with EvalVar as the single entry point. EvalVar uppercases the name, branches on its first
 * character, and either reads a property directly or hands off to a helper. Keys starting with BC_
 * go to the balcony helpers, which pick a balconies document through GetBalconiesDoc and look up
 * totals by tag. A name that matches none of the branches is passed to the auxiliary-structure
 * evaluator, but only when an auxiliary structure exists.
 */
using static Ixrerio.Data.XV.Enumerations;
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace XV {
    ///<summary>Implements eval expressions for a CMC.</summary>
    public class CmcEvalHandler : EvalHandler {
        /// <summary>
        /// Each length equals "BC_" plus the feature tag plus the separating underscore: "BC_BM_"
        /// is 6 and "BC_BST_" is 7. GetBalconyExpression cuts this many characters off the front of
        /// the key.
        /// </summary>
        private const int MIN_LEN_BALCONY_MATERIAL = 6;
        private const int MIN_LEN_BALCONY_STAIRCASES = 7;
        private const int MIN_LEN_BALCONY_SIZE = 6;
        private const int MIN_LEN_BALCONY_RAILING = 6;
        private const int MIN_LEN_BALCONY_OTHER = 6;
        private const int MIN_LEN_BALCONY_BENCHES = 7;

        /// <summary>
        /// These feature tags are passed to EvalSectionValue and GetQuestionSectionIndex to
        /// identify the question section for a feature.
        /// </summary>
        private const string BALCONY_FEATURE_MATERIAL = "BM";
        private const string BALCONY_FEATURE_STAIRCASES = "BST";
        private const string BALCONY_FEATURE_SIZE = "BS";
        private const string BALCONY_FEATURE_RAILING = "BR";
        private const string BALCONY_FEATURE_OTHER = "BO";
        private const string BALCONY_FEATURE_BENCHES = "BIB";

        /// <summary>
        /// Every value this handler returns is read from this object, apart from the pass-through
        /// paths to helpers.
        /// </summary>
        [NotNull]
        private XVDataCmc _xvData;

        /// <summary>
        /// Used only for IV_ keys, where it is passed to EvalInputValExpression together with
        /// _xvData.
        /// </summary>
        [NotNull]
        private ABSymbolTree3Doc _pInputData;

        public CmcEvalHandler([NotNull] XVDataCmc xvData, [NotNull] ABSymbolTree3Doc inputData)
            : base(default(EvaluatorFlags)) {
            _xvData = xvData;
            _pInputData = inputData;
        }

        ///<summary>Evals the specified var for the specified XVDataCmc.</summary>
        /// <param name="var">The var.</param>
        /// <param name="retValue">[OUT] The ret value.</param>
        /// <returns></returns>
        public override bool EvalVar([NotNull] string var, [NotNull] out object retValue) {
            // Starts as 0.0, so most false returns leave a zero in retValue. The
            // auxiliary-structure call assigns its own out value.
            retValue = 0.0d;

            if (!String.IsNullOrEmpty(var)) {
                // Uppercasing makes every comparison below case-insensitive. key[0] is safe here
                // because the empty case has already been excluded.
                var key = var.ToUpper();

                //tags potentially asked of an XMC:
                switch (key[0]) {
                    case 'A':
                        if (key == "ASF") {
                            retValue = _xvData.AboveGradeSF;
                            return true;
                        } else if (key == "ASH") {
                            retValue = _xvData.AvgStoryHeight;
                            return true;
                        }
                        break;

                    case 'B':
                        // Both spellings return the same basement square footage.
                        if (key == "BSFF" || key == "BSF") {
                            retValue = _xvData.BasementSF;
                            return true;
                        }

                        // The order of these prefix checks matters. "BC_BST" has to be tested
                        // before "BC_BS", otherwise a staircase key such as BC_BST_X would match
                        // the size branch.
                        if (key.StartsWith("BC_BM")) {
                            return EvalBalconyFeature(ref key, ref retValue, BalconyFeatures.Material);
                        }

                        // <prefix>_BST_<section tag>_<parameter tag>_PER
                        if (key.StartsWith("BC_BST")) {
                            return EvalBalconyFeature(ref key, ref retValue, BalconyFeatures.Staircases);
                        }

                        if (key.StartsWith("BC_BS")) {
                            return EvalBalconyFeature(ref key, ref retValue, BalconyFeatures.Size);
                        }
                        if (key.StartsWith("BC_BR")) {
                            return EvalBalconyFeature(ref key, ref retValue, BalconyFeatures.Railing);
                        }
                        if (key.StartsWith("BC_BO")) {
                            return EvalBalconyFeature(ref key, ref retValue, BalconyFeatures.Other);
                        }
                        if (key.StartsWith("BC_BIB")) {
                            return EvalBalconyFeature(ref key, ref retValue, BalconyFeatures.BuiltInBenches);
                        }
                        // Any other BC_ key, for example BC_M1_S2_R3_PER, is read as a combined
                        // material/size/railing key.
                        if (key.StartsWith("BC_")) {
                            return EvalBalconyMaterialSizeAndRailing(ref key, ref retValue);
                        }
                        // A B key that matches nothing leaves the switch and is tried as an
                        // auxiliary-structure variable.
                        break;

                    case 'E':
                        if (string.Equals(key, "EPW")) {
                            retValue = _xvData.Perimeter;
                            return true;
                        }
                        if (string.Equals(key, "EPWS")) {
                            retValue = _xvData.PerimeterS;
                            return true;
                        }
                        break;

                    case 'G':
                        if (string.Equals(key, "GNS", StringComparison.Ordinal)) {
                            retValue = _xvData.GeneralConstructionData.GreatestNumStories;
                            return true;
                        }
                        if (string.Equals(key, "GNSASH", StringComparison.Ordinal)) {
                            retValue = _xvData.GeneralConstructionData.GNSAverageStoryHeight;
                            return true;
                        }
                        break;

                    case 'I':
                        if (key.StartsWith("IV_")) {
                            // The whole uppercased key, including the IV_ prefix, is delegated.
                            // The delegate's return value becomes this method's result.
                            return XVDataCalcUtils.EvalInputValExpression(_xvData, _pInputData, key, ref retValue);
                        }
                        break;

                    case 'N':
                        if (key.StartsWith("NUM_")) {
                            // Substring(4) removes "NUM_", so NUM_STORIES gives "STORIES" and
                            // returns Profile.
                            var tag = key.Substring(4);
                            if (tag == "STORIES") {
                                retValue = _xvData.Profile;
                                return true;
                            }
                            if (tag == "UNITS") {
                                retValue = _xvData.NumberOfUnits;
                                return true;
                            }
                            // An unknown NUM_ tag leaves the switch and drops through to the
                            // auxiliary check.
                            break;
                        }
                        break;

                    case 'S':
                        // These are prefix matches, so SFR has to come before SF. Any key starting
                        // with SFR returns roofing square feet, even when an auxiliary structure
                        // exists.
                        if (key.StartsWith("SFR")) {
                            retValue = _xvData.RoofingSquareFeet;
                            return true;
                        }
                        // An SF key is answered here only when there is no auxiliary structure.
                        // Otherwise it falls through and the auxiliary evaluator resolves it.
                        if (key.StartsWith("SF") && _xvData.AuxiliaryStructure == null) {
                            //SF or SFFG
                            retValue = _xvData.TotalSF;
                            return true;
                        }
                        if (key.StartsWith("SSF")) {
                            retValue = _xvData.ConcreteSlabSF;
                            return true;
                        }
                        break;

                    case 'T':
                        if (string.Equals(key, "TSF", StringComparison.Ordinal)) {
                            retValue = _xvData.GeneralConstructionData.TotalSquareFootage;
                            return true;
                        }
                        break;
                }

                //check to see if this is an auxiliary structure var:
                return (_xvData.AuxiliaryStructure != null)
                    && _xvData.EvalAuxilaryStructuresVar(key, out retValue);
            }

            // A null or empty name returns false, with retValue left at 0.0.
            return false;
        }

        /// <summary>Evals the balcony material size and railing.</summary>
        /// <param name="var">The var.</param>
        /// <param name="retValue">The ret value.</param>
        ///If a match to the values chosen for the first two variables is not valid,
        ///then the returned balcony railing total will be zero.
        ///
        private bool EvalBalconyMaterialSizeAndRailing([NotNull] ref string var, [NotNull] ref object retValue) {
            // BC_XXX_YYY_ZZZZZ
            // BC_XXX_YYY_ZZZZZ_PER
            //BC_<section tag>_<parameter tag>_<child parameter tag>[_PER]
            //see DX 898 for specifics

            //  remove BC prefix
            var tag = var.Substring(3);

            //token 1: find the material, but remember that the rest of the string may contain more parameters:
            var index = tag.IndexOf('_');
            // Without a second underscore the key is missing a size token and cannot be parsed.
            // For example, BC_M1 alone returns false.
            if (index == -1) {
                return false;
            }
            // Trace for BC_M1_S2_R3_PER: tag is "M1_S2_R3_PER", so balMaterial is "M1". Then tag
            // becomes "S2_R3_PER" and balSize is "S2". Then tag becomes "R3_PER", giving railing
            // "R3" and perString "PER".
            var balMaterial = tag.Substring(0, index);

            //token 2: now find the size, and remember that the rest can be a percent:
            tag = tag.Substring(index + 1);
            index = tag.IndexOf('_');
            if (index == -1) {
                return false;
            }
            var balSize = tag.Substring(0, index);

            //token 3: now find the railing, but remember that the rest may be a percent:
            tag = tag.Substring(index + 1);

            // balBuiltInBench always holds the same third token as balRailing. That token is
            // passed to the total lookup and matched against the railing questions.
            string balRailing, balBuiltInBench, perString;

            // With no further underscore, the whole remainder is the third token and there is no
            // suffix. For example, BC_M1_S2_R3 gives "R3" and an empty perString.
            index = tag.IndexOf('_');
            if (index == -1) {
                balRailing = tag;
                balBuiltInBench = balRailing;
                perString = String.Empty;
            } else {
                balRailing = tag.Substring(0, index);
                balBuiltInBench = balRailing;
                // perString is everything after the third token and may itself contain
                // underscores, so "R3_PER_X" gives "PER_X", which is not treated as a percent.
                perString = tag.Substring(index + 1);
            }

            XVBalconiesDoc balconies;
            // The balconies document has to be chosen before the total can be asked for.
            GetBalconiesDoc(out balconies);

            var total = balconies.GetMaterialSizeRailingTotal(
                balMaterial,
                balSize,
                balBuiltInBench
                );

            // Only an exact "PER" suffix scales the total: 250 becomes 2.5. Integer-like totals
            // still divide as doubles here.
            if (perString == "PER") {
                total /= 100;
            }

            retValue = total;

            //Brain-dead-ification of iH Relax relation issue:
            //we now know the total of all three (used to only know these last two)
            if (_xvData._walkingDebugIH) {
                // In walking-debug mode, a zero total is turned into a validity check: each of the
                // three tokens must match a question tag in its own section.
                if (SysMath.IsZero(total)) {
                    var secMatIndex = _xvData.GetQuestionSectionIndex(BALCONY_FEATURE_MATERIAL);
                    var secSizeIndex = _xvData.GetQuestionSectionIndex(BALCONY_FEATURE_SIZE);
                    var secRailIndex = _xvData.GetQuestionSectionIndex(BALCONY_FEATURE_RAILING);

                    // If any of the three sections cannot be found, the whole combination counts
                    // as invalid and the code falls to return false.
                    if (secMatIndex > -1 && secSizeIndex > -1 && secRailIndex > -1) {
                        var foundMat = false;
                        var foundSize = false;
                        var foundRail = false;

                        Questions secMatQuestions = _xvData.GetQuestions(secMatIndex);
                        Questions secSizeQuestions = _xvData.GetQuestions(secSizeIndex);
                        Questions secRailQuestions = _xvData.GetQuestions(secRailIndex);

                        // A linear search for an exact, case-sensitive tag match. The loop keeps
                        // Count in i so it is read only once.
                        for (int i = secMatQuestions.Count, iIndex = 0; iIndex < i; iIndex++) {
                            var baseQuestionTag = secMatQuestions[iIndex].Tag;
                            if (balMaterial == baseQuestionTag) {
                                foundMat = true;
                                break;
                            }
                        }

                        for (int i = secSizeQuestions.Count, iIndex = 0; iIndex < i; iIndex++) {
                            var baseQuestionTag = secSizeQuestions[iIndex].Tag;
                            if (balSize == baseQuestionTag) {
                                foundSize = true;
                                break;
                            }
                        }

                        for (int i = secRailQuestions.Count, iIndex = 0; iIndex < i; iIndex++) {
                            var baseQuestionTag = secRailQuestions[iIndex].Tag;
                            if (balBuiltInBench == baseQuestionTag) {
                                foundRail = true;
                                break;
                            }
                        }

                        // Only when all three tokens are found does the method return true, with
                        // retValue still zero.
                        if (foundMat) {
                            if (foundSize) {
                                if (foundRail) {
                                    //true means the user selected a valid combo,
                                    //even though they don't match in a relax.
                                    return true;
                                }
                            }
                        }
                    }

                    //false means user selected an invalid combo (valid to fail in value)
                    return false;
                }
                // Still in walking-debug mode: a non-zero total with a suffix that is neither
                // empty nor "PER" is rejected. Outside this mode the suffix is never checked here.
                if (perString != "PER" && perString.Length > 0) {
                    // non-trival other token, not "PER" but not empty.
                    return false;
                }
            }

            // Reached outside walking-debug mode, or in that mode with a non-zero total and an
            // acceptable suffix. retValue already holds the total.
            return true; //valid expression but not valid in value.
        }

        /// <summary>Evals the balcony.</summary>
        /// <param name="var">The var.</param>
        /// <param name="retValue">The RetValue.</param>
        /// <param name="balconyFeature">The balcony Section</param>
        /// <returns>true if valid, false in Walking Debug (Ask Questions) and invalid expression</returns>
        private bool EvalBalconyFeature(
            [NotNull] ref string var,
            [NotNull] ref object retValue,
            BalconyFeatures balconyFeature
        ) {
            // Removes the feature prefix. For example, BC_BM_X_Y_PER becomes "X_Y_PER". A key no
            // longer than the prefix gives an empty expression.
            var expression = GetBalconyExpression(var, balconyFeature);
            var outVarName = String.Empty;
            var destVarName = String.Empty;
            // Fills outVarName and destVarName from the expression. Both start empty, so they stay
            // empty unless the call assigns them.
            _xvData.EvaluateBalconyExpression(expression, ref outVarName, ref destVarName);

            XVBalconiesDoc balconiesDoc;
            GetBalconiesDoc(out balconiesDoc);
            // The total is looked up in the chosen balconies document using outVarName as the tag,
            // with the getter chosen by feature.
            var value = GetBalconiesValue(balconiesDoc, balconyFeature, outVarName);

            // Both the boolean result and retValue come from EvalSectionValue. It is given the
            // looked-up value, both names and the feature's section tag.
            return XVDataCalcUtils.EvalSectionValue(
                _xvData,
                value,
                outVarName,
                destVarName,
                GetBalconyFeatureTag(balconyFeature),
                ref retValue
            );
        }

        /// <summary>
        /// Maps a feature to its section tag. A feature that is not listed gives an empty string.
        /// </summary>
        [NotNull]
        private static string GetBalconyFeatureTag(BalconyFeatures balconyFeature) {
            switch (balconyFeature) {
                case BalconyFeatures.Material:
                    return BALCONY_FEATURE_MATERIAL;
                case BalconyFeatures.Staircases:
                    return BALCONY_FEATURE_STAIRCASES;
                case BalconyFeatures.Size:
                    return BALCONY_FEATURE_SIZE;
                case BalconyFeatures.Railing:
                    return BALCONY_FEATURE_RAILING;
                case BalconyFeatures.BuiltInBenches:
                    return BALCONY_FEATURE_BENCHES;
                case BalconyFeatures.Other:
                    return BALCONY_FEATURE_OTHER;
                default:
                    return string.Empty;
            }
        }

        [NotNull]
        private static string GetBalconyExpression([NotNull] string var, BalconyFeatures balconyFeature) {
            // An empty result is returned when the key is no longer than the prefix (for example
            // exactly "BC_BM_") or when the feature is not listed.
            var expression = string.Empty;

            switch (balconyFeature) {
                case BalconyFeatures.Material:
                    if (var.Length > MIN_LEN_BALCONY_MATERIAL) {
                        expression = var.Substring(MIN_LEN_BALCONY_MATERIAL);
                    }
                    break;
                case BalconyFeatures.Staircases:
                    if (var.Length > MIN_LEN_BALCONY_STAIRCASES) {
                        expression = var.Substring(MIN_LEN_BALCONY_STAIRCASES);
                    }
                    break;
                case BalconyFeatures.Size:
                    if (var.Length > MIN_LEN_BALCONY_SIZE) {
                        expression = var.Substring(MIN_LEN_BALCONY_SIZE);
                    }
                    break;
                case BalconyFeatures.Railing:
                    if (var.Length > MIN_LEN_BALCONY_RAILING) {
                        expression = var.Substring(MIN_LEN_BALCONY_RAILING);
                    }
                    break;
                case BalconyFeatures.BuiltInBenches:
                    if (var.Length > MIN_LEN_BALCONY_BENCHES) {
                        expression = var.Substring(MIN_LEN_BALCONY_BENCHES);
                    }
                    break;
                case BalconyFeatures.Other:
                    if (var.Length > MIN_LEN_BALCONY_OTHER) {
                        expression = var.Substring(MIN_LEN_BALCONY_OTHER);
                    }
                    break;
            }
            return expression;
        }

        /// <summary>
        /// Sends the lookup to the total getter that matches the feature. A feature that is not
        /// listed returns 0.
        /// </summary>
        private static double GetBalconiesValue([NotNull] XVBalconiesDoc balconies, BalconyFeatures balconyFeature, [NotNull] string tag) {
            switch (balconyFeature) {
                case BalconyFeatures.Material:
                    return balconies.GetMaterialTotal(tag);
                case BalconyFeatures.Staircases:
                    return balconies.GetStaircaseTotal(tag);
                case BalconyFeatures.Size:
                    return balconies.GetSizeTotal(tag);
                case BalconyFeatures.Railing:
                    return balconies.GetRailingTotal(tag);
                case BalconyFeatures.BuiltInBenches:
                    return balconies.GetBuiltInBenchTotal(tag);
                case BalconyFeatures.Other:
                    return balconies.GetOtherTotal(tag);
                default:
                    return 0;
            }
        }

        ///<summary>Selects right Balcony doc, NewXVDoc preferred.</summary>
        /// <param name="balconiesDoc">The balconies doc.</param>
        private void GetBalconiesDoc([NotNull] out XVBalconiesDoc balconiesDoc) {
            // Prefers _xvData.Balconies and uses NewXVDoc.Balconies only when the first is null.
            balconiesDoc = (_xvData.Balconies != null) ? _xvData.Balconies : _xvData.NewXVDoc.Balconies;
        }
    }
}
