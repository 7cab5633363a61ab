/*
 * Fills two image lists, structural and contents, from the reference documents of the estimate's
 * profile database. LoadItems opens the database and then asks the state asynchronously whether
 * contents mode is available. The callback walks the reference document's children and sorts image
 * documents by their "-C" ending into ContentsItems or StructuralItems, each with a translated
 * display name. It finally invokes onComplete.
 */
using System;
using System.Collections.ObjectModel;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Defines as model for the reference search image list.
	/// </summary>
	public class SearchReferenceListControlModel : IModel
	{
		/// <summary>
		/// Two-character endings; LoadItems strips exactly two characters before translating a
		/// name.
		/// </summary>
		internal const string CONTENTS_REF_IMG_NAME_ENDING = "-C";
		internal const string STRUCTURES_REF_IMG_NAME_ENDING = "-S";

		[NotNull]
		public string ProfileCode { get; private set; }

		public IHMainReferenceDoc2 MainReferenceDoc { get; private set; }

		[NotNull]
		public EDPL EDPL { get; private set; }

		/// <summary>
		/// Defines the non-contents items.
		/// </summary>
		[NotNull]
		public ObservableCollection<ReferenceSearchImageListItem> StructuralItems { get; private set; }

		/// <summary>
		/// Defines the contents-only items.
		/// </summary>
		[NotNull]
		public ObservableCollection<ReferenceSearchImageListItem> ContentsItems { get; private set; }

		public bool IsBusy { get; set; }

		public bool SketchMode { get; private set; }

		public bool IsReadOnly { get; set; }

		public SearchReferenceListControlModel([NotNull] EDPL edpl, [NotNull] string profileCode, bool sketchMode)
		{
			if (edpl == null)
			{
				throw new ArgumentNullException("edpl");
			}

			EDPL = edpl;
			ProfileCode = profileCode;
			SketchMode = sketchMode;
			// Read once from the estimate; the setter is public, so callers can change it
			// afterwards.
			IsReadOnly = edpl.ED.IsReadOnlyStatus();
			StructuralItems = new ObservableCollection<ReferenceSearchImageListItem>();
			ContentsItems = new ObservableCollection<ReferenceSearchImageListItem>();
		}

		/// <summary>
		/// Loads the reference search images.
		/// </summary>
		public void LoadItems(Action onComplete)
		{
			// The database is opened with the estimate's own profile code, not with this model's
			// ProfileCode property.
			ItemHierarchy itemHierarchy = ItemHierarchy.OpenCurrentProfileDatabase(EDPL.ED.Info.ProfileCode);
			MainReferenceDoc = itemHierarchy.ReferenceDoc2;

			IHMainReferenceDoc2 mainDoc = MainReferenceDoc;
			EstData ed = EDPL.ED;
			// Without a reference document or core tables the lists are left as they are and
			// onComplete runs at once, before LoadItems returns.
			if (mainDoc == null || ed.Xm8Tables.Core == null)
			{
				OnComplete(onComplete);
				return;
			}

			// onComplete runs at the end of this callback, so callers must wait for it rather than
			// read the lists when LoadItems returns.
			ed.Xm8State.IsAvailableAsync(Core.Interface.ITables.AvailableEnum.ContentsMode, delegate(bool hasContents)
			{
				IHBaseDoc item;
				if (mainDoc.GetFirst(out item))
				{
					Translator translator = ed.Translator;
					Boolean isXactContents = this.EDPL.ED.Xm8State.IsXactContentsOnline;
					// A continue inside this do-while jumps to the GetNext condition, so skipped
					// items still advance the walk.
					do
					{
						IHImageDoc imageDoc = item as IHImageDoc;
						if (imageDoc != null)
						{
							String translatedDescription;
							string referenceName = item.Description;
							// Example: "Roof-C" becomes a contents item displayed as the
							// translation of "Roof" when contents mode is available, and is
							// dropped otherwise; it never reaches the structural list.
							if (referenceName.EndsWith(SearchReferenceListControlModel.CONTENTS_REF_IMG_NAME_ENDING))
							{
								if (hasContents)
								{
									translatedDescription = referenceName.Substring(0, referenceName.Length - 2);
									translatedDescription = translator.ReferenceSearchDescToDisplay(translatedDescription);
									this.ContentsItems.Add(new ReferenceSearchImageListItem(imageDoc.Image, imageDoc.Description, translatedDescription, true));
								}

								continue;
							}

							// While IsXactContentsOnline is true, every image without the contents
							// ending is skipped, so StructuralItems gets no additions.
							if (isXactContents)
							{
								continue;
							}

							translatedDescription = referenceName;
							// "Roof-S" and "Roof" both translate from "Roof"; the reference name
							// stored in the item keeps the full description.
							if (translatedDescription.EndsWith(SearchReferenceListControlModel.STRUCTURES_REF_IMG_NAME_ENDING))
							{
								translatedDescription = translatedDescription.Substring(0, referenceName.Length - 2);
							}
							translatedDescription = translator.ReferenceSearchDescToDisplay(translatedDescription);
							this.StructuralItems.Add(new ReferenceSearchImageListItem(imageDoc.Image, imageDoc.Description, translatedDescription, false));
						}
					} while (mainDoc.GetNext(ref item));
				}

				OnComplete(onComplete);
			});
		}

		/// <summary>
		/// Ignores a null callback.
		/// </summary>
		private static void OnComplete(Action onComplete)
		{
			if(onComplete!=null)
			{
				onComplete();
			}
		}
	}
}
