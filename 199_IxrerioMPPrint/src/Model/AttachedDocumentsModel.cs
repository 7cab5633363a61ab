using Core.MP.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// Model for attached documents smart list
	/// </summary>
	public class AttachedDocumentsModel : SmartListModel
	{
		/// <summary>
		/// Gets the meat of this application
		/// </summary>
		public EstData EstData { get; private set; }

		/// <summary>
		/// Gets or sets whether this model is busy loading data from an external source
		/// </summary>
		public bool IsBusy { get; set; }

		/// <summary>
		/// Gets or sets the content to describe the busy content
		/// </summary>
		public string BusyContent { get; set; }

		/// <summary>
		/// Creates a new model for attached documents
		/// </summary>
		public AttachedDocumentsModel(EstData estData)
		{
			EstData = estData;
		}

		/// <summary>
		/// Loads the necessary data into memory
		/// </summary>
		public void LoadData(Action onComplete)
		{
			// Rows are rebuilt from the estimate's attachment collection on every call, so the
			// list always mirrors the document rather than accumulating.
			var docs = EstData.EstimateDoc.AttachedDocs;
			var rows = new List<SmartListRow>();

			//	Populate SmartListModel with attached documents
			rows.AddRange(docs.Select(item => new AttachedDocumentRow(item.Filename, item.FileSize, item.MemorializedType, item.Archived) { ID = item.ID }));

			//	Update items
			SetListData(rows);
			//	Tell the client we're done
			SysAction.RunAction(onComplete);
		}

		/// <summary>
		/// Refreshes the content of this model
		/// </summary>
		public void Refresh()
		{
			//	Start waiting for data
			WaitingForData = true;
			//	Load the data
			LoadData(() =>
			{
				//	Stop waiting
				WaitingForData = false;
			});
		}

		/// <summary>
		/// Uploads selected <see cref="AttachedDocument"/>s in the given filenames to the project attachments folder
		/// </summary>
		/// <param name="docs"></param>
		/// <param name="onComplete"></param>
		public void UploadDocuments(AttachedDocuments docs, Action onComplete)
		{
			// The enumerator exposes a first/next pair rather than IEnumerable, so an empty
			// collection skips the loop entirely and only the list reload runs.
			if (docs.GetFirst(out var doc))
			{
				do
				{
					//	Copy each file into attachments
					var num = 0;
					var path = default(string);
					// Ixrerio.Data.ProjDoc's list has no add-already-in-storage form: the file's bytes are added under a
					// unique name (its extension taken from the filename).
					EstData.EstimateDoc.AttachedDocs.Add(doc.Attachment, doc.Filename, out num, out path);

				} while (docs.GetNext(ref doc));
			}
			//	Refresh
			LoadData(onComplete);
		}

		/// <summary>
		/// Deletes the <see cref="AttachedDocument"/>s in the given filenames from the project directory structure
		/// </summary>
		/// <param name="fileNames"></param>
		/// <param name="onComplete"></param>
		public void DeleteDocuments(ICollection<string> fileNames, Action onComplete)
		{
			//	Lookup attachments that are selected in UI
			var attachments = EstData.EstimateDoc.AttachedDocs;
			//	Find files to delete
			var toDelete = new List<AttachedDocument>();
			// Matches are gathered first and removed afterwards so the collection is not changed
			// while it is being walked with GetNext.
			if (attachments.GetFirst(out var doc))
			{
				do
				{
					//	If this attachment has a matching file name, delete it
					if (fileNames.Contains(doc.Filename))
					{
						toDelete.Add(doc);
					}
				} while (attachments.GetNext(ref doc));
			}

			// Every attachment whose filename is in the set is removed, so duplicate filenames are
			// all deleted together.
			foreach (var item in toDelete)
			{
				attachments.Remove(item);
			}

			//	Refresh list
			LoadData(onComplete);
		}
	}
}
