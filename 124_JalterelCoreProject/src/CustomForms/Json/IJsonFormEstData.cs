/*
 * A form instance stored in an estimate: its Guid in the estimate, its published and template
 * references, its title and its responses. Queries on it resolve image folder ids and image
 * subfolders for each culture, report whether image controls exist, give a group instance's
 * position and the count of instances, and gather image answers by folder id.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IJsonFormEstData
    {
        Guid IdInEst { get; set; }

        string PublishedId { get; set; }
        string FormTemplateId { get; set; } // Database reference for what's in the estimate
        string Title { get; set; }
        IResponses Responses { get; set; }

		string GetImageFolderId(string instanceId, ITranslatableText subFolderName);
		bool HasAttachImageControls();
		bool UsesFormDefaultImageFolder();
		Dictionary<string, string> GetImageSubFoldersById(string cultureCode);
		int GetOrderNumberOfGroupInstance(string groupId, string instanceId);
        int GetCountOfGroupInstances(string groupId);
        bool InEstDataAtCreation();
		Dictionary<string, List<IResponseAnswer>> GetImageAnswersByFolderId();
	}
}
