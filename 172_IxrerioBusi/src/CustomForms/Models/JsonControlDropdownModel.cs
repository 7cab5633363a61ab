/*
 * Treats the inherited selection options as a single-choice dropdown. SelectedIndex maps a
 * position in Options to the options' Selected flags and back, and OtherText reads and writes the
 * free text of the option marked as Other. A null Options list makes each member fall back to -1,
 * an empty string, false or no change.
 */
using System.Linq;
using Core.Sys.NoRes;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{
    public class JsonControlDropdownModel : JsonControlSelectionModel
    {
        public JsonControlDropdownModel([NotNull] JsonFormControl control, JsonGroupModel parentGroup, JsonFormHelper formHelper, EstData estData) : 
            base(control, parentGroup, formHelper, estData)
        {
        }

        public int SelectedIndex
        {
            get
            {
                if (Options == null)
                {
                    return -1;
                }

                var count = Options.Count;
                // Returns the position of the first selected option, so when several are flagged
                // the lowest index wins; none selected gives -1.
                for (var i = 0; i < count; i++)
                {
                    var jsonOptionModel = Options[i];
                    if (jsonOptionModel.Selected)
                    {
                        return i;
                    }
                }
                
                return -1;
            }
            set
            {
                if (Options == null)
                {
                    return;
                }

                for (var i = 0; i < Options.Count; i++)
                {
                    var jsonOptionModel = Options[i];
                    // Each option is set or cleared in turn, so at most one stays selected; an
                    // out-of-range value such as -1 clears them all.
                    jsonOptionModel.Selected = i == value;
                }
            }
        }

        public string OtherText
        {
            get
            {
                if (Options == null)
                {
                    return string.Empty;
                }

                foreach (var jsonOptionModel in Options.Where(option => option.IsOther))
                {
                    // Only the first Other option's text is returned.
                    return jsonOptionModel.OtherText;
                }
                return string.Empty;
            }
            set
            {
                if (Options == null)
                {
                    return;
                }

                foreach (var jsonOptionModel in Options.Where(option => option.IsOther))
                {
                    // Every Other option receives the text before a single refresh runs, and the
                    // refresh runs even when Options has no Other option.
                    jsonOptionModel.OtherText = value;
                }

                FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
            }
        }

        public bool ShowOtherTextEntry => Options != null && Options.Any(option => option.Selected && option.IsOther);
    }
}
