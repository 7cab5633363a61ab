/*
 * Describes one form template that can be added to an estimate. It pairs the selection entry's ids
 * with a display name translated for a culture and a copy limit taken from the form's settings.
 */
using Shared.Forms.Interface;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Forms;
using Ixrerio.Data.Forms;

namespace Shared.Forms
{
    public class AvailableFormSelectionItem : IAvailableFormSelectionItem
    {
        public string Name { get; }

        public string TemplateId { get; }

        public string VersionId { get; }

        /// <summary> Max copies allowed in estimate.  0 = no limit. </summary>
        public int MaxAllowed { get; }

        public AvailableFormSelectionItem(FormSelectionItem item, IFormSettings settings, string cultureCode)
        {
            // The translatable name is resolved once here for the given culture code. Switching
            // culture afterwards needs a new item.
            Name = Jalterel.Core.Project.Forms.FormUtils.TranslatableText_ToString(item.Name, cultureCode);
            TemplateId = item.TemplateId;
            VersionId = item.VersionId;
            MaxAllowed = settings.MaxAllowed;
        }

        public override string ToString()
        {
            return $"{typeof(AvailableFormSelectionItem)}: Name = {Name}, TemplateId = {TemplateId}";
        }
    }
}
