/*
 * Resolves expression variables against an XVDataMHCalc instance. "IV_" names read input data
 * points from the calc object's InputData, with the same section and tag split and debug zero
 * check as MhEvalHandler. "LL" and "WW" return element 1 of StructX and StructY. Every other name
 * is handed to the shared-variable lookup of XVDataMH.
 */
using Core.Sys;


namespace XV
{
    //==========================================================================
    public class MhEvalHandlerS : EvalHandler
    {
        [NotNull]
        private XVDataMH _xvData;
        [NotNull]
        private XVDataMHCalc _dataCalc;
        //======================================================================
        public MhEvalHandlerS([NotNull] XVDataMH xvData, [NotNull] XVDataMHCalc calcData) : base((EvaluatorFlags)0)
        {
            _xvData = xvData;
            _dataCalc = calcData;
        }
        //======================================================================
        #region Methods ======================================================
        public override bool EvalVar([NotNull] string var, [NotNull] out object retResult)
        {
            retResult = 0.0;
            string upperVar = var.ToUpper();
            if (upperVar.IndexOf("IV_") == 0)
            {
                // Uses the original-case name, so "IV_Sec_Tag" gives section "Sec" and tag "Tag"
                // with their casing kept.
                string sectionAndTag = var.Substring(3);
                int underscoreIndex = sectionAndTag.IndexOf('_');
                if (underscoreIndex == -1)
                    return false;
                string validText = sectionAndTag.Substring(0, underscoreIndex);
                string validTag2 = sectionAndTag.Substring(underscoreIndex + 1);
                double inputDataPoint = XVData.GetInputDataPoint(_dataCalc.InputData, validText, validTag2);
                retResult = inputDataPoint;
                // A zero is accepted in debug mode only when the tag is a question in the named
                // section.
                if (_xvData._walkingDebugIH && inputDataPoint == 0.0)
                {
                    int questionSectionIndex = _xvData.GetQuestionSectionIndex(validText);
                    if (questionSectionIndex > -1)
                    {
                        Questions questions = _xvData.GetQuestions(questionSectionIndex);
                        int questionCount = questions.Count;
                        for (int i = 0; i < questionCount; i++)
                        {
                            if (validTag2 == questions[i].Tag)
                                return true;
                        }
                    }
                    return false;
                }
                return true;
            }
            if (upperVar == "LL")
            {
                // StructX and StructY are allocated with two elements, so index 1 is the last
                // valid slot.
                retResult = _dataCalc.StructX[1];
                return true;
            }
            if (upperVar == "WW")
            {
                retResult = _dataCalc.StructY[1];
                return true;
            }
            double value;
            // The original-case name is passed here, so any case handling is up to
            // GetSharedVariable.
            if (_xvData.GetSharedVariable(_dataCalc, var, out value))
            {
                retResult = value;
                return true;
            }
            return false;
        }
        #endregion
        //======================================================================
    }
}
