/*
 * Models one reference image view that can toggle between a structural image and a contents image
 * of the same reference, two sibling documents whose names differ only by a "-C" or "-S" ending.
 * After construction, LoadData looks up the named image in the main reference document and finds
 * its counterpart by swapping the ending. It then records which views exist and which toggle is
 * enabled. SwitchToStructuralView and SwitchToContentsView swap ImageDoc between the two cached
 * documents. None of the properties raise change notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class SearchReferenceControlModel : IModel
	{
		/// <summary>
		/// Both endings are two characters long; the trimming and swapping code removes exactly two
		/// characters, so the name handling depends on that length.
		/// </summary>
		public const string CONTENTS_IMAGE_ENDING = "-C";
		public const string STRUCTURES_IMAGE_ENDING = "-S";

		/// <summary>
		/// Cached by LoadData so the view switches only reassign ImageDoc; either may be null when
		/// the counterpart document is missing.
		/// </summary>
		private IHImageDoc _structuralImageDoc;
		private IHImageDoc _contentsImageDoc;
		private string _translatedRefName;

		/// <summary>
		/// After LoadData or a switch this pair is always opposite to IsStructuralEnabled: the
		/// toggle for the view already shown is disabled.
		/// </summary>
		internal bool IsContentsEnabled { get; private set; }

		internal bool IsStructuralEnabled { get; private set; }

		internal bool HasStructuralView { get; private set; }

		internal bool HasContentsView { get; private set; }

		[NotNull]
		public EDPL EDPL { get; private set; }

		public string ProfileCode { get; private set; }

		public string ReferenceName { get; private set; }

		public string TranslatedReferenceName
		{
			get { return _translatedRefName; }
			private set
			{
				// A null or empty value leaves the translated name unset. Example: "Roof-S" is
				// trimmed to "Roof" before translation, while "Roof" is translated as it is.
				if(!string.IsNullOrEmpty(value))
				{
					string referenceName = value;
					if(value.EndsWith(CONTENTS_IMAGE_ENDING) || value.EndsWith(STRUCTURES_IMAGE_ENDING))
					{
						referenceName = value.Substring(0, value.Length - 2);
					}
					_translatedRefName = EDPL.Translator.ReferenceSearchDescToDisplay(referenceName);
				}
			}
		}

		public IHMainReferenceDoc2 MainReferenceDoc { get; private set; }

		public IHImageDoc ImageDoc { get; private set; }

		public byte[] Image
		{
			get
			{
				// Null until LoadData finds the document, and also when the lookup result is not
				// an image document.
				return ImageDoc == null ? null : ImageDoc.Image;
			}
		}

		public string ToolTipText { get; set; }

		public bool IsToolTipVisible
		{
			get { return !string.IsNullOrEmpty(ToolTipText); }
		}

		public Rect HotSpot { get; set; }

		public IHHotSpotDoc HotSpotDoc { get; set; }

		public bool IsHotSpotVisible { get; set; }

		public bool IsCompactMode { get; set; }

		public ObservableCollection<SearchReferenceTreeViewNode> TreeViewNodes { get; private set; }

		public SearchReferenceTreeViewNode SelectedTreeViewNode { get; set; }

		public bool IsBusy { get; set; }

		public bool IsContents { get; private set; }

		public bool IsMatchingVendorItemsHidden { get; set; }

		public bool SketchMode { get; private set; }

		/// <summary>
		/// Performs no lookups; MainReferenceDoc stays null here, so LoadData on an instance built
		/// this way only invokes its callback.
		/// </summary>
		public SearchReferenceControlModel([NotNull] EDPL edpl, [NotNull] string profileCode, [NotNull] string referenceName, decimal sectionId, string selectedRoomName, bool isContents, bool sketchMode)
		{
			if (edpl == null)
			{
				throw new ArgumentNullException("edpl");
			}

			EDPL = edpl;
			ProfileCode = profileCode;
			ReferenceName = referenceName;
			// Must follow the EDPL assignment, because the TranslatedReferenceName setter uses
			// EDPL.Translator.
			TranslatedReferenceName = referenceName;
			IsContents = isContents;
			SketchMode = sketchMode;
			TreeViewNodes = new ObservableCollection<SearchReferenceTreeViewNode>();
		}

		/// <summary>
		/// Chains to the other constructor first, so the edpl check and field setup run before
		/// mainReferenceDoc is checked.
		/// </summary>
		public SearchReferenceControlModel([NotNull] EDPL edpl, [NotNull] IHMainReferenceDoc2 mainReferenceDoc, [NotNull] string profileCode, [NotNull] string referenceName, decimal sectionId, string selectedRoomName, bool isContents, bool sketchMode)
			: this(edpl, profileCode, referenceName, sectionId, selectedRoomName, isContents, sketchMode)
		{
			if (mainReferenceDoc == null)
			{
				throw new ArgumentNullException("mainReferenceDoc");
			}

			MainReferenceDoc = mainReferenceDoc;
		}

		public void LoadData(Action onComplete)
		{
			if(MainReferenceDoc == null)
			{
				OnComplete(onComplete);
				return;
			}

			// The as cast yields null when the named child is missing or is not an image document.
			ImageDoc = MainReferenceDoc.FindChild(ReferenceName) as IHImageDoc;

			IHImageDoc otherImageDoc = CheckRetrieveOtherDoc(ReferenceName);

			// IsContents decides which slot the looked-up image fills; e.g. with IsContents true
			// and "Roof-C" found, ImageDoc is the contents image, HasStructuralView depends on
			// whether "Roof-S" exists, and only the structural toggle is enabled.
			if (IsContents)
			{
				IsContentsEnabled = false;
				IsStructuralEnabled = true;

				HasContentsView = true;
				HasStructuralView = otherImageDoc != null;

				_contentsImageDoc = ImageDoc;
				_structuralImageDoc = otherImageDoc;
			}
			else
			{
				IsStructuralEnabled = false;
				IsContentsEnabled = true;

				HasStructuralView = true;
				HasContentsView = otherImageDoc != null;

				_contentsImageDoc = otherImageDoc;
				_structuralImageDoc = ImageDoc;
			}

			OnComplete(onComplete);
		}

		/// <summary>
		/// Swaps the two-character ending to name the counterpart: "Roof-C" looks up "Roof-S" and
		/// "Roof-S" looks up "Roof-C".
		/// </summary>
		private IHImageDoc CheckRetrieveOtherDoc(string referenceName)
		{
			if(MainReferenceDoc != null && !string.IsNullOrEmpty(referenceName))
			{
				string otherImageReferenceName = string.Empty;
				if (referenceName.EndsWith(CONTENTS_IMAGE_ENDING))
				{
					otherImageReferenceName = referenceName.Remove(referenceName.Length - 2, 2) + STRUCTURES_IMAGE_ENDING;
				}
				else if (referenceName.EndsWith(STRUCTURES_IMAGE_ENDING))
				{
					otherImageReferenceName = referenceName.Remove(referenceName.Length - 2, 2) + CONTENTS_IMAGE_ENDING;
				}

				IHImageDoc otherImageDoc = MainReferenceDoc.FindChild(otherImageReferenceName) as IHImageDoc;
				return otherImageDoc;
			}

			return null;
		}

		/// <summary>
		/// ImageDoc becomes null here if no structural document was found; HasStructuralView tells
		/// callers whether that is the case. TreeViewNodes is an ObservableCollection, so bound
		/// views see the clear.
		/// </summary>
		internal void SwitchToStructuralView()
		{
			ImageDoc = _structuralImageDoc;
			IsStructuralEnabled = false;
			IsContentsEnabled = true;

			TreeViewNodes.Clear();
		}

		internal void SwitchToContentsView()
		{
			IsContentsEnabled = false;
			IsStructuralEnabled = true;

			ImageDoc = _contentsImageDoc;

			TreeViewNodes.Clear();
		}

		/// <summary>
		/// Shared by both exits of LoadData so the callback runs once whether or not data was
		/// loaded; a null callback is ignored.
		/// </summary>
		private static void OnComplete(Action onComplete)
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
