using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Core.UI;
using Core.Data.Estimation;
using Ixrerio.Data.XV;

namespace XV.UI.ManufacturedHome
{
	/// <summary>
	/// SiteBuiltAttachments is a custom user control for managing a variable number of site-built attachment items.
	/// </summary>
	public class SiteBuiltAttachments : System.Windows.Forms.UserControl, IPickListResizable
	{
		#region Events

		/// <summary>
		/// Occurs when the picklist starts resizing.
		/// </summary>
		public event PicklistStartResizeEventHandler PicklistStartResize;

		/// <summary>
		/// Occurs when the picklist has finished resizing.
		/// </summary>
		public event PicklistFinishResizeEventHandler PicklistFinishResize;

		/// <summary>
		/// Raised when the user changes an <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem</see>.
		/// </summary>
		public event System.EventHandler SiteBuiltAttachmentChanged;

		#endregion

		#region Fields

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible roof types.
		/// </summary>
		private QuestionSectionItemsInfo _roofTypeQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible types of profiles.
		/// </summary>
		private QuestionSectionItemsInfo _profileQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible types of foundation shapes.
		/// </summary>
		private QuestionSectionItemsInfo _foundationShapeQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible foundation types.
		/// </summary>
		private QuestionSectionItemsInfo _foundationTypeQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible types of foundation materials.
		/// </summary>
		private QuestionSectionItemsInfo _foundationMaterialQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible roofCovering types.
		/// </summary>
		private QuestionSectionItemsInfo _roofCoveringQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible exteriorWallFinish types.
		/// </summary>
		private QuestionSectionItemsInfo _exteriorWallFinishQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible floorCovering types.
		/// </summary>
		private QuestionSectionItemsInfo _floorCoveringQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible wallFinish types.
		/// </summary>
		private QuestionSectionItemsInfo _wallFinishQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible roomFeatures types.
		/// </summary>
		private QuestionSectionItemsInfo _roomFeaturesQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible kitchenAppliances types.
		/// </summary>
		private QuestionSectionItemsInfo _kitchenAppliancesQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible countertop types.
		/// </summary>
		private QuestionSectionItemsInfo _countertopQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible cabinetFeatures types.
		/// </summary>
		private QuestionSectionItemsInfo _cabinetFeaturesQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of all possible bathroomFixture types.
		/// </summary>
		private QuestionSectionItemsInfo _bathroomFixtureQuestions = null;

		/// <summary>
		/// A <see cref="QuestionSectionItemsInfo">list</see> of default foundation types.
		/// </summary>
		private QuestionSectionItemsInfo _defaultFoundationTypes = null;

		/// <summary>
		/// A item identifying whether the user controls are set to read-only.
		/// </summary>
		private bool _readOnly;

		/// <summary>
		/// A value named _xvMinYear.
		/// </summary>
		private Int32 _xvMinYear;

		/// <summary>
		/// A value named _canShowErrorIcons.
		/// </summary>
		private bool _canShowErrorIcons;

		/// <summary>
		/// A reference to the <see cref="XVWriter">FendaNex Valuation writer object</see>.
		/// </summary>
		private XVWriterMH _xvWrit;

		/// <summary>
		/// Required component(s)
		/// </summary>
		private readonly System.ComponentModel.Container components = null;

		#endregion

		/// <summary>
		/// A reference collection to the site built attachment class.
		/// </summary>
		public List<SiteBuiltAttachmentItem> _siteBuiltAttachmentItemArray = new List<SiteBuiltAttachmentItem>();

		/// <summary>
		/// Initializes a new instance of the <see cref="T:SiteBuiltAttachments">SiteBuiltAttachments class</see>.
		/// </summary>
		public SiteBuiltAttachments()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is called when creating the component to initialize event handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SiteBuiltAttachments
			// 
			this.Name = "SiteBuiltAttachments";
			this.Size = new System.Drawing.Size(750, 40);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Sets the list of default foundation types.
		/// </summary>
		public QuestionSectionItemsInfo DefaultFoundationTypes
		{
			// Setting the list also pushes it into every item already in the list, so items added
			// before this assignment still get the defaults.
			set
			{
				_defaultFoundationTypes = value;
				SetSiteBuiltAttachmentItemsDefaultFoundationTypes();
			}
		}

		/// <summary>
		/// Sets the default foundation types.
		/// </summary>
		private void SetSiteBuiltAttachmentItemsDefaultFoundationTypes()
		{
			for (int i = 0; i < _siteBuiltAttachmentItemArray.Count; i++)
			{
				SiteBuiltAttachmentItem item = _siteBuiltAttachmentItemArray[i];

				item.DefaultFoundationTypes = _defaultFoundationTypes;
			}
		}

		/// <summary>
		/// Method that adds new <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem class.</see>
		/// </summary>
		/// <param name="index">An index value indicating where to add the entry.</param>
		private void AddNewSiteBuiltAttachmentItem(Int32 index)
		{
			// raise the start resize event
			OnPicklistStartResize();

			// New items always go at the end of the list, whatever index was passed; the index
			// only picks the item whose bottom edge sets the new item's Top.
			Int32 indexToInsert = _siteBuiltAttachmentItemArray.Count;

			SiteBuiltAttachmentItem item = new SiteBuiltAttachmentItem();
			item.Initialize(_roofTypeQuestions, _profileQuestions, _foundationShapeQuestions, _foundationTypeQuestions, _foundationMaterialQuestions,
				_roofCoveringQuestions, _exteriorWallFinishQuestions, _floorCoveringQuestions, _wallFinishQuestions, _roomFeaturesQuestions, _kitchenAppliancesQuestions,
				_countertopQuestions, _cabinetFeaturesQuestions, _bathroomFixtureQuestions, _readOnly, -1, _defaultFoundationTypes, _xvMinYear, _canShowErrorIcons, _xvWrit);

			// This indexing needs at least one item in the list, so a new item can only be added
			// next to an existing one.
			SiteBuiltAttachmentItem lastSiteBuiltAttachmentItem = _siteBuiltAttachmentItemArray[index];

			item.Top = (lastSiteBuiltAttachmentItem.Top + lastSiteBuiltAttachmentItem.Height);
			item.AddRemoveText = Ixrerio.Data.XVRes.XVRS.REMOVE;
			// True only for the very first item, so the first row keeps the add button and every
			// later row gets a remove button.
			item.IsAddItem = (_siteBuiltAttachmentItemArray.Count == 0);

			_siteBuiltAttachmentItemArray.Insert(indexToInsert, item);

			_siteBuiltAttachmentItemArray[indexToInsert].AddRemoveClicked += AddSiteBuiltAttachmentResponse;
			_siteBuiltAttachmentItemArray[indexToInsert].SiteBuiltAttachmentItemChanged += SiteBuiltAttachmentItemChangedResponse;

			// The loop starts at the new item, so i - 1 is always the item above it; with three
			// items and a new fourth, only index 3 is restacked.
			for (Int32 i = indexToInsert; i < _siteBuiltAttachmentItemArray.Count; i++)
			{
				SiteBuiltAttachmentItem currentItem = _siteBuiltAttachmentItemArray[i];
				SiteBuiltAttachmentItem previousItem = _siteBuiltAttachmentItemArray[i - 1];

				currentItem.Top = (previousItem.Top + previousItem.Height);

				_siteBuiltAttachmentItemArray[i] = currentItem;
			}

			// The item joins Controls only after its Top is set, so it appears in its final place.
			Controls.Add(item);

			// Tab order follows list order: each item's TabIndex equals its list index.
			for (int i = 0; i < _siteBuiltAttachmentItemArray.Count; i++)
			{
				SiteBuiltAttachmentItem curItem = _siteBuiltAttachmentItemArray[i];

				curItem.TabIndex = i;
			}

			item.SetFocusToSF();
			item.Select();

			// Paint runs before AdjustHeight, so the new layout is drawn before the control grows
			// to fit it.
			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));

			AdjustHeight();

			// raise the finish resize event
			OnPicklistFinishResize(item);
		}

		/// <summary>
		/// Method that adds new <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem class.</see>
		/// </summary>
		/// <param name="item">The item to add to the end of the list.</param>
		public void AddSiteBuiltAttachmentItem(SiteBuiltAttachmentItem item)
		{
			// Items added here are not positioned or given a tab index; the caller places them.
			item.AddRemoveClicked += AddSiteBuiltAttachmentResponse;
			item.SiteBuiltAttachmentItemChanged += SiteBuiltAttachmentItemChangedResponse;

			// The first item added to an empty list becomes the permanent add row; all later items
			// become remove rows.
			item.IsAddItem = (_siteBuiltAttachmentItemArray.Count == 0);

			_siteBuiltAttachmentItemArray.Add(item);

			Controls.Add(item);
		}

		/// <summary>
		/// Null and empty are treated alike, so every caller that checks this skips an empty list.
		/// </summary>
		private bool SiteBuiltAttachmentItemArrayIsInvalid()
		{
			return (_siteBuiltAttachmentItemArray == null || _siteBuiltAttachmentItemArray.Count == 0);
		}

		/// <summary>
		/// Adds a <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem</see> created from the passed data.
		/// </summary>
		/// <param name="sf">A numeric value indicating the square footage associated with the site-built attachment.</param>
		/// <param name="roomTypeUIName">A item indicating the type of site-built attachment.</param>
		public void AddSiteBuiltAttachmentItemFromData
		(
			Int32 grpID,
			Int32 sf,
			string roomTypeUIName,
			Int32 yearBuilt,
			string roofTypeTag,
			string profileTag,
			string foundationShapeTag,
			QuestionSectionItemsInfo foundationTypes,
			QuestionSectionItemsInfo foundationMaterials,
			QuestionSectionItemsInfo roofCoverings,
			QuestionSectionItemsInfo exteriorWallFinishes,
			QuestionSectionItemsInfo floorCoverings,
			QuestionSectionItemsInfo interiorWallFinishes,
			QuestionSectionItemsInfo roomFeatures,
			QuestionSectionItemsInfo kitchenAppliances,
			QuestionSectionItemsInfo countertops,
			QuestionSectionItemsInfo cabinetFeatures,
			QuestionSectionItemsInfo bathroomFixtures,
			bool foundationTypeEdited,
			bool first
		)
		{
			// Loading needs the add row already in place; with an empty list the data is dropped
			// silently.
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return;
			}

			SiteBuiltAttachmentItem sbaItem;

			// The first record goes into the add row at index 0. Each later record first creates a
			// new row through the add row, then fills that new last row.
			if (first == false)
			{
				AddSiteBuiltAttachmentItemIsPossible(0);

				sbaItem = _siteBuiltAttachmentItemArray[_siteBuiltAttachmentItemArray.Count - 1];
			}
			else
			{
				sbaItem = _siteBuiltAttachmentItemArray[0];
			}

			sbaItem.GrpID = grpID;

			sbaItem.SF = sf;

			sbaItem.RoomTypeDesc = roomTypeUIName;

			sbaItem.YearBuilt = yearBuilt;

			sbaItem.SetRoofTypeTag(roofTypeTag);
			sbaItem.SetProfileTag(profileTag);
			sbaItem.SetFoundationShapeTag(foundationShapeTag);
			// This flag is set before the foundation type answers so that SetFoundationTypes
			// already sees it.
			sbaItem.FoundationTypeEdited = foundationTypeEdited;

			sbaItem.SetFoundationTypes(foundationTypes);
			sbaItem.SetFoundationMaterialTypes(foundationMaterials);
			sbaItem.SetRoofCoveringTypes(roofCoverings);
			sbaItem.SetExteriorWallMaterialTypes(exteriorWallFinishes);
			sbaItem.SetFloorCoveringTypes(floorCoverings);
			sbaItem.SetInteriorWallFinishTypes(interiorWallFinishes);
			sbaItem.SetRoomFeatureTypes(roomFeatures);
			sbaItem.SetKitchenApplianceTypes(kitchenAppliances);
			sbaItem.SetCountertopTypes(countertops);
			sbaItem.SetCabinetFeatureTypes(cabinetFeatures);
			sbaItem.SetBathroomFixtureTypes(bathroomFixtures);
		}

		/// <summary>
		/// The item at the index decides the action: the add row adds a new item, any other row
		/// removes itself.
		/// </summary>
		public void AddSiteBuiltAttachmentItemIsPossible(Int32 index)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return;
			}

			SiteBuiltAttachmentItem item = _siteBuiltAttachmentItemArray[index];

			if (item.IsAddItem)
			{
				AddNewSiteBuiltAttachmentItem(index);
			}
			else
			{
				RemoveSiteBuiltAttachmentItem(index);
			}
		}

		/// <summary>
		/// Method called in response to a <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem</see> AddRemoveClicked event.
		/// </summary>
		/// <param name="sender">A reference to the object that invoke the method that raised the event.</param>
		/// <param name="e">Contains the event data.</param>
		private void AddSiteBuiltAttachmentResponse(object sender, EventArgs e)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return;
			}

			// get the index of the object invoking this method
			Int32 index = _siteBuiltAttachmentItemArray.IndexOf(sender as SiteBuiltAttachmentItem);

			AddSiteBuiltAttachmentItemIsPossible(index);

			// raise the 'changed' event
			OnSiteBuiltAttachmentChanged();
		}

		/// <summary>
		/// Occurs when validating the entries and indicates the need to show/hide error icons.
		/// </summary>
		/// <param name="sender">A reference to the object that invoke the method that raised the event.</param>
		/// <param name="e">Contains the event data.</param>
		private void SiteBuiltAttachmentItemChangedResponse(object sender, EventArgs e)
		{
			OnSiteBuiltAttachmentChanged();
		}

		#region adjust height of control.

		/// <summary>
		/// Method that resizes the panel control when more <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem</see> class items are added.
		/// </summary>
		public void AdjustHeight()
		{
			Height = FormUtils.AdjustControlHeight(this);
		}

		#endregion

		/// <summary>
		/// Method that returns the number of SiteBuilts in the list.
		/// </summary>
		public Int32 GetCount()
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return 0;
			}

			return _siteBuiltAttachmentItemArray.Count;
		}

		/// <summary>
		/// Method that returns the group ID at the passed index.
		/// </summary>
		public Int32 GetGrpIDByIndex(Int32 index)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return -1;
			}

			// The index is not range checked; only an empty list returns -1.
			SiteBuiltAttachmentItem selectedSbaRec = _siteBuiltAttachmentItemArray[index];

			if (selectedSbaRec != null)
			{
				return selectedSbaRec.GrpID;
			}

			return -1;
		}

		/// <summary>
		/// Method that sets the group ID at the passed index.
		/// </summary>
		public void SetGrpIDByIndex(Int32 index, Int32 grpID)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return;
			}

			SiteBuiltAttachmentItem selectedSbaRec = _siteBuiltAttachmentItemArray[index];

			if (selectedSbaRec != null)
			{
				selectedSbaRec.GrpID = grpID;
			}
		}

		/// <summary>
		/// Method that returns the SiteBuiltAttachment object having the passed grpID.
		/// </summary>
		public SiteBuiltAttachmentItem GetSiteBuiltAttachmentItemByGrpID(Int32 grpID)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid() == false)
			{
				int maxCount = _siteBuiltAttachmentItemArray.Count;

				for (int i = 0; i < maxCount; i++)
				{
					SiteBuiltAttachmentItem sbaItem = _siteBuiltAttachmentItemArray[i];

					// Returns the first item with a matching GrpID; later duplicates are never
					// reached.
					if (sbaItem.GrpID == grpID)
					{
						return sbaItem;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Method that sets the focus control to the contorl identified by the <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem</see>
		/// </summary>
		public bool SetFocus(Int32 siteBuiltAttachmentID, Int32 controlID)
		{
			SiteBuiltAttachmentItem sbaItem = GetSiteBuiltAttachmentItemByGrpID(siteBuiltAttachmentID);

			return ((sbaItem != null) && (sbaItem.SetFocus(controlID)));
		}

		/// <summary>
		/// Method that returns all of the pertinent information at the passed index.
		/// </summary>
		public bool GetInfoByIndex
		(
			Int32 index,
			ref Int32 sf,
			ref GroupingType groupingType,
			ref Int32 yearBuilt,
			ref string roofTypeTag,
			ref string profileTag,
			ref string foundationShapeTag,
			ref QuestionSectionItemsInfo foundationTypeAnswers,
			ref QuestionSectionItemsInfo foundationMaterialAnswers,
			ref QuestionSectionItemsInfo roofCoveringAnswers,
			ref QuestionSectionItemsInfo exteriorWallFinishAnswers,
			ref QuestionSectionItemsInfo floorCoveringAnswers,
			ref QuestionSectionItemsInfo interiorWallFinishAnswers,
			ref QuestionSectionItemsInfo roomFeatureAnswers,
			ref QuestionSectionItemsInfo kitchenApplianceAnswers,
			ref QuestionSectionItemsInfo countertopAnswers,
			ref QuestionSectionItemsInfo cabinetFeatureAnswers,
			ref QuestionSectionItemsInfo bathroomFixtureAnswers,
			ref bool foundationTypeEdited
		)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return false;
			}

			SiteBuiltAttachmentItem selectedSbaRec = _siteBuiltAttachmentItemArray[index];

			if (selectedSbaRec != null)
			{
				sf = selectedSbaRec.SF;

				RoomTypeInfo currentRoomInfo = selectedSbaRec.GetCurrentRoomTypeInfo();

				if (currentRoomInfo != null)
				{
					groupingType = currentRoomInfo.GroupingType;
				}

				yearBuilt = selectedSbaRec.YearBuilt;
				roofTypeTag = selectedSbaRec.GetRoofTypeTag();
				profileTag = selectedSbaRec.GetProfileTag();
				foundationShapeTag = selectedSbaRec.GetFoundationShapeTag();
				foundationTypeAnswers = selectedSbaRec.GetFoundationTypeAnswers();
				foundationMaterialAnswers = selectedSbaRec.GetFoundationMaterialAnswers();
				roofCoveringAnswers = selectedSbaRec.GetRoofCoveringAnswers();
				exteriorWallFinishAnswers = selectedSbaRec.GetExteriorWallFinishAnswers();
				floorCoveringAnswers = selectedSbaRec.GetFloorCoveringAnswers();
				interiorWallFinishAnswers = selectedSbaRec.GetInteriorWallFinishAnswers();
				roomFeatureAnswers = selectedSbaRec.GetRoomFeatureAnswers();
				foundationTypeEdited = selectedSbaRec.FoundationTypeEdited;

				// Countertop and cabinet answers are read only for kitchens and baths, appliances
				// only for kitchens and fixtures only for baths; other grouping types leave those
				// ref arguments unchanged.
				switch (groupingType)
				{
					case GroupingType.Kitchen:
						countertopAnswers = selectedSbaRec.GetCountertopAnswers();
						cabinetFeatureAnswers = selectedSbaRec.GetCabinetFeatureAnswers();
						kitchenApplianceAnswers = selectedSbaRec.GetKitchenAppliancesAnswers();
						break;
					case GroupingType.Bathroom:
						countertopAnswers = selectedSbaRec.GetCountertopAnswers();
						cabinetFeatureAnswers = selectedSbaRec.GetCabinetFeatureAnswers();
						bathroomFixtureAnswers = selectedSbaRec.GetBathroomFixtureAnswers();
						break;
				}
				return true;
			}

			return false;
		}

		#region Get Count and Index

		/// <summary>
		/// Method that returns the envelope square footage at the passed index.
		/// </summary>
		public Int32 GetSFByIndex(Int32 index)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return -1;
			}

			SiteBuiltAttachmentItem selectedSbaRec = _siteBuiltAttachmentItemArray[index];

			if (selectedSbaRec != null)
			{
				return selectedSbaRec.SF;
			}

			return -1;
		}

		/// <summary>
		/// Method that returns the envelope square footage having the passed grpID.
		/// </summary>
		public Int32 GetSFByGrpID(Int32 grpID)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return -1;
			}

			int maxCount = _siteBuiltAttachmentItemArray.Count;

			for (int i = 0; i < maxCount; i++)
			{
				SiteBuiltAttachmentItem sbaItem = _siteBuiltAttachmentItemArray[i];

				if (sbaItem.GrpID == grpID)
				{
					return sbaItem.SF;
				}
			}
			return -1;
		}

		#endregion

		/// <summary>
		/// Method that initializes the question items used for each picklist.
		/// </summary>
		public void InitializeQuestions
		(
			QuestionSectionItemsInfo roofTypeQuestions,
			QuestionSectionItemsInfo profileQuestions,
			QuestionSectionItemsInfo foundationShapeQuestions,
			QuestionSectionItemsInfo foundationTypeQuestions,
			QuestionSectionItemsInfo foundationMaterialQuestions,
			QuestionSectionItemsInfo roofCoveringQuestions,
			QuestionSectionItemsInfo exteriorWallFinishQuestions,
			QuestionSectionItemsInfo floorCoveringQuestions,
			QuestionSectionItemsInfo wallFinishQuestions,
			QuestionSectionItemsInfo roomFeaturesQuestions,
			QuestionSectionItemsInfo kitchenAppliancesQuestions,
			QuestionSectionItemsInfo countertopQuestions,
			QuestionSectionItemsInfo cabinetFeaturesQuestions,
			QuestionSectionItemsInfo bathroomFixtureQuestions,
			bool readOnly,
			Int32 xvMinYear,
			bool canShowErrorIcons,
			XVWriterMH xvWrit
		)
		{
			// These values are only used for items created after this call; existing items keep
			// what they were given.
			_roofTypeQuestions = roofTypeQuestions;
			_profileQuestions = profileQuestions;
			_foundationShapeQuestions = foundationShapeQuestions;
			_foundationTypeQuestions = foundationTypeQuestions;
			_foundationMaterialQuestions = foundationMaterialQuestions;
			_roofCoveringQuestions = roofCoveringQuestions;
			_exteriorWallFinishQuestions = exteriorWallFinishQuestions;
			_floorCoveringQuestions = floorCoveringQuestions;
			_wallFinishQuestions = wallFinishQuestions;
			_roomFeaturesQuestions = roomFeaturesQuestions;
			_kitchenAppliancesQuestions = kitchenAppliancesQuestions;
			_countertopQuestions = countertopQuestions;
			_cabinetFeaturesQuestions = cabinetFeaturesQuestions;
			_bathroomFixtureQuestions = bathroomFixtureQuestions;
			_readOnly = readOnly;
			_xvMinYear = xvMinYear;
			_canShowErrorIcons = canShowErrorIcons;
			_xvWrit = xvWrit;
		}

		/// <summary>
		/// Raises the <see cref="SiteBuiltAttachmentChanged">SiteBuiltAttachmentChanged</see> event.
		/// </summary>
		protected virtual void OnSiteBuiltAttachmentChanged()
		{
			if (SiteBuiltAttachmentChanged != null)
			{
				SiteBuiltAttachmentChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Method that removes a <see cref="SiteBuiltAttachmentItem">SiteBuiltAttachmentItem class</see>.
		/// </summary>
		/// <param name="index">An index value indicating where to remove the entry.</param>
		private void RemoveSiteBuiltAttachmentItem(Int32 index)
		{
			// raise the start resize event
			OnPicklistStartResize();

			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return;
			}

			// remove the controls from the list
			_siteBuiltAttachmentItemArray.RemoveAt(index);

			// Controls.RemoveAt uses the same index as the list, which assumes Controls holds the
			// items in list order with no other child controls.
			Controls.RemoveAt(index);

			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return;
			}

			// reposition the rest of the 'removed'-items
			for (Int32 i = index; i <= _siteBuiltAttachmentItemArray.Count; i++)
			{
				if (i != _siteBuiltAttachmentItemArray.Count)
				{
					SiteBuiltAttachmentItem currentItem = _siteBuiltAttachmentItemArray[i];
					SiteBuiltAttachmentItem previousItem = _siteBuiltAttachmentItemArray[i - 1];

					currentItem.Top = previousItem.Bottom;

					_siteBuiltAttachmentItemArray[i] = currentItem;
				}
			}

			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));

			// Focus moves to the item above the removed one; removing index 0 would make this
			// index -1, which is avoided only because index 0 is the add row.
			SiteBuiltAttachmentItem prevItem = _siteBuiltAttachmentItemArray[index - 1];
			prevItem.Focus();
			prevItem.Select();

			AdjustHeight();

			// raise the finish resize event
			OnPicklistFinishResize(prevItem);
		}

		/// <summary>
		/// Sets the enabled status of the user controls.
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid())
			{
				return;
			}

			int maxCount = _siteBuiltAttachmentItemArray.Count;

			for (int i = 0; i < maxCount; i++)
			{
				SiteBuiltAttachmentItem item = _siteBuiltAttachmentItemArray[i];

				item.SetEnabled(enabled);
			}
		}

		/// <summary>
		/// Raises the PicklistStartResize event.
		/// </summary>
		protected virtual void OnPicklistStartResize()
		{
			if (PicklistStartResize != null)
			{
				PicklistStartResize(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises the PicklistFinishResize event.
		/// </summary>
		protected virtual void OnPicklistFinishResize(object visibleCntrl)
		{
			if (PicklistFinishResize != null)
			{
				PicklistFinishResize(visibleCntrl, new EventArgs());
			}
		}

		/// <summary>
		/// Method that clears the 'site built additions' from the screen.
		/// </summary>
		public void ClearSiteBuiltAdditions()
		{
			if (SiteBuiltAttachmentItemArrayIsInvalid() == false)
			{
				int siteBuiltCount = _siteBuiltAttachmentItemArray.Count;

				// Each item is removed from Controls one by one, then the list is cleared, so this
				// also removes the add row; a later add must first add a new first item.
				for (int i = 0; i < siteBuiltCount; i++)
				{
					SiteBuiltAttachmentItem item = _siteBuiltAttachmentItemArray[i];

					Controls.Remove(item);
				}

				_siteBuiltAttachmentItemArray.Clear();
			}
		}
	}
}
