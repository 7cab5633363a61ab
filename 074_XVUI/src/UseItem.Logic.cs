/*
 * Edits one row of a use: a use drop-down, a quality drop-down filled from the chosen use, a
 * square-footage spinner and an add/remove link. SetUseDatas loads the use list and keeps the
 * UseData list index-aligned with the combo items, and every lookup by SelectedIndex depends on
 * that alignment. Picking a use skips blank and header rows, records the accepted index, refreshes
 * the use error icon, raises the selection event and UseItemChanged, and then rebuilds the quality
 * list. Quality, square-footage and link changes also raise UseItemChanged, and error icons appear
 * only while ShowErrorIcons is true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

namespace XV.UI
{
   public partial class UseItem : UserControl
   {
      #region Constants

      /// <summary>
      /// Extra pixels added to the drop-down width when the list has more items than
      /// MaxDropDownItems and so shows a scroll bar.
      /// </summary>
      private const int SCROLL_BAR_ADJUST = 40;
      
      #endregion
      
      #region Event Handling

      public event EventHandler AddRemoveClicked;
      public event EventHandler SquareFootageChanged;
      public delegate void UseComboBoxSelectedIndexChangedEventHandler(bool isPrimaryUseUseItem, string imageName, UseDimensionedBy useDimensionedBy);
      public event UseComboBoxSelectedIndexChangedEventHandler UseComboBoxSelectedIndexChanged;
      public delegate void UseItemChangedEventHandler(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc);
      public event UseItemChangedEventHandler UseItemChanged;

      #endregion

      #region Data Elements
      
      /// <summary>
      /// When false, spinner changes still update the error icon and raise UseItemChanged, but
      /// SquareFootageChanged is not raised.
      /// </summary>
      private bool _canFireSquareFootageChanged = true;
      /// <summary>
      /// Set by KeyDown and cleared by KeyUp, these tell the selection handler which way to search
      /// when an arrow key lands on a header or blank row.
      /// </summary>
      private bool _cmbUseUpKey;
      private bool _cmbUseDownKey;
      private bool _lengthWidthEqualsTotalSF = true;
      /// <summary>
      /// Last accepted use index, reselected when a header or blank row is chosen without an arrow
      /// key held.
      /// </summary>
      private int _selectedPurposeIndex = 1;
      private bool _showErrorIcons;
      /// <summary>
      /// True while the spinner handler runs, so a value change made by a subscriber returns at
      /// once instead of nesting.
      /// </summary>
      private bool _udSF_Spinner2ValueChangedSemaphore;
      /// <summary>
      /// Kept in the same order as _cmbUse.Items, so item i of the combo describes UseDatas[i].
      /// </summary>
      private List<UseData> _useDatas = new List<UseData>();
      /// <summary>
      /// True between the spinner's Enter and Leave; only then does a value change update
      /// SquareFootageEditedByUser.
      /// </summary>
      private bool _editingSF;

      #endregion
      
      #region Construction

      public UseItem()
      {
         InitializeComponent();

         LanguageReplacer.Replace(this);
         SetErrorIconAlignments();
      }

      #endregion

      #region Properties

      public string AddRemoveText
      {
         get { return _lblAddRemove.Text; }
         set { _lblAddRemove.Text = value; }
      }

      public bool CanFireSquareFootageChanged
      {
         get { return _canFireSquareFootageChanged; }
         set { _canFireSquareFootageChanged = value; }
      }
      
      public bool InChangeQualities { get; set; }     // Responsible for locking up onItemChanged events while the items are reconstituted

      public bool IsAddItem { get; set; }

      /// <summary>
      /// A row is a header when the row above it is blank after trimming; for the primary item row
      /// 0 is also a header, and for other items row 0 never is. With items "A", "", "B", "  C",
      /// IsHeader(2) is true and IsHeader(3) is false; negative indexes are never headers.
      /// </summary>
      private bool IsHeader(int index)
      {
         if (IsPrimaryUseUseItem == true)
         {
            if (index < 0) return false;
            if (index == 0) return true;
         }
         else
         {
            if (index <= 0) return false;
         }
         return ((string)_cmbUse.Items[index - 1]).Trim().Length == 0;
      }
      
      public bool IsPrimaryUseUseItem { get; set; }
      
      public bool LengthWidthEqualsTotalSF
      {
         get { return _lengthWidthEqualsTotalSF; }
         set
         {
            _lengthWidthEqualsTotalSF = value;
            // The icon is re-checked only while icons are shown, so the new value must be stored
            // first.
            UpdateForLengthWidthEqualsTotalSF();
         }
      }

      public string QualityDesc
      {
         get { return _cmbQuality.Text; }
         set { _cmbQuality.Text = value; }
      }

      public XVSecondaryOccupancyDoc SecondaryOccupancyDoc { get; set; }

      public bool ShowErrorIcons
      {
         get { return _showErrorIcons; }
         set
         {
            // Each update passes an empty message when icons are off, so setting false clears all
            // three icons.
            _showErrorIcons = value;
            UpdateUseErrorIcon();
            UpdateQualityErrorIcon();
            UpdateSFErrorIcon();
         }
      }

      public int SquareFootage
      {
         get { return _udSF.Value; }
         set
         {
            _udSF.Value = value;
            // Refreshed because a zero value counts as an error for length-and-width uses.
            UpdateSFErrorIcon();
         }
      }

      public bool SquareFootageEditedByUser { get; set; }

      // Local to the control

      private List<UseData> UseDatas
      {
         get { return _useDatas; }
         set { _useDatas = value; }
      }

      public string UseDesc
      {
         get { return _cmbUse.Text; }
         set { _cmbUse.Text = value; }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Only widens the list, and only for items wider than the box itself. With Width 328,
      /// DropDownWidth 328, 25 items and MaxDropDownItems 20, a 350-pixel item exceeds 288, so
      /// DropDownWidth becomes 390.
      /// </summary>
      private static void AdjustDropdownWidth(ComboBox cb)
      {
         bool ScrollBarIsVisible = false;
         if (cb.Items.Count > cb.MaxDropDownItems)
         {
            ScrollBarIsVisible = true;
         }

         foreach (object Item in cb.Items)
         {
            string DescString = Item.ToString();
            if (DescString.Length > 0)
            {
               int w = TextRenderer.MeasureText(DescString, cb.Font).Width;

               if (w > cb.Width)
               {
                  // Only subtract if on the large side must be within the scroll bar's tolerance

                  if (ScrollBarIsVisible == true && w > (cb.DropDownWidth - SCROLL_BAR_ADJUST))    
                  {
                     cb.DropDownWidth = w + SCROLL_BAR_ADJUST;
                  }
                  else if (ScrollBarIsVisible == false && w > cb.DropDownWidth)    
                  {
                     cb.DropDownWidth = w;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Any quality selection event raised while the list is cleared and refilled reports
      /// qualityChanged as false through InChangeQualities. An out-of-range index leaves the list
      /// empty.
      /// </summary>
      private void ChangeQualities(int index)
      {
         InChangeQualities = true;

         string OldQualityDesc = _cmbQuality.Text;
         _cmbQuality.Items.Clear();
         if (index >= 0 && index < UseDatas.Count)
         {
            UseData UseData = UseDatas[index];
            List<QualityData> QualityDataList = UseData.QualityData;
            foreach (QualityData QualityData in QualityDataList)
            {
               string QualityDesc = QualityData.QualityDesc;
               _cmbQuality.Items.Add(QualityDesc);
            }

            AdjustDropdownWidth(_cmbQuality);
         }

         // Keeps the previous quality when the new use offers one with the same description;
         // otherwise nothing stays selected.
         if (_cmbQuality.Items.Contains(OldQualityDesc))
         {
            _cmbQuality.Text = OldQualityDesc;
         }

         InChangeQualities = false;
      }

      /// <summary>
      /// Returns an empty UseDataToSave when no valid use is selected. Quality fields stay unset if
      /// the quality index is out of range, while square footage and heights are still copied.
      /// </summary>
      public UseDataToSave GetUseDataToSave()
      {
         UseDataToSave UseDataToSave = new UseDataToSave();

         int UseIndex = _cmbUse.SelectedIndex;
         if (UseIndex >= 0 && UseIndex < UseDatas.Count)
         {
            UseData UseData = UseDatas[UseIndex];
            UseDataToSave.UseTag = UseData.UseTag;
            UseDataToSave.UseDesc = UseData.UseDesc.Trim(); // have to trim off spaces used for indenting

            List<QualityData> QualityDataList = UseData.QualityData;

            int QualityIndex = _cmbQuality.SelectedIndex;
            if (QualityIndex >= 0 && QualityIndex < QualityDataList.Count)
            {
               QualityData QualityData = QualityDataList[QualityIndex];
               UseDataToSave.QualityTag = QualityData.QualityTag;
               UseDataToSave.QualityDesc = QualityData.QualityDesc;
            }

            UseDataToSave.SF = _udSF.Value;
            UseDataToSave.SFEdited = SquareFootageEditedByUser;
            UseDataToSave.SecondaryOccupancyDoc = SecondaryOccupancyDoc;

            UseDataToSave.EaveHeight = UseData.EaveHeight;
            UseDataToSave.Loft = UseData.Loft;
            UseDataToSave.AverageStoryHeight = UseData.AverageStoryHeight;
         }

         return UseDataToSave;
      }

      /// <summary>
      /// Returns an empty string for an out-of-range index, for example -1 when nothing is
      /// selected.
      /// </summary>
      private string GetImageName(int index)
      {
         string ImageName = "";

         if (index >= 0 && index < UseDatas.Count)
         {
            UseData UseData = UseDatas[index];
            ImageName = UseData.ImageName;
         }

         return ImageName;
      }

      private UseDimensionedBy GetUseDimensionedBy(int index)
      {
         // Out-of-range indexes fall back to LengthWidth, so the square-footage checks still apply
         // while no use is selected.
         UseDimensionedBy UseDimensionedBy = UseDimensionedBy.LengthWidth;

         if (index >= 0 && index < UseDatas.Count)
         {
            UseData UseData = UseDatas[index];
            UseDimensionedBy = UseData.UseDimensionedBy;
         }

         return UseDimensionedBy;
      }

      /// <summary>
      /// Returns an empty string when no valid use is selected.
      /// </summary>
      public string GetSelectedUseTag()
      {
         int UseIndex = _cmbUse.SelectedIndex;
         if (UseIndex >= 0 && UseIndex < UseDatas.Count)
         {
            return UseDatas[UseIndex].UseTag;
         }

         return "";
      }
      
      /// <summary>
      /// The selection event is raised only when it has subscribers, but UseItemChanged is always
      /// raised, with purposeChanged true.
      /// </summary>
      private void OnUseComboBoxSelectedIndexChanged(int index)
      {
         if (UseComboBoxSelectedIndexChanged != null)
         {
            string ImageName = GetImageName(index);
            UseDimensionedBy UseDimensionedBy = GetUseDimensionedBy(index);
            UseComboBoxSelectedIndexChanged(IsPrimaryUseUseItem, ImageName, UseDimensionedBy);
         }

         OnUseItemChanged(true, false, SecondaryOccupancyDoc);
      }
      
      private void OnUseItemChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
      {
         if (UseItemChanged != null)
         {
            UseItemChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
         }
      }

      /// <summary>
      /// Setting the use text selects the matching item, which runs the selection handler and
      /// rebuilds the quality list before the quality text is set. The first matching use tag wins;
      /// an unmatched use tag changes nothing, and an unmatched quality tag leaves the quality as
      /// the rebuild left it.
      /// </summary>
      public void SetDesciptionsFromTags(string useTag, string qualityTag)
      {
         foreach (UseData UseData in UseDatas)
         {
            string UseData_UseTag = UseData.UseTag;
            if (UseData_UseTag == useTag)
            {
               _cmbUse.Text = UseData.UseDesc;
               List<QualityData> QualityDataList = UseData.QualityData;
               foreach (QualityData QualityData in QualityDataList)
               {
                  string QualityData_QualityTag = QualityData.QualityTag;
                  if (QualityData_QualityTag == qualityTag)
                  {
                     _cmbQuality.Text = QualityData.QualityDesc;
                     break;
                  }
               }
               break;
            }
         }
      }

      private void SetErrorIconAlignments()
      {
         _epUse.SetIconAlignment(_cmbUse, ErrorIconAlignment.MiddleLeft);
         _epQuality.SetIconAlignment(_cmbQuality, ErrorIconAlignment.MiddleLeft);
         _epSF.SetIconAlignment(_udSF, ErrorIconAlignment.MiddleLeft);
      }

      public bool SetFocus(int controlID)
      {
         // Values outside the three handled IDs return false without moving focus.
         switch ((UseItemControlID)controlID)
         {
            case UseItemControlID.Use:

               _cmbUse.Focus();
               return true;

            case UseItemControlID.Quality:

               _cmbQuality.Focus();
               return true;

            case UseItemControlID.SquareFootage:

               _udSF.Focus();
               return true;

            default:

               return false;
         }
      }
      
      public void SetPrimaryUseSelectedIndex(int index)
      {
         // Setting the index runs the selection handler, so a header or blank index is redirected
         // to a valid row.
         _cmbUse.SelectedIndex = index;
      }
      
      public void SetupForSquareFootageApplies(bool squareFootageApplies)
      {
         // When square footage does not apply, the value and the edited flag are reset so that
         // stale footage is not saved.
         if (squareFootageApplies == false)
         {
            _udSF.Value = 0;
            SquareFootageEditedByUser = false;
         }

         _udSF.Visible    = squareFootageApplies;
         _lblSFNA.Visible = !squareFootageApplies;

         // The add/remove link is shown only when square footage applies.
         _lblAddRemove.Visible = squareFootageApplies;
      }

      public void SetUseDatas(List<UseData> useDatas, bool insertBlank)
      {
         // Items are added in list order and the same list reference is stored afterwards, so the
         // index alignment holds.
         _cmbUse.Items.Clear();
         foreach (UseData UseData in useDatas)
         {
            string UseDesc = UseData.UseDesc;
            _cmbUse.Items.Add(UseDesc);
         }

         // Runs after all the items are in place, so the widest description is measured.
         AdjustDropdownWidth(_cmbUse);

         UseDatas = useDatas;
      }

      private void UpdateForLengthWidthEqualsTotalSF()
      {
         // Note that the error provider is set elsewhere.  We merely need have changed the 
         // state LengthWidthEqualsTotalSF property of the use item before actually publishing
         // the error message.

         if (ShowErrorIcons)
         {
            UpdateSFErrorIcon();
         }
      }

      private void UpdateQualityErrorIcon()
      {
         string errorDesc = "";
         if (ShowErrorIcons && _cmbQuality.Text.Length <= 0) errorDesc = XVRS.QUALITY_IS_INVALID;
         _epQuality.SetError(_cmbQuality, errorDesc);
      }

      /// <summary>
      /// Shown only for LengthWidth uses. A zero value takes precedence over a mismatch, so a value
      /// of 0 with a mismatch reports the invalid-footage message.
      /// </summary>
      private void UpdateSFErrorIcon()
      {
         string errorDesc = "";
         if (GetUseDimensionedBy(_cmbUse.SelectedIndex) == UseDimensionedBy.LengthWidth && ShowErrorIcons)
         {
            if (SquareFootage == 0)
            {
               errorDesc = XVRS.SQUARE_FOOTAGE_IS_INVALID;
            }
            else if (LengthWidthEqualsTotalSF == false)
            {
               errorDesc = XVRS.LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE;
            }
         }

         _epSF.SetError(_udSF, errorDesc);
      }

      private void UpdateUseErrorIcon()
      {
         string errorDesc = "";
         if (ShowErrorIcons && _cmbUse.Text.Length <= 0) errorDesc = XVRS.USE_IS_INVALID;
         _epUse.SetError(_cmbUse, errorDesc);
      }
      
      #endregion
      
      #region Events
      
      private void _cmbQuality_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         UpdateQualityErrorIcon();
         // Reports qualityChanged as false while ChangeQualities is rebuilding the list, and true
         // for a user's pick.
         OnUseItemChanged(false, !InChangeQualities, SecondaryOccupancyDoc);
      }

      /// <summary>
      /// One-shot flag, so the blank-text check below runs only on the first entry.
      /// </summary>
      bool _firstTimeEntered = true;
      private void _cmbUse_Enter(object sender, EventArgs e)
      {
         // Issue with the "Add" line
         //
         //    When an option is available on the primary or secondary use drop-down list, 
         //    that no square footage and quality are available, start with that option.
         //    The "Add" link becomes enabled for the user to click on to add a used option
         //    to the estimate.  Subsequent selections work correctly but the inital 
         //    selection does not.  Therefore we call the _cmbUse_SelectedIndexChanged
         //    method so the user can immediately click on the "Add" link.

         if (_firstTimeEntered == true)
         {
            _firstTimeEntered = false;
            ComboBox UseComboBox = (ComboBox) sender;
            if (UseComboBox.Text.Trim().Length == 0)
            {
               _cmbUse_SelectedIndexChanged(UseComboBox, e);
            }
         }
      }

      /// <summary>
      /// Headers are drawn bold and never highlighted. The edit portion is drawn trimmed, so
      /// indenting spaces show only in the open list; indexes outside the items, such as -1, draw
      /// nothing.
      /// </summary>
      private void _cmbUse_DrawItem(object sender, DrawItemEventArgs e)
      {
         if (e.Index < 0 || e.Index >= _cmbUse.Items.Count)
         {
            return;
         }

         bool Highlited = (e.State & System.Windows.Forms.DrawItemState.Selected) == DrawItemState.Selected;
         Brush TextBrush = SystemBrushes.WindowText;
         Brush BackBrush = SystemBrushes.Window;

         string ComboBoxText = _cmbUse.Items[e.Index].ToString();

         Font NewFont;
         if (IsHeader(e.Index))
         {
            NewFont = new Font(e.Font, FontStyle.Bold);
         }
         else
         {
            NewFont = e.Font;
            if (Highlited == true)
            {
               TextBrush = SystemBrushes.HighlightText;
               BackBrush = SystemBrushes.Highlight;
            }
         }

         if ((e.State & System.Windows.Forms.DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
         {
            ComboBoxText = ComboBoxText.Trim();
         }

         e.Graphics.FillRectangle(BackBrush, e.Bounds);
         e.Graphics.DrawString(ComboBoxText, NewFont, TextBrush, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
      }
      
      private void _cmbUse_KeyDown(object sender, KeyEventArgs e)
      {
         // Only the most recent key is remembered; any other key clears both flags.
         _cmbUseUpKey   = (e.KeyCode == Keys.Up);
         _cmbUseDownKey = (e.KeyCode == Keys.Down);
      }

      private void _cmbUse_KeyUp(object sender, KeyEventArgs e)
      {
         _cmbUseUpKey   = false;
         _cmbUseDownKey = false;
      }

      private void _cmbUse_SelectedIndexChanged(object sender, EventArgs e)
      {
         int SelectedIndex = _cmbUse.SelectedIndex;
         // The && binds before the ||, so a blank row is rejected only when it is not row 0. For
         // example, with a blank row 2, a header at row 3 and a normal row 4, pressing Down from
         // row 1 lands on row 2, skips row 3, and selects row 4.
         if (IsHeader(SelectedIndex) || _cmbUse.SelectedItem == null || _cmbUse.SelectedItem.ToString().Trim().Length == 0 && SelectedIndex != 0)
         {
            if (_cmbUseUpKey == true)
            {
               // The loop stops above 0, so the upward search never selects row 0.
               for (int i = SelectedIndex - 1; i > 0; i--)
               {
                  if (IsHeader(i) == false)
                  {
                     if (_cmbUse.Items[i].ToString().Trim().Length > 0)
                     {
                        _cmbUse.SelectedIndex = i;
                        return;
                     }
                  }
               }
            }
            else if (_cmbUseDownKey == true)
            {
               for (int i = SelectedIndex + 1, n = _cmbUse.Items.Count; i < n; i++)
               {
                  if (IsHeader(i) == false)
                  {
                     if (_cmbUse.Items[i].ToString().Trim().Length > 0)
                     {
                        _cmbUse.SelectedIndex = i;
                        return;
                     }
                  }
               }
            }
            
            // No New index has been selected let's attempt reselect the previous selected index.
            
            if (IsHeader(_selectedPurposeIndex))
            {
               // Steps past a header stored as the last index; the assignment re-enters this
               // handler, which checks the new row again.
               _cmbUse.SelectedIndex++;
               return;
            }
            else
            {
               // The reassignment re-enters this handler, so the restored row goes through the
               // same checks before it is accepted.
               _cmbUse.SelectedIndex = _selectedPurposeIndex;
               return;
            }
         }

         // Reached only for a valid row, so this is the fallback that later rejected picks return
         // to.
         _selectedPurposeIndex = _cmbUse.SelectedIndex;
         int index = _cmbUse.SelectedIndex;

         UpdateUseErrorIcon();
         OnUseComboBoxSelectedIndexChanged(index);
         // Qualities are rebuilt after the events are raised, so subscribers see the use change
         // before the quality list changes.
         ChangeQualities(index);
      }

      private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // UseItemChanged follows with both flags false and a null document.
         if (AddRemoveClicked != null) AddRemoveClicked(this, e);
         OnUseItemChanged(false, false, null);
      }

      private void _udSF_Spinner2ValueChanged(object sender, EventArgs e)
      {
         if (_udSF_Spinner2ValueChangedSemaphore) return;
         _udSF_Spinner2ValueChangedSemaphore = true;

         // While the user is editing, the square footage counts as edited only if they left a value in the spinner.

         if (_editingSF == true)
         {
            SquareFootageEditedByUser = _udSF.Value > 0;
         }

         // SquareFootageChanged is raised only when CanFireSquareFootageChanged allows it, but the
         // icon refresh and UseItemChanged always run.
         if (CanFireSquareFootageChanged && SquareFootageChanged != null) SquareFootageChanged(this, e);

         UpdateSFErrorIcon();
         OnUseItemChanged(false, false, null);
         // Cleared last, so nothing raised above can re-enter this handler.
         _udSF_Spinner2ValueChangedSemaphore = false;
      }

      private void _udSF_Enter(object sender, EventArgs e)
      {
         _editingSF = true;
      }

      private void _udSF_Leave(object sender, EventArgs e)
      {
         _editingSF = false;
      }
      
      #endregion
   }
}
