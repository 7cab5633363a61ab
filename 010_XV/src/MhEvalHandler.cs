/*
 * Resolves variable names met during expression evaluation to numeric values. EvalVar uppercases
 * the name and branches on its first letter: short names such as C, F, HH, LL or NS return fields
 * of the DimVars object given at construction, "COV" and "ENC" read integer counts from the input
 * symbol tree, and "IV_" names look up an input data point by section and tag. Any name left
 * unmatched goes to the auxiliary structure evaluator of the shared XVDataMH object when one is
 * set, and otherwise returns false.
 */
using Core.Sys;


namespace XV
{
    //==========================================================================
    public class MhEvalHandler : EvalHandler
    {
        /// <summary>
        /// Supplies the debug flag, question lists and auxiliary structure evaluator used by
        /// EvalVar.
        /// </summary>
        [NotNull]
        private XVDataMH _xvData;
        /// <summary>
        /// Symbol tree from which the COV, ENC and IV_ lookups read their values.
        /// </summary>
        [NotNull]
        private ABSymbolTree3Doc _pInputData;
        public MhEvalHandler([NotNull] XVDataMH xvData, [NotNull] ABSymbolTree3Doc inputData, [NotNull] DimVars dimVars) : base((EvaluatorFlags)0) 
        {
            _xvData = xvData;
            _pInputData = inputData;
            DimVars = dimVars;
        }
        //======================================================================
        #region Properties ===================================================
        public int RoomCount { get; set; }
        /// <summary>
        /// Public setter, so replacing this object changes what every later dimension lookup
        /// returns.
        /// </summary>
        [NotNull]
        public DimVars DimVars { get; set; }
        #endregion
        //======================================================================
        #region Methods ======================================================
        public override bool EvalVar([NotNull] string var, [NotNull] out object result)
        {
            // The out value starts at 0.0, so a false return leaves a numeric zero unless the
            // auxiliary evaluator assigns something else.
            result = 0.0;
            // Every comparison below uses this uppercased copy, so "cov" and "Cov" both match
            // "COV"; an empty name throws here at index 0, so callers must pass at least one
            // character.
            string upperVar = var.ToUpper();
            char firstChar = upperVar[0];
            switch (firstChar)
            {
                case 'C':
                    if (upperVar.Length == 1)
                    {
                        result = DimVars.C;
                        return true;
                    }
                    if (upperVar == "COV")
                    {
                        int coveredCount = 0;
                        // coveredCount starts at 0 and is passed by ref, so it stays 0 unless
                        // ReadInt assigns it.
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "COVERED",
                            ref coveredCount);
                        result = coveredCount;
                        return true;
                    }
                    break;
                case 'E':
                    if (upperVar == "ENC")
                    {
                        int enclosedCount = 0;
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "ENCLOSED",
                            ref enclosedCount);
                        result = enclosedCount;
                        return true;
                    }
                    break;
                case 'F':
                    if (upperVar.Length == 1)
                    {
                        result = DimVars.F;
                        return true;
                    }
                    break;
                case 'H':
                    // Only the exact name "HH" matches; "H" or "HX" fall through to the auxiliary
                    // lookup at the end.
                    if (upperVar.Length == 2 && upperVar[1] == 'H')
                    {
                        result = DimVars.HH;
                        return true;
                    }
                    break;
                case 'I':
                    if (upperVar.IndexOf("IV_") == 0)
                    {
                        // Section and tag are cut from the original-case name rather than
                        // upperVar, so their casing is kept; the split is at the first underscore,
                        // e.g. "IV_Roof_Pitch_A" gives section "Roof" and tag "Pitch_A".
                        string sectionAndTag = var.Substring(3);
                        int underscoreIndex = sectionAndTag.IndexOf('_');
                        // A name such as "IV_Roof" has no second underscore and is reported as
                        // unresolved.
                        if (underscoreIndex == -1)
                            return false;
                        string validText = sectionAndTag.Substring(0, underscoreIndex);
                        string validTag2 = sectionAndTag.Substring(underscoreIndex + 1);
                        double inputDataPoint = XVData.GetInputDataPoint(_pInputData, validText, validTag2);
                        result = inputDataPoint;
                        // In debug mode a zero value counts as resolved only when the tag names a
                        // question in that section, so a zero caused by a misspelt section or tag
                        // returns false instead of passing silently.
                        if (_xvData._walkingDebugIH && inputDataPoint == 0.0)
                        {
                            int questionSectionIndex = _xvData.GetQuestionSectionIndex(validText);
                            if (questionSectionIndex != -1)
                            {
                                Questions questions = _xvData.GetQuestions(questionSectionIndex);
                                int questionCount = questions.Count;
                                for (int i = 0; i < questionCount; i++)
                                {
                                    // Case-sensitive string comparison, so the tag must match the
                                    // question tag exactly.
                                    if (validTag2 == questions[i].Tag)
                                        return true;
                                }
                            }
                            return false;
                        }
                        return true;
                    }
                    break;
                case 'L':
                    if (upperVar.Length == 2 && upperVar[1] == 'L')
                    {
                        result = DimVars.LL;
                        return true;
                    }
                    if (upperVar.Length == 2 && upperVar[1] == 'W')
                    {
                        result = DimVars.LW;
                        return true;
                    }
                    break;
                case 'N':
                    if (upperVar == "NUM_CARS")
                    {
                        result = DimVars.NumberOfCars;
                        return true;
                    }
                    if (upperVar.Length == 2 && upperVar[1] == 'S')
                    {
                        result = DimVars.NumberOfStories;
                        return true;
                    }
                    break;
                case 'P':
                    if (upperVar.Length == 2 && upperVar[1] == 'C')
                    {
                        result = DimVars.PC;
                        return true;
                    }
                    if (upperVar.Length == 2 && upperVar[1] == 'F')
                    {
                        result = DimVars.PF;
                        return true;
                    }
                    break;
                case 'S':
                    if (upperVar.Length == 2 && upperVar[1] == 'W')
                    {
                        result = DimVars.SW;
                        return true;
                    }
                    if (upperVar.Length == 2 && upperVar[1] == 'Y')
                    {
                        result = DimVars.SY;
                        return true;
                    }
                    break;
                case 'W':
                    // A bare "W" comes from DimVars only when there is no auxiliary structure;
                    // otherwise it falls through and the auxiliary evaluator resolves it.
                    if (upperVar.Length == 1 && _xvData.AuxiliaryStructure == null)
                    {
                        result = DimVars.W;
                        return true;
                    }
                    if (upperVar.Length == 2 && upperVar[1] == 'C')
                    {
                        result = DimVars.WC;
                        return true;
                    }
                    if (upperVar.Length == 2 && upperVar[1] == 'W')
                    {
                        result = DimVars.WW;
                        return true;
                    }
                    break;
            }
            // The && short-circuits, so EvalAuxilaryStructuresVar runs only when an auxiliary
            // structure exists and receives the uppercased name; without one the result stays 0.0
            // and false is returned.
            return _xvData.AuxiliaryStructure != null && _xvData.EvalAuxilaryStructuresVar(upperVar, out result);
        }
        #endregion
        //======================================================================
    }
}
