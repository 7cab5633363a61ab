/*
 * Builds the residential worksheet page as a stack of section controls that share one data object
 * and one writer object, and coordinates loading, saving, validation and focus across them. When
 * focus enters a new section, HandleSectionGotFocus records it on the writer. When the move leaves
 * the property overview or foundation sections behind, it saves those sections and may ask the
 * writer whether to reapply foundation or non-foundation defaults, reloading every section if
 * defaults are taken. LoadData snapshots property overview and foundation values into the data
 * object's GetLoaded properties, and SaveData compares the saved values against that snapshot to
 * set the reapply flags. The writer's FocusSection is the shared state that tells each handler
 * which section was active before.
 */
using System;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using static Ixrerio.Data.Access;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Writer;

using Contact = Ixrerio.Data.Contact;

namespace XV.UI.Residential
{
	/// <summary>
	/// Hosts the worksheet sections and implements the XVWriterChild data overrides; every section
	/// is created and initialized with the same data and writer objects before being added, ordered
	/// and wired.
	/// </summary>
	internal class Worksheet : XVWriterChild, IPage
	{
		/// <summary>
		/// Shared data model read and written by every section, by the snapshot methods and by the
		/// reapply checks.
		/// </summary>
		XVDataRes _pXVData;
		/// <summary>
		/// Writer that holds the focus state (FocusSection, focus page ID, focus control name), the
		/// access mode and the default-navigation prompts.
		/// </summary>
		XVWriterRes _pXVWrit;
		OwnerInformationSection _pOwnerInformationSection;
		InterviewInformationSection _pInterviewInformationSection;
		PropertyOverviewSection _pPropertyOverviewSection;
		FoundationShapeSection _pFoundationShapeSection;
		FoundationSection _pFoundationSection;
		InteriorWallMaterialSection _pInteriorWallMaterialSection;
		InteriorFloorMaterialSection _pInteriorFloorMaterialSection;
		InteriorWallFinishesSection _pInteriorWallFinishesSection;
		InteriorCeilingFinishesSection _pInteriorCeilingFinishesSection;
		RoomsSection _pRoomsSection;
		RoofSection _pRoofSection;
		ExteriorWallMaterialsSection _pExteriorWallMaterialsSection;
		GarageDecksPatiosSection _pGarageDecksPatiosSection;
		HeatingCoolingFireplacesSection _pHeatingCoolingSection;
		SpecialtySystemsSection _pSpecialtySystemsSection;
		ExteriorFeaturesSection _pExteriorFeaturesSection;
		AdditionalFeaturesSection _pAdditionalFeaturesSection;
		RequiredFieldsDisclaimer _pTopDisclaimer;
		RequiredFieldsDisclaimer _pBottomDisclaimer;

		/// <summary>
		/// Static, so this reentry guard is shared by every Worksheet instance; while it is set,
		/// HandleSectionGotFocus returns without doing anything.
		/// </summary>
		private static bool _handleSectionGotFocusSemaphore = false;
		/// <summary>
		/// Separate static guard for HandleFocusSectionChanged, cleared only at the end of that
		/// method.
		/// </summary>
		private static bool _handleFocusSectionChangedSemaphore = false;

		/// <summary>
		/// True until the first LoadData finishes; while it is true and the results page has not
		/// been seen, LoadData leaves the picklist error icons as they are.
		/// </summary>
		private bool _firstTimeLoading;
		/// <summary>
		/// Set to true on every section change and handed to the writer's default-navigation calls.
		/// </summary>
		private bool _needToSaveData;

		public Worksheet(XVDataRes xvData, XVWriterRes xvWrit)
		{
			// The worksheet toolbar ID identifies this page; the same ID is written to CurrentPage
			// and passed to every section's ValidatePage.
			_type = (int)XVData.ToolBarIDInt.Worksheet;
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_firstTimeLoading = true;

			// Painting is done by the control itself through a buffer, in a single paint pass.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			//Note that controls are defined by their top-left point, 
			//and therefore get added from top-left to bottom-right.
			_pTopDisclaimer = new RequiredFieldsDisclaimer();

			_pOwnerInformationSection = new OwnerInformationSection();
			// Initialize gives the section the same data and writer objects that the page holds.
			_pOwnerInformationSection.Initialize(_pXVData, _pXVWrit);

			_pInterviewInformationSection = new InterviewInformationSection();
			_pInterviewInformationSection.Initialize(_pXVData, _pXVWrit);

			_pPropertyOverviewSection = new PropertyOverviewSection();
			_pPropertyOverviewSection.Initialize(_pXVData, _pXVWrit);

			_pFoundationShapeSection = new FoundationShapeSection();
			_pFoundationShapeSection.Initialize(_pXVData, _pXVWrit);

			_pFoundationSection = new FoundationSection();
			_pFoundationSection.Initialize(_pXVData, _pXVWrit);

			_pInteriorWallMaterialSection = new InteriorWallMaterialSection();
			_pInteriorWallMaterialSection.Initialize(_pXVData, _pXVWrit);

			_pInteriorFloorMaterialSection = new InteriorFloorMaterialSection();
			_pInteriorFloorMaterialSection.Initialize(_pXVData, _pXVWrit);

			_pInteriorWallFinishesSection = new InteriorWallFinishesSection();
			_pInteriorWallFinishesSection.Initialize(_pXVData, _pXVWrit);

			_pInteriorCeilingFinishesSection = new InteriorCeilingFinishesSection();
			_pInteriorCeilingFinishesSection.Initialize(_pXVData, _pXVWrit);

			_pRoomsSection = new RoomsSection();
			_pRoomsSection.Initialize(_pXVData, _pXVWrit);

			_pRoofSection = new RoofSection();
			_pRoofSection.Initialize(_pXVData, _pXVWrit);

			_pExteriorWallMaterialsSection = new ExteriorWallMaterialsSection();
			_pExteriorWallMaterialsSection.Initialize(_pXVData, _pXVWrit);

			_pGarageDecksPatiosSection = new GarageDecksPatiosSection();
			_pGarageDecksPatiosSection.Initialize(_pXVData, _pXVWrit);

			_pHeatingCoolingSection = new HeatingCoolingFireplacesSection();
			_pHeatingCoolingSection.Initialize(_pXVData, _pXVWrit);

			_pSpecialtySystemsSection = new SpecialtySystemsSection();
			_pSpecialtySystemsSection.Initialize(_pXVData, _pXVWrit);

			_pExteriorFeaturesSection = new ExteriorFeaturesSection();
			_pExteriorFeaturesSection.Initialize(_pXVData, _pXVWrit);

			_pAdditionalFeaturesSection = new AdditionalFeaturesSection();
			_pAdditionalFeaturesSection.Initialize(_pXVData, _pXVWrit);

			_pBottomDisclaimer = new RequiredFieldsDisclaimer();

			//Note that controls are defined by their top-left point, 
			//and therefore get added from top-left to bottom-right.
			Controls.Add(_pTopDisclaimer);
			Controls.Add(_pOwnerInformationSection);
			Controls.Add(_pInterviewInformationSection);
			Controls.Add(_pPropertyOverviewSection);
			Controls.Add(_pFoundationShapeSection);
			Controls.Add(_pFoundationSection);
			Controls.Add(_pRoofSection);
			Controls.Add(_pExteriorWallMaterialsSection);
			Controls.Add(_pGarageDecksPatiosSection);
			Controls.Add(_pInteriorWallMaterialSection);
			Controls.Add(_pInteriorFloorMaterialSection);
			Controls.Add(_pInteriorWallFinishesSection);
            Controls.Add(_pInteriorCeilingFinishesSection);
            Controls.Add(_pRoomsSection);
			Controls.Add(_pHeatingCoolingSection);
			Controls.Add(_pSpecialtySystemsSection);
			Controls.Add(_pBottomDisclaimer);

			// Tab order and disclaimer fonts are set only after all controls have been added to
			// the page.
			SetTabOrder();
			AdjustControlsForDisclaimer();

			// The owner section's update button is handled here because the import fills both the
			// owner section and the interview section.
			_pOwnerInformationSection._btnUpdateFromEstimate.Click += new EventHandler(_btnUpdateFromEstimate_Click);
			// Event wiring comes last, after every section exists and has been initialized.
			WireUpEvents();
		}

		/// <summary>
		/// Changes only the disclaimer fonts; section positions are left untouched.
		/// </summary>
		private void AdjustControlsForDisclaimer()
		{
			_pTopDisclaimer.AdjustFonts();
			_pBottomDisclaimer.AdjustFonts();
		}

		/// <summary>
		/// The tab indexes follow the Controls.Add order, so keyboard movement matches the
		/// top-to-bottom stack; the two disclaimers are taken out of tabbing.
		/// </summary>
		private void SetTabOrder()
		{
			_pTopDisclaimer.TabStop = false;
			_pOwnerInformationSection.TabIndex = 0;
			_pInterviewInformationSection.TabIndex = 1;
			_pPropertyOverviewSection.TabIndex = 2;
			_pFoundationShapeSection.TabIndex = 3;
			_pFoundationSection.TabIndex = 4;
			_pRoofSection.TabIndex = 5;
			_pExteriorWallMaterialsSection.TabIndex = 6;
			_pGarageDecksPatiosSection.TabIndex = 7;
			_pInteriorWallMaterialSection.TabIndex = 8;
			_pInteriorFloorMaterialSection.TabIndex = 9;
			_pInteriorWallFinishesSection.TabIndex = 10;
			_pInteriorCeilingFinishesSection.TabIndex = 11;
			_pRoomsSection.TabIndex = 13;
			_pHeatingCoolingSection.TabIndex = 14;
			_pSpecialtySystemsSection.TabIndex = 15;
			_pBottomDisclaimer.TabStop = false;
		}

        /// <summary>
        /// Routes each section's GotFocus event to a small handler that supplies that section's
        /// page ID and the default checks that apply to it.
        /// </summary>
        private void WireUpEvents()
        {
			_pOwnerInformationSection.OwnerInformationSectionGotFocus += new EventHandler(OwnerInformationSectionGotFocus);
			_pInterviewInformationSection.InterviewInformationSectionGotFocus += new EventHandler(InterviewInformationSectionGotFocus);
			_pPropertyOverviewSection.PropertyOverviewSectionGotFocus += new EventHandler(PropertyOverviewSectionGotFocus);
			_pFoundationShapeSection.FoundationShapeSectionGotFocus += new EventHandler(FoundationShapeSectionGotFocus);
			_pFoundationSection.FoundationSectionGotFocus += new EventHandler(FoundationSectionGotFocus);
			_pInteriorWallMaterialSection.InteriorWallMaterialSectionGotFocus += new EventHandler(InteriorWallMaterialSectionGotFocus);
			_pInteriorFloorMaterialSection.InteriorFloorMaterialSectionGotFocus += new EventHandler(InteriorFloorMaterialSectionGotFocus);
			_pInteriorWallFinishesSection.InteriorWallFinishesSectionGotFocus += new EventHandler(InteriorWallFinishesSectionGotFocus);
			_pInteriorCeilingFinishesSection.InteriorCeilingFinishesSectionGotFocus += new EventHandler(InteriorCeilingFinishesSectionGotFocus);
			_pRoomsSection.RoomsSectionGotFocus += new EventHandler(RoomsSectionGotFocus);
			_pRoofSection.RoofSectionGotFocus += new EventHandler(RoofSectionGotFocus);
			_pExteriorWallMaterialsSection.ExteriorWallMaterialsSectionGotFocus += new EventHandler(ExteriorWallMaterialsSectionGotFocus);
			_pGarageDecksPatiosSection.GarageDecksPatiosSectionGotFocus += new EventHandler(GarageDecksPatiosSectionGotFocus);
			_pHeatingCoolingSection.HeatingCoolingFireplaceSectionGotFocus += new EventHandler(HeatingCoolingSectionGotFocus);
			_pSpecialtySystemsSection.SpecialtySystemsSectionGotFocus += new EventHandler(SpecialtySystemSectionGotFocus);
        }

        private void _btnUpdateFromEstimate_Click(Object sender, EventArgs e)
        {
			// The user is asked before the client info is overwritten.
			string promptText = XVRS.UPDATE_CLIENT_INFO_IN_XC_PROMPT;

			EstimateDoc estDoc;

			// Because && short-circuits, GetAssociatedEstimate is called only after a Yes; if no
			// estimate is found, nothing is imported.
			if (MessageBoxOld.YesNoQuestion(_pXVWrit, promptText) == DialogResult.Yes && _pXVWrit.GetAssociatedEstimate(out estDoc))
			{
				// Both sections take their values from the same estimate document.
				_pOwnerInformationSection.ImportInfoFromEstimate(estDoc);
				_pInterviewInformationSection.ImportInfoFromEstimate(estDoc);
			}
        }

		//**************************
		// section GotFocus events
		public override void SetFocus()
		{
			// Restores focus to the section recorded on the writer by HandleSectionGotFocus;
			// sections are matched by runtime type, so the first branch whose type matches wins.
			Control focusSection = _pXVWrit.FocusSection;

			// When no section has been recorded, focus starts at the owner section and the page
			// scrolls to the top disclaimer.
			if (focusSection == null)
			{
				_pOwnerInformationSection.SetFocus();
				ScrollControlIntoView(_pTopDisclaimer);
			}
			else
			{
				Type type = focusSection.GetType();

				if (type == _pOwnerInformationSection.GetType())
				{
					// A recorded section gets SetFocusControl, while the start and fallback paths
					// call SetFocus.
					_pOwnerInformationSection.SetFocusControl();
					ScrollControlIntoView(_pTopDisclaimer);
				}
				else if (type == _pInterviewInformationSection.GetType())
				{
					_pInterviewInformationSection.SetFocusControl();
				}
				else if (type == _pPropertyOverviewSection.GetType())
				{
					_pPropertyOverviewSection.SetFocusControl();
				}
				else if (type == _pFoundationShapeSection.GetType())
				{
					_pFoundationShapeSection.SetFocusControl();
				}
				else if (type == _pFoundationSection.GetType())
				{
					_pFoundationSection.SetFocusControl();
				}
				else if (type == _pInteriorWallMaterialSection.GetType())
				{
					_pInteriorWallMaterialSection.SetFocusControl();
				}
				else if (type == _pInteriorFloorMaterialSection.GetType())
				{
					_pInteriorFloorMaterialSection.SetFocusControl();
				}
				else if (type == _pInteriorWallFinishesSection.GetType())
				{
					_pInteriorWallFinishesSection.SetFocusControl();
				}
				else if (type == _pInteriorCeilingFinishesSection.GetType())
				{
					_pInteriorCeilingFinishesSection.SetFocusControl();
				}
				else if (type == _pRoomsSection.GetType())
				{
					_pRoomsSection.SetFocusControl();
				}
				else if (type == _pRoofSection.GetType())
				{
					_pRoofSection.SetFocusControl();
				}
				else if (type == _pExteriorWallMaterialsSection.GetType())
				{
					_pExteriorWallMaterialsSection.SetFocusControl();
				}
				else if (type == _pGarageDecksPatiosSection.GetType())
				{
					_pGarageDecksPatiosSection.SetFocusControl();
				}
				else if (type == _pHeatingCoolingSection.GetType())
				{
					_pHeatingCoolingSection.SetFocusControl();
				}
				else if (type == _pSpecialtySystemsSection.GetType())
				{
					_pSpecialtySystemsSection.SetFocusControl();
				}
				else if (type == _pExteriorFeaturesSection.GetType())
				{
					// The exterior features and additional features sections are reached through
					// popups opened from the exterior wall materials and specialty systems
					// sections.
					_pExteriorWallMaterialsSection.OpenExteriorFeaturesPopUp();
				}
				else if (type == _pAdditionalFeaturesSection.GetType())
				{
					_pSpecialtySystemsSection.OpenAdditionalFeaturesPopUp();
				}
				else
				{
					// An unrecognized section type falls back to the same start as the null case.
					_pOwnerInformationSection.SetFocus();
					ScrollControlIntoView(_pTopDisclaimer);
				}
			}
		}

		private void OwnerInformationSectionGotFocus(object sender, EventArgs e)
		{
			// Each handler passes its section, a page ID and two flags saying whether leaving the
			// property overview area and leaving the foundation area should run the save and
			// default checks; owner, interview and property overview pass false for both, so
			// entering them never runs those checks.
			HandleSectionGotFocus(_pOwnerInformationSection, sender, 0, false, false);
		}

		private void InterviewInformationSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pInterviewInformationSection, sender, 0, false, false);
		}

		private void PropertyOverviewSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pPropertyOverviewSection, sender, 0, false, false);
		}

		private void FoundationShapeSectionGotFocus(object sender, EventArgs e)
		{
			// The foundation sections ask only for the property overview check, because they are
			// themselves the foundation area.
			HandleSectionGotFocus(_pFoundationShapeSection, sender, 1, true, false);
		}

		private void FoundationSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pFoundationSection, sender, 1, true, false);
		}

		private void InteriorWallMaterialSectionGotFocus(object sender, EventArgs e)
		{
			// The interior sections ask for both checks.
			HandleSectionGotFocus(_pInteriorWallMaterialSection, sender, 3, true, true);
		}

		private void InteriorFloorMaterialSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pInteriorFloorMaterialSection, sender, 3, true, true);
		}

		private void InteriorWallFinishesSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pInteriorWallFinishesSection, sender, 3, true, true);
		}

		private void InteriorCeilingFinishesSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pInteriorCeilingFinishesSection, sender, 3, true, true);
		}

		private void RoomsSectionGotFocus(object sender, EventArgs e)
		{
			// Rooms asks for both checks, with the same page ID as the interior sections.
			HandleSectionGotFocus(_pRoomsSection, sender, 3, true, true);
		}

		private void RoofSectionGotFocus(object sender, EventArgs e)
		{
			// The roof, exterior wall and garage sections share one page ID and ask for both
			// checks.
			HandleSectionGotFocus(_pRoofSection, sender, 2, true, true);
		}

		private void ExteriorWallMaterialsSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pExteriorWallMaterialsSection, sender, 2, true, true);
		}

		private void GarageDecksPatiosSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pGarageDecksPatiosSection, sender, 2, true, true);
		}

		private void HeatingCoolingSectionGotFocus(object sender, EventArgs e)
		{
			// Heating/cooling and specialty systems share one page ID and ask for both checks.
			HandleSectionGotFocus(_pHeatingCoolingSection, sender, 4, true, true);
		}

		private void SpecialtySystemSectionGotFocus(object sender, EventArgs e)
		{
			HandleSectionGotFocus(_pSpecialtySystemsSection, sender, 4, true, true);
		}

		/// <summary>
		/// Detects whether the section type changed, runs the change handling if it did, then
		/// optionally refocuses the sender; all of this happens under the static guard.
		/// </summary>
		private void HandleSectionGotFocus(Control focusSection, object sender, int pageID, bool fireFocusAfterPropertyOverview, bool fireFocusAfterFoundation)
		{
			if (!_handleSectionGotFocusSemaphore)
			{
				//this is to guard against getting into this method recursively.
				_handleSectionGotFocusSemaphore = true;
				// Must run before HandleFocusSectionChanged, which overwrites the writer's
				// FocusSection with the new section.
				bool sectionHasChanged = FocusSectionChanged(focusSection);
				bool shouldResetFocus = false;

				if (sectionHasChanged)
				{
					HandleFocusSectionChanged(focusSection, sender, pageID, fireFocusAfterPropertyOverview, fireFocusAfterFoundation, ref shouldResetFocus);
				}

				// resetFocus comes from the writer's default-navigation calls; the sender is
				// refocused while the guard is still set, so a nested GotFocus does no work.
				if (shouldResetFocus == true)
				{
					((Control)sender).Focus();
				}

				_handleSectionGotFocusSemaphore = false;
			}
		}

		/// <summary>
		/// Compares by runtime type, not by instance; a null old section counts as a change, so the
		/// first focus is always handled.
		/// </summary>
		private bool FocusSectionChanged(Control newFocusSection)
		{
			Control oldFocusSection = _pXVWrit.FocusSection;

			if (oldFocusSection == null)
			{
				return true;
			}
			else if (newFocusSection.GetType() == oldFocusSection.GetType())
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Order matters: the old section is classified before SetWriterData replaces it, the saves
		/// and default checks run next, and the snapshots are refreshed last, so later comparisons
		/// start from the current data values.
		/// </summary>
		private void HandleFocusSectionChanged(Control focusSection, object sender, int pageID, bool fireFocusAfterPropertyOverview, bool fireFocusAfterFoundation, ref bool resetFocus)
		{
			if (!_handleFocusSectionChangedSemaphore)
			{
				_handleFocusSectionChangedSemaphore = true;

				//we set these flags to true as we assume that we have been through this at least once (when we first got focus).
				bool sectionWasPropertyOverviewOrBefore = true;
				// GetSectionWasBefore leaves both flags untouched when the writer has no
				// FocusSection.
				bool sectionWasAFoundationSectionOrBefore = true;
				GetSectionWasBefore(ref sectionWasPropertyOverviewOrBefore, ref sectionWasAFoundationSectionOrBefore);

				// From this point the writer reports the new section, so nothing below can read
				// the old one.
				SetWriterData(focusSection, sender, pageID);
				PutNeedToSaveData(true);

				// PROCESS
				// Test if we are moving into section PropertyOverview or E-Data
				// Test if we have been to PropertyOverview or E-Data section before and 
				// are just now coming back (Assume we came from Qualities or E-Data)
				// we need to save the data and then reset the UserDefaultStructureQuality, etc and reload user defaults
				//This is necessary because refreshing the combo boxes causes selindexchanged event to fire,
				//which can sometimes screw up picklists in other unrelated pages of the worksheet.

				bool foundationDefaultsChanged = false;
				bool nonFoundationDefaultsChanged = false;
				bool resetFocusAfterPropertyOverview = false;
				bool resetFocusAfterFoundation = false;

				// Worked case, moving from property overview to roof (both fire flags true): the
				// old section is property overview, so both before-flags are true; this check also
				// saves the foundation sections, and the next check skips its own save because
				// propertyOverviewSectionHasBeenVisited is true.
				CheckFocusAfterPropertyOverview(fireFocusAfterPropertyOverview, sectionWasPropertyOverviewOrBefore, fireFocusAfterFoundation, sectionWasAFoundationSectionOrBefore, sender, ref foundationDefaultsChanged, ref resetFocusAfterPropertyOverview);
				// Moving from foundation to roof instead leaves only the foundation before-flag
				// true, so only this check runs, and it saves the foundation sections itself.
				CheckFocusAfterFoundation(fireFocusAfterFoundation, sectionWasAFoundationSectionOrBefore, fireFocusAfterPropertyOverview, sectionWasPropertyOverviewOrBefore, sender, ref nonFoundationDefaultsChanged, ref resetFocusAfterFoundation);

				// Either check returning true means the writer's prompt chose defaults, so every
				// section is cleared and reloaded from the data.
				if (foundationDefaultsChanged || nonFoundationDefaultsChanged)
				{
					ReloadDataFromDefaults(sender);
				}

				// The snapshots are refreshed after any reload, under the same conditions as the
				// checks, so the next CheckReapply comparison uses the values just loaded.
				if (fireFocusAfterPropertyOverview == true)
				{
					if (sectionWasPropertyOverviewOrBefore == true)
					{
					    PopulateLoadedPropertyOverviewValues();
					}
				}

				if (fireFocusAfterFoundation == true)
				{
					if (sectionWasAFoundationSectionOrBefore == true)
					{
					    PopulateLoadedFoundationValues();
					}
				}

				// Equivalent to a logical OR of the two reset requests.
				resetFocus = (resetFocusAfterPropertyOverview == true ? true : resetFocusAfterFoundation);
				_handleFocusSectionChangedSemaphore = false;
			}
		}

		/// <summary>
		/// Owner, interview and property overview count as property-overview-or-before, and the
		/// foundation flag adds foundation shape and foundation; any later section leaves both
		/// flags false.
		/// </summary>
		private void GetSectionWasBefore(ref bool sectionWasPropertyOverviewOrBefore, ref bool sectionWasAFoundationSectionOrBefore)
		{
			Control oldFocusSection = _pXVWrit.FocusSection;

			if (oldFocusSection != null)
			{
				Type oldFocusSectionType = oldFocusSection.GetType();
				sectionWasPropertyOverviewOrBefore = (oldFocusSectionType == _pOwnerInformationSection.GetType() ||
													  oldFocusSectionType == _pInterviewInformationSection.GetType() ||
													  oldFocusSectionType == _pPropertyOverviewSection.GetType() ? true : false);

				sectionWasAFoundationSectionOrBefore = (sectionWasPropertyOverviewOrBefore == true ||
														oldFocusSectionType == _pFoundationShapeSection.GetType() ||
														oldFocusSectionType == _pFoundationSection.GetType() ? true : false);
			}
		}

		/// <summary>
		/// Records the page ID, the section and the sender's control Name on the writer; SetFocus
		/// later reads FocusSection from here.
		/// </summary>
		private void SetWriterData(Control focusSection, object sender, int pageID)
		{
			_pXVWrit.PutFocusPageID(pageID);
			_pXVWrit.FocusSection = focusSection;
			_pXVWrit.PutFocusControlName(((Control)sender).Name);

			//sets the fact that this page (Worksheet) has been visited when the user got focus on a given section.
			_pXVData.PutPageVisitedInInterview(pageID, true);
		}

		/// <summary>
		/// Runs FocusAfterPropertyOverview only when the new section wants the check and the old
		/// section was at or before property overview.
		/// </summary>
		private void CheckFocusAfterPropertyOverview(bool fireFocusAfterPropertyOverview, bool sectionWasPropertyOverviewOrBefore, bool fireFocusAfterFoundation, bool sectionWasAFoundationSectionOrBefore, object sender, ref bool foundationDefaultsChanged, ref bool resetFocus)
		{
            if (fireFocusAfterPropertyOverview == true)
            {
                if (sectionWasPropertyOverviewOrBefore == true)
				{
					// True only when the new section also wants the foundation check and the old
					// section was at or before foundation, which tells FocusAfterPropertyOverview
					// to save the foundation sections too.
					bool foundationSectionHasBeenVisited = (fireFocusAfterFoundation == true ? sectionWasAFoundationSectionOrBefore : false);
					foundationDefaultsChanged = FocusAfterPropertyOverview(sender, foundationSectionHasBeenVisited, ref resetFocus);
                }
            }
			// END PROPERTY OVERVIEW EVENTS
		}

		/// <summary>
		/// Mirror of the property overview check for the foundation area; it runs only when the old
		/// section was at or before foundation.
		/// </summary>
		private void CheckFocusAfterFoundation(bool fireFocusAfterFoundation, bool sectionWasAFoundationSectionOrBefore, bool fireFocusAfterPropertyOverview, bool sectionWasPropertyOverviewOrBefore, object sender, ref bool nonFoundationDefaultsChanged, ref bool resetFocus)
		{
		    if (fireFocusAfterFoundation == true)
		    {
				if (sectionWasAFoundationSectionOrBefore == true)
		        {
					// True only when this move also triggers the property overview check, in which
					// case the foundation sections have already been saved there.
					bool propertyOverviewSectionHasBeenVisited = (fireFocusAfterPropertyOverview == true ? sectionWasPropertyOverviewOrBefore : false);
					nonFoundationDefaultsChanged = FocusAfterFoundation(sender, propertyOverviewSectionHasBeenVisited, ref resetFocus);
		        }
		    }
		    // END E-DATA EVENTS
		}

		/// <summary>
		/// Clears the default-driven picklists while the sender is hidden, then hides the whole
		/// page while LoadDataOnly repopulates every section, and shows it again.
		/// </summary>
		private void ReloadDataFromDefaults(object sender)
		{
		    HideSender(sender);
		    ClearAllUserControls();
		    ShowSender(sender);
		    Hide();
		    LoadDataOnly();
		    Show();
		}

		/// <summary>
		/// Acts only under read-write access; otherwise it returns false and leaves resetFocus
		/// untouched.
		/// </summary>
		private bool FocusAfterPropertyOverview(object sender, bool focusAfterFoundation, ref bool resetFocus)
		{
			AccessType access = _pXVWrit.GetAccess();

			if (access == AccessType.READ_WRITE)
			{
				bool clearPicklists = false;
				// The overall basement quality is saved before the property overview section and
				// reloaded after it inside SetOnLoad(true)/(false), the same bracket used by
				// LoadDataOnly and ReloadQuality.
				_pOwnerInformationSection.SaveData(clearPicklists);
				_pInterviewInformationSection.SaveData(clearPicklists);
				_pFoundationSection.SaveOverallBasementQuality();
				_pPropertyOverviewSection.SaveData(clearPicklists);

				_pFoundationSection.SetOnLoad(true);
				_pFoundationSection.LoadOverallBasementQuality();
				_pFoundationSection.DoBiLevelCustomizations();
				_pFoundationSection.WireEventsForFoundationTypePicklist();
				_pFoundationSection.SetOnLoad(false);

				// Set when this move also leaves the foundation area, so FocusAfterFoundation can
				// skip its own save.
				if (focusAfterFoundation == true)
				{
					_pFoundationShapeSection.SaveData(clearPicklists);
					_pFoundationSection.SaveData(clearPicklists);
				}

				_pXVWrit.PutSuspendSettingFocusSection(false);

				// With defaults mode active and foundation defaults already applied, the saved
				// property overview values are compared against the snapshot.
				if ((_pXVData.IsResidential && _pXVData.Settings.ResUseDefaults) || _pXVData.IsCondoBWI)
				{
					if (_pXVData.FoundationDefaultsApplied == true)
					{
						//set this flag, so that we know to check if the user wants to reapply them when they navigate away
						//QUESTION Should we set this flag if the foundation has not yet been defaulted?
						//Because the user will still get the reapply prompt when they go to the foundation page.
						//ANSWER YES because we want to give the user the chance to not get the reappy prompt, 
						//and property values (especially year built and quality)
						//have a much bigger impact on defaults being reloaded than foundation values in the given scenario.
						//Setting it does not have a bad affect on the reapply prompt,
						//and setting it always is better than never setting it.
						CheckReapplyFoundationDefaults();
					}
				}

                // Because && binds tighter than ||, this reads as (defaults mode and not yet
                // applied) or reapply flag set; a set reapply flag alone reaches the writer
                // prompt, even when defaults mode is off.
                if (((_pXVData.IsResidential && _pXVData.Settings.ResUseDefaults) || _pXVData.IsCondoBWI) && _pXVData.FoundationDefaultsApplied == false || _pXVData.ReapplyFoundationDefaults == true)
				{
					int pageID = 14;
					bool needToSaveData = GetNeedToSaveData();
					// The writer's answer becomes the return value, and the writer also sets
					// resetFocus through the out parameter.
					bool useDefaults = _pXVWrit.HandleNavigationForFoundationDefaults(pageID, out resetFocus, needToSaveData);

					return useDefaults;
				}
			}

			return false;
		}

		/// <summary>
		/// Mirror of FocusAfterPropertyOverview for the non-foundation defaults;
		/// focusBeforeFoundation true means the foundation sections were already saved there.
		/// </summary>
		private bool FocusAfterFoundation(object sender, bool focusBeforeFoundation, ref bool resetFocus)
		{
			AccessType access = _pXVWrit.GetAccess();

			if (access == AccessType.READ_WRITE)
			{
				bool clearPicklists = false;

				if (focusBeforeFoundation == false)
				{
					_pFoundationShapeSection.SaveData(clearPicklists);
					_pFoundationSection.SaveData(clearPicklists);
				}

				// With defaults mode active and non-foundation defaults already applied, the saved
				// foundation values are compared against the snapshot.
				if ((_pXVData.IsResidential && _pXVData.Settings.ResUseDefaults) || _pXVData.IsCondoBWI)
				{
					if (_pXVData.NonFoundationDefaultsApplied == true)
					{
						//set this flag, so that we know to check if the user wants to reapply them when they navigate away
						//QUESTION Should we set this flag if the non foundation rooms page has not yet been defaulted?
						//Because the user will still get the reapply prompt when they go to the rooms page.
						//ANSWER see answer above "ANSWER YES because we want to give the user the chance..."
						CheckReapplyNonFoundationDefaults();
					}
				}

                // Same precedence as the foundation test: a set ReapplyNonFoundationDefaults flag
                // alone reaches the prompt.
                if (((_pXVData.IsResidential && _pXVData.Settings.ResUseDefaults) || _pXVData.IsCondoBWI) && _pXVData.NonFoundationDefaultsApplied == false || _pXVData.ReapplyNonFoundationDefaults == true)
				{
					bool needToSaveData = GetNeedToSaveData();

					bool useDefaults = _pXVWrit.HandleNavigationForNonFoundationDefaults(out resetFocus, needToSaveData);

					//NOTE "if UseDefaults is false, this means the user does NOT want to reload the defaults,
					//and which means supplement with data and does not mean restore from bi-directional linking (BDL)."
					if (useDefaults == false)
					{
						// When the user declines defaults in defaults mode, only the rooms section
						// is reloaded.
						if ((_pXVData.IsResidential && _pXVData.Settings.ResUseDefaults) || _pXVData.IsCondoBWI)
						{
							RoomsSection roomSection = _pRoomsSection;
							roomSection.LoadData();
						}
					}

					return useDefaults;
				}
			}

			return false;
		}

		public bool GetNeedToSaveData()
		{
			return _needToSaveData;
		}

		public void PutNeedToSaveData(bool needToSave)
		{
			_needToSaveData = needToSave;
		}

		private void HideSender(object sender)
		{
			// The cast requires the sender to be a Control; every handler here receives it from a
			// section's GotFocus event.
			Control senderControl = (Control)sender;
			senderControl.Hide();
		}

		private void ClearAllUserControls()
		{
			// Clears the picklists fed by defaults; the owner, interview, property overview,
			// foundation shape, rooms and garage sections are not cleared here.
			_pFoundationSection._pklstFoundationType.ClearPicklist();
			_pFoundationSection._pklstFoundationMaterial.ClearPicklist();
			_pInteriorWallMaterialSection._pklstInteriorWallMaterials.ClearPicklist();
			_pInteriorFloorMaterialSection._pklstInteriorFloorMaterial.ClearPicklist();
			_pInteriorWallFinishesSection._pklstInteriorWallFinishes.ClearPicklist();
            _pInteriorCeilingFinishesSection._pklstInteriorCeilingFinishes.ClearPicklist();
			// The roof section clears its structure and materials through its own methods rather
			// than a picklist field.
			_pRoofSection.ClearRoofStructure();
			_pRoofSection.ClearRoofMaterials();
			_pExteriorWallMaterialsSection._pklstExteriorWallMaterials.ClearPicklist();
			_pHeatingCoolingSection._pklstHeating.ClearPicklist();
			_pHeatingCoolingSection._pklstCooling.ClearPicklist();
            _pSpecialtySystemsSection._pklstSpecialtySystems.ClearPicklist();
		}

		private void ShowSender(object sender)
		{
			Control senderControl = (Control)sender;
			senderControl.Show();
		}

		//**************************
		// data method overrides
		public override void LoadData()
		{
			// For condo data, foundation shape and roof are hidden before any section loads.
			bool isCondo = _pXVData.IsCondoBWI;

			//foundation shape and roof are not visible on Condos
			_pFoundationShapeSection.Visible = !isCondo;
			_pRoofSection.Visible = !isCondo;

			// Error icons are switched on for every load after the first, and on the first load
			// only once the writer reports the results page as seen.
			if (!_firstTimeLoading || _pXVWrit.GetResultsPageSeen())
			{
				#region Error Icons
				// these should all be false on first load, because we need to wait until we have returned
				//from the foundation page to switch to all icon pickers done so that the user has the chance
				//to view and set as many values as possible with the mouse hover.
				_pFoundationSection._pklstFoundationType.ShowErrorIcons = true;
				//to allow validation evaluation of missing selected required pickitem on the foundation page.
				if (_pFoundationSection._pklstFoundationMaterial.Enabled)
				{
				    // Foundation material shows icons only while its picklist is enabled.
				    _pFoundationSection._pklstFoundationMaterial.ShowErrorIcons = true;
				}

				_pExteriorWallMaterialsSection._pklstExteriorWallMaterials.ShowErrorIcons = true;

				_pRoofSection.ShowRoofStructureErrorIcons = true;
				_pRoofSection.ShowRoofMaterialsErrorIcons = true;

				_pInteriorWallMaterialSection._pklstInteriorWallMaterials.ShowErrorIcons = true;
				_pInteriorCeilingFinishesSection._pklstInteriorCeilingFinishes.ShowErrorIcons = true;
				_pInteriorFloorMaterialSection._pklstInteriorFloorMaterial.ShowErrorIcons = true;
				_pInteriorWallFinishesSection._pklstInteriorWallFinishes.ShowErrorIcons = true;
				#endregion
			}

			// The sections load in a fixed order, with property overview ahead of the foundation
			// sections.
			_pOwnerInformationSection.LoadData();
			_pInterviewInformationSection.LoadData();
			_pPropertyOverviewSection.LoadData();
			_pFoundationShapeSection.LoadData();
			_pFoundationSection.LoadData();
			_pInteriorWallMaterialSection.LoadData();
			_pInteriorFloorMaterialSection.LoadData();
			_pInteriorWallFinishesSection.LoadData();
			_pInteriorCeilingFinishesSection.LoadData();
			_pRoomsSection.LoadData();
			_pRoofSection.LoadData();
			_pExteriorWallMaterialsSection.LoadData();
			_pGarageDecksPatiosSection.LoadData();
			_pHeatingCoolingSection.LoadData();
			_pSpecialtySystemsSection.LoadData();

			if (_firstTimeLoading == true)
			{
				// After this, later LoadData calls switch on the error icons.
				_firstTimeLoading = false;
			}

			// Marks the worksheet as the data object's current page before the snapshot is taken.
			_pXVData.CurrentPage = (int)XVData.ToolBarIDInt.Worksheet;
			// The snapshot is taken after loading and is the baseline for the CheckReapply
			// comparisons run by SaveData.
			PopulateLoadedValues();
		}

		/// <summary>
		/// Clears only the nine default-driven sections; the owner, interview, property overview,
		/// foundation shape, rooms and garage sections are left alone.
		/// </summary>
		public override void ClearData()
		{
			_pFoundationSection.ClearData();
			_pInteriorWallMaterialSection.ClearData();
			_pInteriorFloorMaterialSection.ClearData();
			_pInteriorWallFinishesSection.ClearData();
			_pInteriorCeilingFinishesSection.ClearData();
			_pRoofSection.ClearData();
			_pExteriorWallMaterialsSection.ClearData();
			_pHeatingCoolingSection.ClearData();
			_pSpecialtySystemsSection.ClearData();
		}

		#region Populate Loaded Values
		private void PopulateLoadedValues()
		{
			PopulateLoadedPropertyOverviewValues();
			PopulateLoadedFoundationValues();
		}

		/// <summary>
		/// Copies the current property overview values into the GetLoaded properties, which
		/// CheckReapplyFoundationDefaults compares against later.
		/// </summary>
		private void PopulateLoadedPropertyOverviewValues()
		{
			_pXVData.GetLoadedQuality = _pXVData.StructQuality;
			_pXVData.GetLoadedStyle = _pXVData.StructStyle;
			_pXVData.GetLoadedYearBuilt = _pXVData.YearBuilt;
			_pXVData.GetLoadedUsage = _pXVData.StructPurpose;
			_pXVData.GetLoadedSquareFootage = _pXVData.UserDefinedTotalSF;

            // Profile questions are scanned for the first one at exactly 100 percent. For example,
            // questions at 50, 100 and 0 percent give the second tag; if none match,
            // GetLoadedProfile keeps its previous value.
            int numQues = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Profile).Count;

            for (int i = 0; i < numQues; i++)
            {
                string quesTag = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataRes.ResQuestSection.Profile, i);
                if (_pXVData.GetPercentStructType(quesTag) == 100)
                {
					_pXVData.GetLoadedProfile = quesTag;
                    return;
                }
            }
		}

		/// <summary>
		/// Snapshot of the foundation values, compared later by CheckReapplyNonFoundationDefaults.
		/// </summary>
		private void PopulateLoadedFoundationValues()
		{
			_pXVData.GetLoadedBasementQuality = _pXVData.BasementQuality;
			_pXVData.GetLoadedInputData = _pXVData.EstData.Info.XpertVars;
			_pXVData.GetLoadedPercentBasementFinished = _pXVData.PercentBasementFinished;
            _pXVData.GetLoadedShape = _pXVData.FoundShape;
            _pXVData.GetLoadedSlope = _pXVData.GetSlope();
		}
		#endregion

		/// <summary>
		/// Unlike LoadData, this skips visibility, error icons, CurrentPage and the snapshot, and
		/// it brackets the foundation LoadData with SetOnLoad.
		/// </summary>
		private void LoadDataOnly()
		{
		    _pOwnerInformationSection.LoadData();
		    _pInterviewInformationSection.LoadData();
		    _pPropertyOverviewSection.LoadData();
		    _pFoundationShapeSection.LoadData();
		    _pFoundationSection.SetOnLoad(true);
		    _pFoundationSection.LoadData();
		    _pFoundationSection.SetOnLoad(false);
		    _pInteriorWallMaterialSection.LoadData();
		    _pInteriorFloorMaterialSection.LoadData();
		    _pInteriorWallFinishesSection.LoadData();
			_pInteriorCeilingFinishesSection.LoadData();
		    _pRoomsSection.LoadData();
		    _pRoofSection.LoadData();
		    _pExteriorWallMaterialsSection.LoadData();
		    _pGarageDecksPatiosSection.LoadData();
		    _pHeatingCoolingSection.LoadData();
		    _pSpecialtySystemsSection.LoadData();
		}

		/// <summary>
		/// Reloads only the owner section, the counterpart of SaveDataSpecial.
		/// </summary>
		public void LoadDataSpecial()
		{
			_pOwnerInformationSection.LoadData();
		}

		/// <summary>
		/// Reloads the property overview quality and the foundation section's overall basement
		/// quality, the latter inside the SetOnLoad bracket.
		/// </summary>
		public void ReloadQuality()
		{
			_pPropertyOverviewSection.LoadQuality();
			_pFoundationSection.SetOnLoad(true);
			_pFoundationSection.LoadOverallBasementQuality();
			_pFoundationSection.SetOnLoad(false);
		}

		/// <summary>
		/// Saves all fifteen sections that were added to the page, then updates both reapply flags
		/// from the snapshot.
		/// </summary>
		public override void SaveData(bool clearPicklists)
		{
			_pOwnerInformationSection.SaveData(clearPicklists);
			_pInterviewInformationSection.SaveData(clearPicklists);
			_pPropertyOverviewSection.SaveData(clearPicklists);
			_pFoundationShapeSection.SaveData(clearPicklists);
			_pFoundationSection.SaveData(clearPicklists);
			_pRoofSection.SaveData(clearPicklists);
			_pExteriorWallMaterialsSection.SaveData(clearPicklists);
			_pGarageDecksPatiosSection.SaveData(clearPicklists);
			_pRoomsSection.SaveData(clearPicklists);
			_pInteriorWallMaterialSection.SaveData(clearPicklists);
			_pInteriorFloorMaterialSection.SaveData(clearPicklists);
			_pInteriorWallFinishesSection.SaveData(clearPicklists);
			_pInteriorCeilingFinishesSection.SaveData(clearPicklists);
			_pHeatingCoolingSection.SaveData(clearPicklists);
			_pSpecialtySystemsSection.SaveData(clearPicklists);

			CompareSavedAndLoadedValues();
		}

		/// <summary>
		/// The foundation comparison runs first; each flag is checked and set on its own.
		/// </summary>
		private void CompareSavedAndLoadedValues()
		{
			CheckReapplyFoundationDefaults();
			CheckReapplyNonFoundationDefaults();
		}

		/// <summary>
		/// Compares each saved property overview value with its snapshot in turn; any Put call may
		/// set ReapplyFoundationDefaults, and the first one that does ends the method. For example,
		/// if quality matches but usage changed, year built, style, profile and square footage are
		/// not compared; if the flag is already true, nothing is compared.
		/// </summary>
		private void CheckReapplyFoundationDefaults()
		{
            if (_pXVData.ReapplyFoundationDefaults == false)
            {
                string savedQuality = _pXVData.StructQuality;
                _pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedQuality, savedQuality);
            }
            else { return; }

            if (_pXVData.ReapplyFoundationDefaults == false)
            {
                string savedUsage = _pXVData.StructPurpose;
                _pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedUsage, savedUsage);
            }
            else { return; }

            if (_pXVData.ReapplyFoundationDefaults == false)
            {
                int savedYearBuilt = _pXVData.YearBuilt;
                _pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedYearBuilt, savedYearBuilt);
            }
            else { return; }

            if (_pXVData.ReapplyFoundationDefaults == false)
            {
                string savedStyle = _pXVData.StructStyle;
                _pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedStyle, savedStyle);
            }
            else { return; }

			//NOTE We are simulating here a picklist with percent. We are checking for the quesTag with 100%.
			//This simulates the determinePrimaryStruct section of XPERT here.
			//We could not get it to work inside of XV.  It has been determined that this info seems to be extraneous, I think because
			//the basemwork picklist driven off of this ques tag already does this and cares sees its info in determinePrimaryStruct.
			//But in this case we do not get the results we want, so we must insert this code.
            if (_pXVData.ReapplyFoundationDefaults == false)
            {
                // savedProfile ends as the last Profile question at exactly 100 percent, or stays
                // null when none is.
                string savedProfile = null;
                int numQues = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Profile).Count;

                for (int i = 0; i < numQues; i++)
                {
                    string quesTag = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataRes.ResQuestSection.Profile, i);
                    if (_pXVData.GetPercentStructType(quesTag) == 100)
                    {
                        savedProfile = quesTag;
                    }
                }

                _pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedProfile, savedProfile);
            }
            else { return; }

            if (_pXVData.ReapplyFoundationDefaults == false)
            {
                // Square footage is compared last and only when every earlier value left the flag
                // false.
                int savedSquareFootage = _pXVData.UserDefinedTotalSF;
                _pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedSquareFootage, savedSquareFootage);
            }
		}

		/// <summary>
		/// Same early-exit pattern for the non-foundation flag, over shape, slope, the foundation
		/// question input, basement quality, percent finished and the room-feature question input.
		/// </summary>
		private void CheckReapplyNonFoundationDefaults()
		{
            if (_pXVData.ReapplyNonFoundationDefaults == false)
            {
                string savedShape = _pXVData.FoundShape;
                _pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedShape, savedShape);
            }
            else { return; }
            
            if (_pXVData.ReapplyNonFoundationDefaults == false)
            {
                string savedSlope = _pXVData.GetSlope();
                _pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedSlope, savedSlope);
            }
            else { return; }

            if (_pXVData.ReapplyNonFoundationDefaults == false)
            {
                //NOTE that in order to have a bi-direction link to foundation section InputData it must already be loaded 
				//so we check the foundation questions to see if they differ
                //NOTE we are adding the variable InputData.BasementFinishedSF which is tied directly to "BasementSqFeet" symbol ("totalbasementsqft" quesTag).
                //this is neccessarily because we do not update the foundation section 
				//inputdata with the value of the totalbasementsqft quesTag when SaveData() is called on the foundation section.

				ABSymbolTree3Doc inputData = new ABSymbolTree3Doc();
               // The estimate's XpertVars are assigned into a new ABSymbolTree3Doc, which is
               // compared with the snapshot only for the Foundation question section.
               inputData.Assign(_pXVData.EstData.Info.XpertVars);
                _pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedInputData, inputData, XVDataRes.ResQuestSection.Foundation);
            }
			else { return; }

            if (_pXVData.ReapplyNonFoundationDefaults == false)
            {
                string savedBasementQuality = _pXVData.BasementQuality;
                _pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedBasementQuality, savedBasementQuality);
            }
            else { return; }

            if (_pXVData.ReapplyNonFoundationDefaults == false)
            {
                int savedPercentBasementFinished = _pXVData.PercentBasementFinished;
                _pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedPercentBasementFinished, savedPercentBasementFinished);
            }
            else { return; }

            if (_pXVData.ReapplyNonFoundationDefaults == false)
            {
                ABSymbolTree3Doc inputData = new ABSymbolTree3Doc();
                inputData.Assign(_pXVData.EstData.Info.XpertVars);
                // The same kind of comparison, restricted to the RoomFeatures question section.
                _pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedInputData, inputData, XVDataRes.ResQuestSection.RoomFeatures);
            }
		}

		public void SaveDataSpecial()
		{
			// Only the owner section is saved here, with picklists cleared.
			bool clearPicklists = true;
			_pOwnerInformationSection.SaveData(clearPicklists);
		}

		public bool HandleSpecialCases()
		{
			// Always true; this page handles no special case.
			return true;
		}

		public void LoadAndSaveDates(bool clearPicklists)
		{
			// Dates are loaded into the interview section first, then saved back with the caller's
			// clearPicklists value.
			_pInterviewInformationSection.LoadDates();
			_pInterviewInformationSection.SaveDates(clearPicklists);
		}

        public override PageErrorInfo ValidatePage()
        {
            // Validates the sections in the same order as SaveData and merges the results; returns
            // null when every section returns null.
            PageErrorInfo info = null, section;

			section = _pOwnerInformationSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pInterviewInformationSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pPropertyOverviewSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pFoundationShapeSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pFoundationSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pRoofSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pExteriorWallMaterialsSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pGarageDecksPatiosSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pInteriorWallMaterialSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pInteriorFloorMaterialSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pInteriorWallFinishesSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pInteriorCeilingFinishesSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
			section = _pRoomsSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);

            section = _pHeatingCoolingSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
            section = _pSpecialtySystemsSection.ValidatePage((int)XVData.ToolBarIDInt.Worksheet);
			info = AddPageErrorInfo(info, section);
            return info;
        }

        /// <summary>
        /// The first non-null result becomes the head, and later ones are appended to it. Example:
        /// owner returns null, interview returns A and roof returns B, so the result is A with B
        /// added to its list.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if (section != null)
            {
                if (info == null)
                {
                    info = section;
                }
                else
                {
                    info.AddToList(section);
                }
            }

            return info;
        }
	}
}
