/*
 * Tracks the results of a vendor import: four counters plus lists of warning and error messages.
 * Partial results merge through CombineWith, and Status and the text properties summarize them.
 * SaveToDoc flattens everything into the document's StatusData string, and LoadFromDoc (also run
 * by the document constructor) parses that string back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Project.ProjDoc;

using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
	public class ImportVendorStatus
	{
		public ImportVendorStatus() {}
		public ImportVendorStatus(VendorRequestDoc doc) { LoadFromDoc(doc); }
		/// <summary>
		/// Adds the other result's four counts to this one and appends its warnings and errors
		/// after the existing ones; the other instance is left unchanged.
		/// </summary>
		public void CombineWith(ImportVendorStatus a)
		{
			this.ItemsImported += a.ItemsImported;
			this.NotesImported += a.NotesImported;
			this.DocsImported += a.DocsImported;
			this.PhotosImported += a.PhotosImported;
			this.Warnings.AddRange(a.Warnings);
			this.Errors.AddRange(a.Errors);
		}
		public ImportVendorErrorStatus Status
		{
			// Any error gives Error, even when there are warnings; warnings alone give Warning; an
			// empty result gives Success.
			get { return Errors.Count > 0 ? ImportVendorErrorStatus.Error : (Warnings.Count > 0 ? ImportVendorErrorStatus.Warning : ImportVendorErrorStatus.Success); }
		}
		public int TotalImported { get { return ItemsImported + NotesImported + DocsImported + PhotosImported; } }
		/// <summary>
		/// With no warnings and errors ["x"], the text "; x" is trimmed to "x"; with neither list
		/// filled, "; " trims to an empty string.
		/// </summary>
		public string WarningsAndErrors { get { return (string.Join(", ", Warnings) + "; " + string.Join(", ", Errors)).Trim(';').Trim(); } }
		public string WarningsAndErrorsNewLines { get { return (string.Join("\n", Warnings) + "\n\n " + string.Join("\n", Errors)).Trim(); } }

		private const char DOC_STATUS_DELIMITER = '|';
		private const char DOC_STATUS_MESSAGE_DELIMITER = '^';
		public void SaveToDoc(IVendorRequestDoc doc)
		{
			var docStatus = string.Empty;
			docStatus += ItemsImported.ToString() + DOC_STATUS_DELIMITER;
			docStatus += NotesImported.ToString() + DOC_STATUS_DELIMITER;
			docStatus += DocsImported.ToString() + DOC_STATUS_DELIMITER;
			docStatus += PhotosImported.ToString() + DOC_STATUS_DELIMITER;
			// Each message is followed by '^'. For example, 3 items, 1 note, 0 docs, 2 photos,
			// warning "w" and no errors give "3|1|0|2|w^|".
			docStatus += Warnings.Aggregate(string.Empty, (c, w) => c + w + DOC_STATUS_MESSAGE_DELIMITER) + DOC_STATUS_DELIMITER;
			docStatus += Errors.Aggregate(string.Empty, (c, e) => c + e + DOC_STATUS_MESSAGE_DELIMITER);

			doc.StatusData = docStatus;
		}
		public void LoadFromDoc(VendorRequestDoc docStatus)
		{
			// Only a string that splits into exactly six parts is read. A message containing '|'
			// changes that count, and then nothing is loaded and every field keeps its value.
			var statusItems = docStatus.StatusData.Split(DOC_STATUS_DELIMITER);
			if(statusItems.Length == 6)
			{
				// A part that does not parse sets its counter to 0.
				int.TryParse(statusItems[0], out ItemsImported);
				int.TryParse(statusItems[1], out NotesImported);
				int.TryParse(statusItems[2], out DocsImported);
				int.TryParse(statusItems[3], out PhotosImported);
				Warnings.Clear();
				// The trailing '^' leaves an empty last entry, so empty entries are dropped.
				Warnings.AddRange(statusItems[4].Split(DOC_STATUS_MESSAGE_DELIMITER).ToList().Where(message => !string.IsNullOrEmpty(message)));
				Errors.Clear();
				Errors.AddRange(statusItems[5].Split(DOC_STATUS_MESSAGE_DELIMITER).ToList().Where(message => !string.IsNullOrEmpty(message)));
			}
		}

		public int ItemsImported;
		public int NotesImported;
		public int DocsImported;
		public int PhotosImported;
		public List<string> Warnings = new List<string>();
		public List<string> Errors = new List<string>();
	}
}
