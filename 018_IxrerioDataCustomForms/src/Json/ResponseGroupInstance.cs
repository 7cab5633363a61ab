/*
 * Holds the answers of one group instance keyed by control id. A new instance gets a blank answer
 * for every control the group lists in ControlOrder.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    public class ResponseGroupInstance : IResponseGroupInstance
    {
        #region Constructors (2) 

        public ResponseGroupInstance(){}

        public ResponseGroupInstance(string id, IJsonFormGroup group)
        {
            Id = id;
            Answers = GetNewAnswersForGroupInstance(group);
        }

        #endregion Constructors 

        #region Properties (2) 

        public string Id { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteDictionaryTypeConverter<string, ResponseAnswer, IResponseAnswer>))]
        public Dictionary<string, IResponseAnswer> Answers { get; set; }

        #endregion Properties 

        #region Methods (2) 

        #region Public Methods (1) 

        public bool HasControlShown()
        {
            // Returns false when Answers is null or empty.
            return Answers?.Values.Any(a => a.IsShown) ?? false;
        }

        #endregion Public Methods 

        #region Private Methods (1) 

        private Dictionary<string, IResponseAnswer> GetNewAnswersForGroupInstance(IJsonFormGroup group)
        {
            var answers = new Dictionary<string, IResponseAnswer>();
            // Answers follow ControlOrder, not Controls. A control missing from ControlOrder gets
            // no answer, an id absent from Controls throws KeyNotFoundException, and a repeated id
            // makes Add throw.
            group.ControlOrder.ForEach(ctrlId =>
            {
                var control = group.Controls[ctrlId];
                var answerType = JsonAnswerUtils.GetAnswerType(control);
                // A null Required counts as not required. ImageSubfolderName is assigned by
                // reference only when it has translations, and otherwise stays null.
                var ans = new ResponseAnswer(ctrlId, answerType, control.Required ?? false)
                {
                    ImageSubfolderName = control.ImageSubfolderName?.Translations == null ? null: control.ImageSubfolderName
                };
                answers.Add(ctrlId, ans);
            });
            return answers;
        }

        #endregion Private Methods 

        #endregion Methods 
    }
}
