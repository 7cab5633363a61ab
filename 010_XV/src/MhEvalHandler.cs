using Core.Sys;


namespace XV
{
    //==========================================================================
    public class MhEvalHandler : EvalHandler
    {
        [NotNull]
        private XVDataMH _xvData;
        [NotNull]
        private ABSymbolTree3Doc _pInputData;
        /// <summary>
        /// Resolves formula variables for the main structure from DimVars and the questionnaire
        /// answers; EvalVar returns false when a name is unknown.
        /// </summary>
        public MhEvalHandler([NotNull] XVDataMH xvData, [NotNull] ABSymbolTree3Doc inputData, [NotNull] DimVars dimVars) : base((EvaluatorFlags)0) 
        {
            _xvData = xvData;
            _pInputData = inputData;
            DimVars = dimVars;
        }
        //======================================================================
        #region Properties ===================================================
        public int RoomCount { get; set; }
        [NotNull]
        public DimVars DimVars { get; set; }
        #endregion
        //======================================================================
        #region Methods ======================================================
        public override bool EvalVar([NotNull] string var, [NotNull] out object result)
        {
            result = 0.0;
            string text = var.ToUpper();
            // Dispatch is on the first upper-cased character, so variable names are
            // case-insensitive; an empty name throws here rather than returning false.
            char c = text[0];
            switch (c)
            {
                // A lone "C" is the C dimension; "COV" reads the COVERED count from the
                // questionnaire instead.
                case 'C':
                    if (text.Length == 1)
                    {
                        result = DimVars.C;
                        return true;
                    }
                    if (text == "COV")
                    {
                        int num = 0;
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "COVERED",
                            ref num);
                        result = num;
                        return true;
                    }
                    break;
                case 'E':
                    if (text == "ENC")
                    {
                        int num2 = 0;
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "ENCLOSED",
                            ref num2);
                        result = num2;
                        return true;
                    }
                    break;
                case 'F':
                    if (text.Length == 1)
                    {
                        result = DimVars.F;
                        return true;
                    }
                    break;
                case 'H':
                    if (text.Length == 2 && text[1] == 'H')
                    {
                        result = DimVars.HH;
                        return true;
                    }
                    break;
                case 'I':
                    // IV_<section>_<tag>: the split is taken from the original-case name, so
                    // section and tag keep their case. For "iv_Roof_Pitch" the section is "Roof"
                    // and the tag is "Pitch"; a name with no second underscore is not resolved.
                    if (text.IndexOf("IV_") == 0)
                    {
                        string text2 = var.Substring(3);
                        int num3 = text2.IndexOf('_');
                        if (num3 == -1)
                            return false;
                        string validText = text2.Substring(0, num3);
                        string validTag2 = text2.Substring(num3 + 1);
                        double inputDataPoint = XVData.GetInputDataPoint(_pInputData, validText, validTag2);
                        result = inputDataPoint;
                        // In walking-debug mode a zero answer only counts as resolved when the tag
                        // exists in that section, so unknown tags are reported instead of quietly
                        // giving zero.
                        if (_xvData._walkingDebugIH && inputDataPoint == 0.0)
                        {
                            int questionSectionIndex = _xvData.GetQuestionSectionIndex(validText);
                            if (questionSectionIndex != -1)
                            {
                                Questions questions = _xvData.GetQuestions(questionSectionIndex);
                                int num4 = questions.Count;
                                for (int i = 0; i < num4; i++)
                                {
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
                    if (text.Length == 2 && text[1] == 'L')
                    {
                        result = DimVars.LL;
                        return true;
                    }
                    if (text.Length == 2 && text[1] == 'W')
                    {
                        result = DimVars.LW;
                        return true;
                    }
                    break;
                case 'N':
                    if (text == "NUM_CARS")
                    {
                        result = DimVars.NumberOfCars;
                        return true;
                    }
                    if (text.Length == 2 && text[1] == 'S')
                    {
                        result = DimVars.NumberOfStories;
                        return true;
                    }
                    break;
                case 'P':
                    if (text.Length == 2 && text[1] == 'C')
                    {
                        result = DimVars.PC;
                        return true;
                    }
                    if (text.Length == 2 && text[1] == 'F')
                    {
                        result = DimVars.PF;
                        return true;
                    }
                    break;
                case 'S':
                    if (text.Length == 2 && text[1] == 'W')
                    {
                        result = DimVars.SW;
                        return true;
                    }
                    if (text.Length == 2 && text[1] == 'Y')
                    {
                        result = DimVars.SY;
                        return true;
                    }
                    break;
                case 'W':
                    // Plain "W" comes from DimVars only when there is no auxiliary structure;
                    // otherwise it falls through to the auxiliary evaluator, which supplies its
                    // own W.
                    if (text.Length == 1 && _xvData.AuxiliaryStructure == null)
                    {
                        result = DimVars.W;
                        return true;
                    }
                    if (text.Length == 2 && text[1] == 'C')
                    {
                        result = DimVars.WC;
                        return true;
                    }
                    if (text.Length == 2 && text[1] == 'W')
                    {
                        result = DimVars.WW;
                        return true;
                    }
                    break;
            }
            // Anything not matched above, including prefixes that hit a case but fail its test, is
            // resolved only through the auxiliary structure; with none, the variable is unresolved
            // and result stays 0.0.
            return _xvData.AuxiliaryStructure != null && _xvData.EvalAuxilaryStructuresVar(text, out result);
        }
        #endregion
        //======================================================================
    }
}
