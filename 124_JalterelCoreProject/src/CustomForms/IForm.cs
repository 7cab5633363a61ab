/*
 * A custom form made of sections keyed by integer; the sections hold question groups, then
 * questions, then answers. The print, upload and maximum-count settings are nullable, so they can
 * be left unset.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms
{
	public interface IForm
    {
        int Id { get; set; }
        string DbCode { get; set; }
        string Title { get; set; }
        string Description { get; }
        string Type { get; }
        Dictionary<int, IFormSection> Sections { get; }
        
        bool? CanPrint { get; }
        bool PrintMe { get; set; }
        bool? CanUpload { get; }
        int? MaxAllowed { get; }

        void CleanUp();
    }
}
