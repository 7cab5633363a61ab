/*
 * Builds, for each kind of mergeable document, a sorted list of the items that can still be added,
 * leaving out any already chosen. LoadUsedDocuments must run first: it splits the caller's
 * UsedItems into six string lists, and the loaders check against these lists.
 * LoadAvailableDocuments then chains six loaders through callbacks. Each loader resets and fills
 * one Avail collection before the next starts, and the caller's callback runs only after the last
 * one. Estimate reports, claim reports and templates come from asynchronous lookups, while
 * attachments, photos and sketches are built in place. RemoveItem and ResetAvailDocs later adjust
 * or re-sort the filled collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.ClaimManager.Model
{
	public class AddMergeDocumentsModel : IModel
	{
		#region Constants
		/// <summary>
		/// FilterID value that GetPreliminaryPhotosCount treats as marking an image as preliminary.
		/// </summary>
		private const string PRELIM_ID = "UIG2";
		/// <summary>
		/// Backing field for ALLOWED_EXTENSIONS; it is static, so every instance shares the one
		/// list.
		/// </summary>
		private static List<string> _allowedExtensions;
		#endregion
		#region Constructors
		public AddMergeDocumentsModel(EstData estData,
			ObservableCollection<MergeDocumentItem> usedItems,
			bool isPrelim)
		{
			EstData = estData;
			UsedItems = usedItems;
			IsPrelimRpt = isPrelim;
		}
		#endregion
		/// <summary>
		/// Set once by the constructor; UsedItems supplies the names that are matched out of the
		/// available lists.
		/// </summary>
		private EstData EstData { get; set; }
		private ObservableCollection<MergeDocumentItem> UsedItems { get; set; }
		private bool IsPrelimRpt { get; set; }

		public ObservableCollection<MergeDocumentItem> AvailAttachDocs { get; private set; }
		public ObservableCollection<MergeDocumentItem> AvailClaimReports { get; private set; }
		public ObservableCollection<MergeDocumentItem> AvailEstReports { get; private set; }
		public ObservableCollection<MergeDocumentItem> AvailPhotoDocs { get; private set; }
		public ObservableCollection<MergeDocumentItem> AvailSketchDocs { get; private set; }
		public ObservableCollection<MergeDocumentItem> AvailTemplateDocs { get; private set; }
		public ObservableCollection<string> UsedAttachDocs { get; private set; }
		public ObservableCollection<string> UsedClaimReports { get; private set; }
		public ObservableCollection<string> UsedEstReports { get; private set; }
		public ObservableCollection<string> UsedPhotoDocs { get; private set; }
		public ObservableCollection<string> UsedSketchDocs { get; private set; }
		public ObservableCollection<string> UsedTemplateDocs { get; private set; }
		/// <summary>
		/// Built on first access and then returned as the same list instance, so a caller that
		/// changes it changes it for all later callers.
		/// </summary>
		public static List<string> ALLOWED_EXTENSIONS
		{
			get
			{
				if (_allowedExtensions != null)
					return _allowedExtensions;
				_allowedExtensions = new List<string>
				{
					".doc",
					".docm",
					".docx",
					".dotx",
					".pdf",
					".xls",
					".xlsm",
					".xlsx",
					".xltx",
					".txt"
				};
				return _allowedExtensions;
			}
		}
		public string SelectedType { get; set; }

		/// <summary>
		/// Attachments and templates are recorded by Description, because their loaders compare
		/// file names and template display text; the other kinds are compared by DocName. Items of
		/// any other DocType are ignored. onComplete runs synchronously once all six lists are
		/// rebuilt.
		/// </summary>
		public void LoadUsedDocuments(Action onComplete)
		{
			UsedEstReports = new ObservableCollection<string>();
			UsedClaimReports = new ObservableCollection<string>();
			UsedAttachDocs = new ObservableCollection<string>();
			UsedTemplateDocs = new ObservableCollection<string>();
			UsedPhotoDocs = new ObservableCollection<string>();
			UsedSketchDocs = new ObservableCollection<string>();
			foreach (MergeDocumentItem item in UsedItems)
			{
				switch (item.DocumentType)
				{
					case MergeDocumentItem.DocType.ESTIMATE_REPORTS:
						UsedEstReports.Add(item.DocName);
						break;
					case MergeDocumentItem.DocType.CLAIM_REPORTS:
						UsedClaimReports.Add(item.DocName);
						break;
					case MergeDocumentItem.DocType.ATTACHED_DOCUMENTS:
						UsedAttachDocs.Add(item.Description);
						break;
					case MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS:
						UsedTemplateDocs.Add(item.Description);
						break;
					case MergeDocumentItem.DocType.PHOTOGRAPHS:
						UsedPhotoDocs.Add(item.DocName);
						break;
					case MergeDocumentItem.DocType.SKETCH:
						UsedSketchDocs.Add(item.DocName);
						break;
				}
			}
			onComplete.Invoke();
		}

		/// <summary>
		/// The order is estimates, claim reports, attachments, templates, photos, sketches. Each
		/// loader receives the rest of the chain as its callback, so no loader starts before the
		/// ones ahead of it have finished.
		/// </summary>
		public void LoadAvailableDocuments(Action onComplete)
		{
			LoadEstimateReports(
				() =>
					LoadClaimDocuments(
						() =>
							LoadAttachDocuments(
								() =>
									LoadTemplDocuments(() => LoadPhotoDocuments(() => LoadSketchDocuments(onComplete))))));
		}
		/// <summary>
		/// The collection is recreated empty here and filled later in FinishGetReportDocs, after
		/// two asynchronous steps: first the report filter, then the selection items.
		/// </summary>
		private void LoadEstimateReports(Action onComplete)
		{
			AvailEstReports = new ObservableCollection<MergeDocumentItem>();

			PrintLib.GetEstimateReportFilterAsync(EstData, false, filter => OnGetFilterComplete(filter, onComplete));
		}

		private void LoadClaimDocuments(Action onComplete)
		{
			AvailClaimReports = new ObservableCollection<MergeDocumentItem>();
			List<MergeDocumentItem> claimList = new List<MergeDocumentItem>();

			// rpt comes from the shared CoreTables, so its current Types are saved in schTypes and
			// restored in the callback after the claim list is filled.
			IReportTemplate rpt = EstData.Xm8State.CoreTables.ReportTemplate;

			var culture = EstData.Xm8State.Translator.Culture;
			CompanyTypeEnum companyTypeEnum = EstData.Xm8State.CompanyType;
			var profileId = EstData.Info.ProfileCode;
			TemplateTypeEnum[] schTypes = rpt.Types;
			//Form and Letter
			rpt.Types = new[]
			{
				TemplateTypeEnum.Form,
				TemplateTypeEnum.FormLetter,
				TemplateTypeEnum.Letter
			};
			rpt.GetSelecitonItemsAsync(
				companyTypeEnum,
				profileId,
				rpt.Types,
				items =>
				{
					// PHOTO_SHEET is kept out here because LoadPhotoDocuments offers it separately
					// under photographs.
					claimList.AddRange(items.Where(item => !UsedClaimReports.Contains(item.Name))
						.Where(item => !item.Name.Equals("PHOTO_SHEET"))
						.Select
						(
							item =>
								new MergeDocumentItem
								(
									Report.GetReportDescription(culture, item.Desc),
									item.Name,
									MergeDocumentItem.DocType.CLAIM_REPORTS
								)
						)
					);
					//Sort
					claimList.Sort(CompareMergeItems);
					foreach (MergeDocumentItem docItem in claimList)
					{
						AvailClaimReports.Add(docItem);
					}
					// The saved types are restored only when this callback runs, so the form and
					// letter types stay on rpt until then.
					rpt.Types = schTypes;

					onComplete.Invoke();
				});
		}

		private void LoadAttachDocuments(Action onComplete)
		{
			AvailAttachDocs = new ObservableCollection<MergeDocumentItem>();
			var attachList = new List<MergeDocumentItem>();
			// Attachments are read synchronously from the estimate data through a GetFirst/GetNext
			// cursor.
			AttachedDocuments attachDocs = EstData.AttachedDocs;
			AttachedDocument dbAttachDoc;
			if (attachDocs.GetFirst(out dbAttachDoc))
			{
				// Inside this do-while, continue jumps to the GetNext condition, so a skipped file
				// still advances the cursor. For example, "scan.jpg" is skipped, and "claim.docx"
				// is kept unless it is already used.
				do
				{
					var name = dbAttachDoc.Filename;
					// Only files with a listed extension can be merged. The match is
					// case-insensitive, so ".PDF" is accepted.
					if (!ALLOWED_EXTENSIONS.Contains(Path.GetExtension(name), StringComparer.OrdinalIgnoreCase) || UsedAttachDocs.Contains(name))
						continue;
					// The file name is the description that is shown and sorted on. The attachment
					// ID becomes the name, written invariantly, so ID 42 becomes "42".
					attachList.Add
					(
						new MergeDocumentItem
						(
							name,
							dbAttachDoc.ID.ToString(CultureInfo.InvariantCulture),
							MergeDocumentItem.DocType.ATTACHED_DOCUMENTS
						)
					);
				} while (attachDocs.GetNext(ref dbAttachDoc));
			}
			//Sort
			attachList.Sort(CompareMergeItems);
			foreach (MergeDocumentItem docItem in attachList)
			{
				AvailAttachDocs.Add(docItem);
			}
			onComplete.Invoke();
		}

		/// <summary>
		/// Templates come from an OfficeTemplate initialised with the estimate's state. Each one is
		/// matched against used items by its display text, and its Profile is stored as the item
		/// name.
		/// </summary>
		private void LoadTemplDocuments(Action onComplete)
		{
			AvailTemplateDocs = new ObservableCollection<MergeDocumentItem>();
			var templateList = new List<MergeDocumentItem>();
			var profileID = string.Empty;
			var offTemplate = new OfficeTemplate();
			offTemplate.Initialize(EstData.Xm8State);
			offTemplate.GetTemplateListAsync
			(
				profileID,
				templates =>
				{
					foreach (TemplateItem template in templates)
					{
						var description = template.DisplayText;
						var userGroup = template.Profile;
						if (!UsedTemplateDocs.Contains(description))
						{
							templateList.Add
							(
								new MergeDocumentItem
								(
									description,
									userGroup,
									MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS
								)
							);
						}
					}
					//Sort
					templateList.Sort(CompareMergeItems);
					foreach (MergeDocumentItem docItem in templateList)
					{
						AvailTemplateDocs.Add(docItem);
					}
					onComplete.Invoke();
				}
			);
		}

		private void LoadPhotoDocuments(Action onComplete)
		{
			// Photos are offered as a single PHOTO_SHEET entry whose text carries the image count
			// from GetPhotoDescription, and only while that entry is not already used.
			AvailPhotoDocs = new ObservableCollection<MergeDocumentItem>();

			if (!UsedPhotoDocs.Contains("PHOTO_SHEET"))
			{
				var photoText = GetPhotoDescription(IsPrelimRpt, EstData.Images);
				AvailPhotoDocs.Add(new MergeDocumentItem
				(
					photoText,
					"PHOTO_SHEET",
					MergeDocumentItem.DocType.PHOTOGRAPHS
				));
			}
			onComplete.Invoke();
		}

		private void LoadSketchDocuments(Action onComplete)
		{
			// Sketches are likewise one fixed SKETCH entry, left out once used.
			AvailSketchDocs = new ObservableCollection<MergeDocumentItem>();
			if (!UsedSketchDocs.Contains("SKETCH"))
			{
				AvailSketchDocs.Add(new MergeDocumentItem
				(
					"Sketch",
					"SKETCH",
					MergeDocumentItem.DocType.SKETCH
				));
			}
			onComplete.Invoke();
		}

		/// <summary>
		/// Second step of estimate loading: with the filter in hand, it requests selection items
		/// for the company type and profile, passing null for the type list, and hands them with
		/// the filter to FinishGetReportDocs.
		/// </summary>
		private void OnGetFilterComplete(EstimateReportFilter filter,
			Action onComplete)
		{
			IXm8State xm8State = EstData.Xm8State;
			xm8State.CoreTables.ReportTemplate.GetSelecitonItemsAsync
				(
					xm8State.CompanyType,
					EstData.Info.ProfileCode,
					null,
					items =>
					{
						FinishGetReportDocs(items, filter, onComplete);
					}
			);
		}

		private void FinishGetReportDocs(List<ReportTemplateSelectionItem> items,
			EstimateReportFilter filter, Action onComplete)
		{
			// Narrows the items by the filter first, then removes names already used, translates
			// each description for the current culture and appends the sorted result.
			items = PrintLib.GetFilteredItems(items, filter);
			var estList = items.Where(item => !UsedEstReports.Contains(item.Name))
				.Select
				(
					item =>
						new MergeDocumentItem
						(
							Report.GetReportDescription
								(
									EstData.Xm8State.Translator.Culture,
									item.Desc
								),
							item.Name,
							MergeDocumentItem.DocType.ESTIMATE_REPORTS
						)
				).ToList();
			//Sort
			estList.Sort(CompareMergeItems);
			foreach (var docItem in estList)
			{
				AvailEstReports.Add(docItem);
			}

			onComplete.Invoke();
		}

		/// <summary>
		/// Orders items by Description with an ordinal, case-insensitive comparison, so "apple"
		/// sorts before "Banana" whatever the culture.
		/// </summary>
		private static int CompareMergeItems(MergeDocumentItem item1, MergeDocumentItem item2)
		{
			return string.Compare(item1.Description, item2.Description, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Removes the item from the Avail list of its kind; if the item is not in that list, the
		/// list is left unchanged.
		/// </summary>
		public void RemoveItem(MergeDocumentItem item)
		{
			switch (item.DocumentType)
			{
				case MergeDocumentItem.DocType.ESTIMATE_REPORTS:
					AvailEstReports.Remove(item);
					break;
				case MergeDocumentItem.DocType.CLAIM_REPORTS:
					AvailClaimReports.Remove(item);
					break;
				case MergeDocumentItem.DocType.ATTACHED_DOCUMENTS:
					AvailAttachDocs.Remove(item);
					break;
				case MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS:
					AvailTemplateDocs.Remove(item);
					break;
				case MergeDocumentItem.DocType.PHOTOGRAPHS:
					AvailPhotoDocs.Remove(item);
					break;
			}
		}

		/// <summary>
		/// With isPrelim set, only images tagged PRELIM_ID are counted: 5 images with 2 tagged give
		/// "Preliminary Photos (2)". Otherwise all images are counted, giving "Photos (5)".
		/// </summary>
		public static string GetPhotoDescription(bool isPrelim, ProjImagesDoc images)
		{
			int counter = isPrelim
				? GetPreliminaryPhotosCount(images)
				: images.Count;

			return (isPrelim ? "Preliminary " : "") + "Photos (" + counter + ")";
		}

		/// <summary>
		/// Null images are skipped; continue in the do-while still reaches GetNext, so counting
		/// carries on to the end.
		/// </summary>
		private static int GetPreliminaryPhotosCount(ProjImagesDoc images)
		{
			var counter = 0;
			ProjImageDoc image;

			if (images.GetFirst(out image))
			{
				do
				{
					if (image == null || image.FilterID != PRELIM_ID)
						continue;
					++counter;
				} while (images.GetNext(ref image));
			}
			return counter;
		}

		/// <summary>
		/// Sorts the chosen Avail collection in place and keeps the same instance, so anything
		/// bound to it sees the new order. For a type outside the cases, the fresh empty collection
		/// is sorted and nothing visible changes.
		/// </summary>
		public void ResetAvailDocs(MergeDocumentItem.DocType type)
		{
			ObservableCollection<MergeDocumentItem> enumerableList = new ObservableCollection<MergeDocumentItem>();
			switch (type)
			{
				case MergeDocumentItem.DocType.ATTACHED_DOCUMENTS:
					enumerableList = AvailAttachDocs;
					break;
				case MergeDocumentItem.DocType.CLAIM_REPORTS:
					enumerableList = AvailClaimReports;
					break;
				case MergeDocumentItem.DocType.ESTIMATE_REPORTS:
					enumerableList = AvailEstReports;
					break;
				case MergeDocumentItem.DocType.PHOTOGRAPHS:
					enumerableList = AvailPhotoDocs;
					break;
				case MergeDocumentItem.DocType.SKETCH:
					enumerableList = AvailSketchDocs;
					break;
				case MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS:
					enumerableList = AvailTemplateDocs;
					break;
			}

			// The items are copied to a separate list before Clear empties the collection they
			// came from.
			List<MergeDocumentItem> list = enumerableList.ToList();
			list.Sort(CompareMergeItems);
			enumerableList.Clear();
			foreach (MergeDocumentItem item in list)
			{
				enumerableList.Add(item);
			}
		}
	}
}
