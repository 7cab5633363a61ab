/*
 * Holds the answer to one control, with one property per kind of answer, and AnswerType chooses
 * which property is read. IsUnanswered checks only that property. AlertForRequiredApplies combines
 * it with IsRequired and IsShown to decide whether a missing required answer is flagged.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Jalterel.Core.Calculations;

namespace Ixrerio.Data.CustomForms.Json
{
    public class ResponseAnswer : IResponseAnswer
    {
        #region Constructors (2) 
        
        public ResponseAnswer(){}

        /// <summary>
        /// IsShown starts false, so no alert applies until a caller marks the answer as shown.
        /// </summary>
        public ResponseAnswer(string id, AnswerType type, bool isRequired )
        {
            ControlId = id;
            AnswerType = type;
            IsRequired = isRequired;
        }

        #endregion Constructors 

        #region Properties (11) 

        public string ControlId { get; set; }

        public bool IsRequired { get; set; }

        public bool IsShown { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText ImageSubfolderName { get; set; }

        public AnswerType AnswerType { get; set; }
        
        public string TextAnswer { get; set; }

        public int? IntAnswer { get; set; }

        public double? DoubleAnswer { get; set; }

        public DateTime? DateAnswer { get; set; }

        public byte[] SignatureAnswer { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteTypeConverter<ResponseOption>))]
        public IResponseOption SelectedOption { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteListTypeConverter<ResponseOption, IResponseOption>))]
        public List<IResponseOption> SelectedOptions { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteListTypeConverter<ResponseImageAnswer, IResponseImageAnswer>))]
        public List<IResponseImageAnswer> AttachedImageIds { get; set; }

        #endregion Properties 

        #region Methods (2) 

        #region Public Methods (2) 

        public bool IsUnanswered()
        {
            switch (AnswerType)
            {
                case AnswerType.Text:
                    // Only null or empty text counts as unanswered, and whitespace counts as an
                    // answer.
                    return string.IsNullOrEmpty(TextAnswer);
                case AnswerType.Int:
                    return !IntAnswer.HasValue;
                case AnswerType.Double:
                    // A value equal to zero under SysMath.CompareDoubles is treated as unanswered,
                    // like null: 2.5 is answered, 0.0 is not.
                    return DoubleAnswer.HasValue ? SysMath.CompareDoubles(DoubleAnswer.Value, 0.0f) == 0 : true;
                case AnswerType.Date:
                    return !DateAnswer.HasValue;
                case AnswerType.SingleSelection:
                    return SelectedOption == null;
                case AnswerType.MultiSelection:
                    // A null collection and an empty one both count as unanswered, here and in the
                    // two cases below.
                    return (SelectedOptions?.Count ?? 0) == 0;
                case AnswerType.Signature:
                    return (SignatureAnswer?.Length ?? 0) == 0;
                case AnswerType.ImageAttachments:
                    return (AttachedImageIds?.Count ?? 0) == 0;
                default:
                    // An unrecognised answer type is always reported as unanswered.
                    return true;
            }

        }

        public bool AlertForRequiredApplies()
        {
            // Example: an answer that is required and shown with an empty TextAnswer gives true,
            // while hiding the control gives false whatever the answer.
            return IsRequired && IsShown && IsUnanswered();
        }

        #endregion Public Methods 

        #endregion Methods 
    }
}
