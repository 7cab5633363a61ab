/*
 * Captures a chosen option of a selection control as plain strings, along with its id, value and
 * other flag. It keeps the name in the display culture and a second name in the logic culture.
 */
using Newtonsoft.Json;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    public class ResponseOption : IResponseOption
    {
        #region Constructors (2) 

        public ResponseOption(){}

        public ResponseOption(JsonFormControlOption option, JsonFormHelper formHelper, Core.Sys.ScaledXML.Document estDataDoc)
        {
            Id = option.Id;
            IsOther = option.IsOther ?? false;
            Name = option.Name.ToString(formHelper.CultureCode);
            // Uses the logic culture's name, en-US unless the template sets another, so this name
            // does not follow the display culture.
            NameForLogic = option.Name.ToString(formHelper.LogicCultureInfo.Name);
            Value = option.Value;

            if ((option.IsOther ?? false))
            {
                // An other option bound to a text path takes both names from the document instead,
                // and without a path or a document it keeps the translated names.
                if (option.BindingToText?.EstDataPath != null && estDataDoc != null)
                {
                    var textStr = JsonAnswerUtils.GetValueFromEstimate_String(estDataDoc, option.BindingToText.EstDataPath);
                    Name = textStr;
                    NameForLogic = textStr;
                }
            }
        }

        #endregion Constructors 

        #region Properties (5) 

        public string Id { get; set; }

        public string Name { get; set; }

        public string NameForLogic { get; set; }

        public double? Value { get; set; }

        public bool IsOther { get; set; }

        #endregion Properties 
    }
}
