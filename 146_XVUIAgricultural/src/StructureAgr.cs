/*
 * Shows one structure section for the primary building and rebuilds one extra section for each
 * attached secondary occupancy every time the page loads. LoadData disposes the previous extra
 * sections, reloads the primary section, then walks the secondary occupancy list, skipping
 * unattached entries. It labels each card with its number and any square footage. SaveData and
 * ValidatePage go to the primary section first and then to each extra section in list order, and
 * validation merges all section errors into one result. Focus requests by occupancy ID are routed
 * by position in the extra-section list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XV;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace XV.UI.Agricultural
{
	internal class StructureAgr : XVWriterChild, IFocusableControl
	{
    private XVDataAgr _pXVData;
		private XVWriterAgr _pXVWrit;
    private StructureSectionAgr _pStructureSection;

    /// <summary>
    /// Stays true until the first LoadData; that call captures it and passes it to each secondary
    /// section's Initialize.
    /// </summary>
    private Boolean _firstTime;
    private Int32 _uiSectionSeen;

    /// <summary>
    /// Holds the sections for attached occupancies, rebuilt on every LoadData; index i holds the
    /// occupancy numbered i + 1.
    /// </summary>
    private List<StructureSectionAgr> _secondaryOccSections = null;

    public StructureAgr(XVDataAgr xvData, XVWriterAgr xvWrit, Int32 pageID, Int32 uiSectionSeen)
    {
      _type = pageID;
      _pXVData = xvData;
      _pXVWrit = xvWrit;

      _firstTime = true;
      _uiSectionSeen = uiSectionSeen;

      // initialize page
      _pStructureSection = new StructureSectionAgr();
      _pStructureSection.Initialize(_pXVData, _pXVWrit, uiSectionSeen);
   
      _secondaryOccSections = new List<StructureSectionAgr>();

      Controls.Add(_pStructureSection);
    }

    public Boolean HandleSpecialCases()
    {
      return true;
    }

    private void SetTabOrders()
    {
      _pStructureSection.TabIndex = 0;
    }

    public override void LoadData()
    {
      // must save away the flag for first time because it is cleared by each
      // call to LoadData on each of the structure sections
      Boolean isFirstTime = _firstTime;

      _firstTime = false;      

      // Old secondary sections are removed from Controls and disposed before the list is cleared,
      // so no stale controls stay on the page.
      int ct = _secondaryOccSections.Count;

      for (int i = 0; i < ct; ++i)
      {
        StructureSectionAgr secondaryOccSection = _secondaryOccSections[i];
        Controls.Remove(secondaryOccSection);
        secondaryOccSection.Dispose();
      }

      _pStructureSection.LoadData();

      _secondaryOccSections.Clear();

      String primaryText = XVRS.PRIMARY_BUILDING;
      // A footage of zero or less leaves only the building label; the "#,#" format turns 12500
      // into "12,500".
      if (_pStructureSection.TotalSF > 0)
      {
        primaryText += " " + XVRS._0_SqDOT_FtDOT(_pStructureSection.TotalSF.ToString("#,#"));
      }
      _pStructureSection.CardText = primaryText;

      XVDoc xvDoc = _pXVData.NewXVDoc;
      XVSecondaryOccupanciesDoc occsDoc = xvDoc.SecondaryOccupancies;
      // One occupancy doc object is reused as the cursor, passed to GetFirst and as both arguments
      // of GetNext.
      XVSecondaryOccupancyDoc occDoc = new XVSecondaryOccupancyDoc();

      // Counts only attached occupancies, so with one unattached entry first, the next attached
      // one is numbered 1; this keeps occNo equal to list index plus one.
      Int32 occNo = 0;

      if (occsDoc.GetFirst(occDoc))
      {
        do
        {
          if (!occDoc.Attached)
          {
            // In a do-while, continue jumps to the GetNext condition, so the loop still advances
            // past unattached entries.
            continue;
          }

          ++occNo;

          StructureSectionAgr secondaryOccSection = new StructureSectionAgr();

          secondaryOccSection.Initialize(occDoc, _pXVData, _pXVWrit, _uiSectionSeen, isFirstTime);
          _secondaryOccSections.Add(secondaryOccSection);
          Controls.Add(secondaryOccSection);

          secondaryOccSection.LoadData();

          String secondaryText = XVRS.ATTACHED_BUILDING_0(occNo.ToString());
          if (secondaryOccSection.TotalSF > 0)
          {
            secondaryText += " " + XVRS._0_SqDOT_FtDOT(secondaryOccSection.TotalSF.ToString("#,#"));
          }
          secondaryOccSection.CardText = secondaryText;
        } while (occsDoc.GetNext(occDoc, occDoc));
      }

      SetTabOrders();

			// Once the sections are rebuilt, the page records itself as focused, visited and
			// current.
			_pXVWrit.PutFocusPageID(WinID);
      _pXVData.PutPageVisitedInInterview(WinID, true);
      _pXVData.CurrentPage = WinID;
    }

    public override void ClearData()
    {
    }

    public override void SetFocus()
    {
      // With no focus section recorded, the primary section takes focus; a recorded section of the
      // same runtime type as the primary makes it restore its focus control instead.
      if (_pXVWrit.FocusSection == null)
      {
        _pStructureSection.SetFocus();
      }
      else
      {
        Control selectedSection = (Control)_pXVWrit.FocusSection;
        if (selectedSection.GetType() == _pStructureSection.GetType())
        {
          _pStructureSection.SetFocusControl();
        }
        else
        {
          _pStructureSection.SetFocus();
        }
      }
    }

    public Boolean SetFocus(Int32 secondaryOccID, Int32 controlID)
    {
      // The occupancy ID is 1-based, matching the card numbering, so ID 2 selects index 1; an
      // out-of-range ID returns false.
      Int32 position = secondaryOccID-1;
      if (position >= 0 && position < _secondaryOccSections.Count)
      {
        StructureSectionAgr secondaryOccSection = _secondaryOccSections[position];
        return secondaryOccSection.SetFocus(secondaryOccID, controlID);
      }

      return false;
    }

    public Boolean SetFocus(Int32 buildingId, Boolean buildingDimension, Int32 useID, Int32 controlID)
    {
      // Always returns false; focus requests by building and use are not handled here.
      return false;
    }

    public override void SaveData(Boolean clearPicklists)
    {
      _pStructureSection.SaveData(clearPicklists);

      // Saves the primary section first, then the secondary sections in list order.
      for (Int32 i=0; i<_secondaryOccSections.Count; ++i)
      {
        StructureSectionAgr secondaryOccSection = _secondaryOccSections[i];

        secondaryOccSection.SaveData(clearPicklists);
      }
    }

    public override PageErrorInfo ValidatePage()
    {
      // Stays null when no section reports an error.
      PageErrorInfo retInfo = null;

      PageErrorInfo info = _pStructureSection.ValidatePage(WinID);
      retInfo = AddPageErrorInfo(retInfo, info);

      for (Int32 i = 0; i < _secondaryOccSections.Count; ++i)
      {
        StructureSectionAgr secondaryOccSection = _secondaryOccSections[i];
        info = secondaryOccSection.ValidatePage(WinID);
        retInfo = AddPageErrorInfo(retInfo, info);
      }

      return retInfo;
    }

    /// <summary>
    /// A null section leaves info unchanged, a null info adopts the section, and otherwise the
    /// section is appended with AddToList, so the first non-null result collects every later one.
    /// </summary>
    private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
    {
      if (section == null)
      {
        return info;
      }
      
      if (info == null)
      {
        info = section;
      }
      else
      {
        info.AddToList(section);
      }

      return info;
    }
	}
}
