/*
 * Commercial variant of the results page: it keeps the commercial data and writer objects, hands
 * them to the base Results setup, and fills the purpose and quality labels. Both loaders walk a
 * question list, translate each description for the current profile code, and keep the text of the
 * question whose tag equals the stored answer tag. If no question matches, the label is set to an
 * empty string. Initialize must run before either loader, since both read the fields it sets.
 */
using System.Windows.Forms;
using Ixrerio.UI.Low;
using Ixrerio.UI.Writer;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Print;
using Ixrerio.Data.XV;
using XV.UI;
using Core.Sys;

namespace XV.UI.Commercial
{
    /// <summary>
    /// Summary description for ResultsCmc.
    /// </summary>
    class ResultsCmc : Results
    {
        private XVDataCmc _pXVData;
        private XVWriterCmc _pXVWrit;

        public ResultsCmc ()
        {
        }//ResultsCmc()

        public void Initialize(XVDataCmc xvData,XVWriterCmc xvWrit,int pageID)
        {
            // The typed references are stored before base.Initialize so they are already set if
            // the base setup calls back into LoadPurpose or LoadQuality; pageID is passed in two
            // argument positions.
            _pXVWrit = xvWrit;
            _pXVData = xvData;

            base.Initialize(xvData,xvWrit,pageID,true,pageID);
        }//Initialize

        protected override string LoadPurpose ()
        {
            Questions questions = _pXVData.GetQuestions(0);
            ABSymbolTree3Doc vars = _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();

            int questionCount = questions.Count;
            XVData.CreateSectionFilter(filter,XVDataCmc.cmcSectionTags[0]);
            string curPurpTag = _pXVData.PurposeOrUse;
            string curPurpDesc = "";

            for(int i = 0; i < questionCount; i++)
            {
                string tag              = questions[i].Tag;
                string questionDesc     = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc , _pXVData.ProfileCode);
                string classDesc        = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Group, _pXVData.ProfileCode);

                string puposeDesc;
                // Grouped questions show as "group -- question"; e.g. group "Office" and question
                // "General" give "Office -- General", while an empty group leaves only the
                // question text.
                if(classDesc.Length > 0)
                {
                    puposeDesc = classDesc + " -- " + questionDesc;
                }//if
                else
                {
                    puposeDesc = questionDesc;
                }//else

                // The loop does not stop at a match, so if several questions share the tag, the
                // last one wins.
                if(curPurpTag == tag)
                {
                    curPurpDesc = puposeDesc;
                }//if
            }//for

            string answer = curPurpDesc;
            
            _lblPurpose.Text = answer;
            return answer;
        }//LoadPurpose

        protected override void LoadQuality ()
        {
            Questions questions = _pXVData.GetQualities(false,false);
            ABSymbolTree3Doc vars = _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();

            int questionCount = questions.Count;
            XVData.CreateSectionFilter(filter,XVDataCmc.cmcSectionTags[11]);
            // The current quality tag is read for section index 11 of the commercial section tags
            // and compared with each quality question's tag.
            string curPurpTag = _pXVData.GetStructQuality(11,XVDataCmc.cmcSectionTags[11]);
            string curPurpDesc = "";

            for(int i = 0; i < questionCount; i++)
            {
                string tag              = questions[i].Tag;
                string questionDesc     = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc , _pXVData.ProfileCode);

                if(curPurpTag == tag)
                {
                    curPurpDesc = questionDesc;
                }//if
            }//for

            string answer = curPurpDesc;
            
            // Unlike LoadPurpose, the matched text is only shown on the label and not returned.
            _lblQuality.Text = answer;
        }//LoadQuality
    }//class

}//namespace
