/*
 * Edits the sketch calculation preferences held in the shared Xm8State.SketchOptionsDoc through
 * bindable properties. Two UserPreferences copies are loaded from that document: CurrUserPrefs
 * takes every edit, and OrigUserPrefs stays as the baseline. Each setter writes the new value to
 * CurrUserPrefs, then sets its ChangeFlags entry by comparing that value with OrigUserPrefs.
 * Setting a value back to the original therefore clears the flag. PerformSave copies CurrUserPrefs
 * into the shared document and, only when saving succeeds, resets the flags and takes a new
 * baseline.
 */
using Sketch.CoreInterface;
using Sketch.Interface;
using System.Collections.Generic;
using Sketch.Data.Res;
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch;
using System.Collections.ObjectModel;

using RS = Sketch.Data.Res.RS;

namespace Ixrerio.MP.ControlCenter.Model.Preferences.Sketch
{
	public class CalculationsModel : PreferencesModelBase<CalculationsDataChanged>
	{
		public CalculationsModel(Menu.Preferences.Sketch.CalculationsMenu menuItem) : base(menuItem)
		{
			InitializeDocs();
		}

		/// <summary>
		/// [DataBind] For Bind current user Prefs
		/// </summary>
		public UserPreferences CurrUserPrefs { get; set; }

		/// <summary>
		/// [DataBind] For Bind existed user Prefs
		/// </summary>
		public UserPreferences OrigUserPrefs { get; set; }

		/// <summary>
		/// Both copies are deserialized from one serialized list, so after loading every flag
		/// comparison starts out equal. Refresh calls this too, which throws away unsaved edits in
		/// CurrUserPrefs; ChangeFlags is not touched here.
		/// </summary>
		private void InitializeDocs()
		{
			OrigUserPrefs = new UserPreferences();
			CurrUserPrefs = new UserPreferences();

			var str = Xm8State.SketchOptionsDoc.SerializeToList();
			OrigUserPrefs.Deserialize(str);
			CurrUserPrefs.Deserialize(str);
		}

		/// <summary>
		/// The shared document is overwritten before the save is attempted. If
		/// SavbrimeRelOptionsDoc returns false, the document keeps the edits, while the flags and
		/// OrigUserPrefs stay as they were, so the settings still show as changed.
		/// </summary>
		protected override void PerformSave()
		{
			Xm8State.SketchOptionsDoc.Deserialize(CurrUserPrefs.SerializeToList());
			string result; 
			if (Xm8State.SavbrimeRelOptionsDoc(out result))
			{
				ChangeFlags.ResetFlags();
				// The new baseline is read back from the shared document rather than from
				// CurrUserPrefs, so it matches what was actually stored.
				OrigUserPrefs.Deserialize(Xm8State.SketchOptionsDoc.SerializeToList());
			}
		}

		public override void Refresh()
		{
			InitializeDocs();
		}

		#region binding property

		/// <summary>
		/// This property is the inverse of the stored ManualUpdateAlgorithm flag.
		/// </summary>
		public bool AutoCalculateTotals
		{
			get { return !CurrUserPrefs.ManualUpdateAlgorithm; }
			set
			{
				CurrUserPrefs.ManualUpdateAlgorithm = !value;
				// The comparison uses == because the stored value is !value. For example, if the
				// original is Manual=false and the user sets Auto=false, then Curr becomes
				// Manual=true and the flag is (false == false) = true.
				ChangeFlags.ManualUpdateAlgorithmChanged = OrigUserPrefs.ManualUpdateAlgorithm == value;
			}
		}

		public bool AutoCalculateRoofWaste
		{
			get { return CurrUserPrefs.AutoCalcRoofWaste; }
			set
			{
				CurrUserPrefs.AutoCalcRoofWaste = value;
				ChangeFlags.AutoCalcRoofWasteChanged = OrigUserPrefs.AutoCalcRoofWaste != value;
			}
		}

		public bool IncludeRidgeHipCap
		{
			get { return CurrUserPrefs.AutoCalcRoofWasteRidgeHipCap; }
			set
			{
				CurrUserPrefs.AutoCalcRoofWasteRidgeHipCap = value;
				ChangeFlags.AutoCalcRoofWasteRidgeHipCapChanged = OrigUserPrefs.AutoCalcRoofWasteRidgeHipCap != value;
			}
		}

		public bool IncludeRakeStarterCourse
		{
			get { return CurrUserPrefs.AutoCalcRoofWasteRakeStarter; }
			set
			{
				CurrUserPrefs.AutoCalcRoofWasteRakeStarter = value;
				ChangeFlags.AutoCalcRoofWasteRakeStarterChanged = OrigUserPrefs.AutoCalcRoofWasteRakeStarter != value;
			}
		}

		public bool IncludeStarterCourse
		{
			get { return CurrUserPrefs.AutoCalcRoofWasteStarter; }
			set
			{
				CurrUserPrefs.AutoCalcRoofWasteStarter = value;
				ChangeFlags.AutoCalcRoofWasteStarterChanged = OrigUserPrefs.AutoCalcRoofWasteStarter != value;
			}
		}

		public bool ShowRoofWasteNotes
		{
			get { return CurrUserPrefs.AutoCalcRoofWasteNote; }
			set
			{
				CurrUserPrefs.AutoCalcRoofWasteNote = value;
				ChangeFlags.AutoCalcRoofWasteNoteChanged = OrigUserPrefs.AutoCalcRoofWasteNote != value;
			}
		}

		/// <summary>
		/// The keys 0, 1 and 2 are the integers written to AutoCalcRoofWasteValleys through
		/// SelectedValley; the strings are only display text.
		/// </summary>
		public ObservableCollection<KeyValuePair<int, string>> Valleys
			= new ObservableCollection<KeyValuePair<int, string>>() {
				new KeyValuePair<int, string>(0, RS.OPEN),
				new KeyValuePair<int, string>(1, RS.CLOSED_CUT),
				new KeyValuePair<int, string>(2, RS.WOVEN)
			};
		public int SelectedValley
		{
			get { return CurrUserPrefs.AutoCalcRoofWasteValleys; }
			set
			{
				CurrUserPrefs.AutoCalcRoofWasteValleys = value;
				ChangeFlags.AutoCalcRoofWasteValleysChanged = OrigUserPrefs.AutoCalcRoofWasteValleys != value;
			}
		}

		public bool UseScrap
		{
			get { return CurrUserPrefs.UseScrap; }
			set
			{
				CurrUserPrefs.UseScrap = value;
				ChangeFlags.UseScrapChanged = OrigUserPrefs.UseScrap != value;
			}
		}

		public int SelectedMaxFillPiece
		{
			get { return CurrUserPrefs.MaxFillPieces; }
			set
			{
				CurrUserPrefs.MaxFillPieces = value;
				ChangeFlags.MaxFillPiecesChanged = OrigUserPrefs.MaxFillPieces != value;
			}
		}

		/// <summary>
		/// The value is exposed as a double for binding but stored as an int, so it is truncated.
		/// For example, 2.9 is stored as 2. The flag compares the truncated value, so with an
		/// original of 3, entering 3.4 raises no change.
		/// </summary>
		public double SelectedMinFillCutLength
		{
			get { return CurrUserPrefs.MinFillCut; }
			set
			{
				CurrUserPrefs.MinFillCut = (int)value;
				ChangeFlags.MinFillCutChanged = OrigUserPrefs.MinFillCut != (int)value;
			}
		}

		public double SelectedMinFillCutWidth
		{
			get { return CurrUserPrefs.MinFillCutWidth; }
			set
			{
				CurrUserPrefs.MinFillCutWidth = (int)value;
				ChangeFlags.MinFillCutWidthChanged = OrigUserPrefs.MinFillCutWidth != (int)value;
			}
		}

		/// <summary>
		/// The same truncation to int applies here as in the other fill and overcut properties.
		/// </summary>
		public double SelectedRollLengthOvercut
		{
			get { return CurrUserPrefs.RollLengthOverCut; }
			set
			{
				CurrUserPrefs.RollLengthOverCut = (int)value;
				ChangeFlags.RollLengthOverCutChanged = OrigUserPrefs.RollLengthOverCut != (int)value;
			}
		}

		public double SelectedSeamAllowanceOvercut
		{
			get { return CurrUserPrefs.SeamAllowanceOvercut; }
			set
			{
				CurrUserPrefs.SeamAllowanceOvercut = (int)value;
				ChangeFlags.SeamAllowanceOvercutChanged = OrigUserPrefs.SeamAllowanceOvercut != (int)value;
			}
		}

		/// <summary>
		/// This value stays a double, and the flag uses SysMath.DoubleEQ instead of exact
		/// inequality.
		/// </summary>
		public double SelectedStairOvercut
		{
			get { return CurrUserPrefs.StairOvercut; }
			set
			{
				CurrUserPrefs.StairOvercut = value;
				ChangeFlags.StairOvercutChanged = !Jalterel.Core.Calculations.SysMath.DoubleEQ(OrigUserPrefs.StairOvercut, value);
			}
		}

		/// <summary>
		/// The stored member name is spelled RemoveLFBehindBlcok, while its flag is
		/// RemoveLFBehindBlockChanged.
		/// </summary>
		public bool RemoveLFAreaBehindBlockFloor
		{
			get { return CurrUserPrefs.RemoveLFBehindBlcok; }
			set
			{
				CurrUserPrefs.RemoveLFBehindBlcok = value;
				ChangeFlags.RemoveLFBehindBlockChanged = OrigUserPrefs.RemoveLFBehindBlcok != value;
			}
		}

		public bool RemoveLFAreaBehindBlockCeiling
		{
			get { return CurrUserPrefs.RemoveLFBehindBlockCeiling; }
			set
			{
				CurrUserPrefs.RemoveLFBehindBlockCeiling = value;
				ChangeFlags.RemoveLFBehindBlockCeilingChanged = OrigUserPrefs.RemoveLFBehindBlockCeiling != value;
			}
		}

		public bool RemoveSFAreaBehindBlock
		{
			get { return CurrUserPrefs.RemoveSFBehindBlock; }
			set
			{
				CurrUserPrefs.RemoveSFBehindBlock = value;
				ChangeFlags.RemoveSFBehindBlockChanged = OrigUserPrefs.RemoveSFBehindBlock != value;
			}
		}

		/// <summary>
		/// Although the name says "behind block", the Floor variant maps to RemoveSFUnderBlock.
		/// </summary>
		public bool RemoveSFAreaBehindBlockFloor
		{
			get { return CurrUserPrefs.RemoveSFUnderBlock; }
			set
			{
				CurrUserPrefs.RemoveSFUnderBlock = value;
				ChangeFlags.RemoveSFUnderBlockChanged = OrigUserPrefs.RemoveSFUnderBlock != value;
			}
		}

		/// <summary>
		/// The Ceiling variant maps to RemoveSFAboveBlock.
		/// </summary>
		public bool RemoveSFAreaBehindBlockCeiling
		{
			get { return CurrUserPrefs.RemoveSFAboveBlock; }
			set
			{
				CurrUserPrefs.RemoveSFAboveBlock = value;
				ChangeFlags.RemoveSFAboveBlockChanged = OrigUserPrefs.RemoveSFAboveBlock != value;
			}
		}

		/// <summary>
		/// This uses the same inversion as AutoCalculateTotals: a true value means
		/// WindowIgnoreOpening is false, and the flag uses == for that reason.
		/// </summary>
		public bool DeductWindowsFromWall
		{
			get { return !CurrUserPrefs.WindowIgnoreOpening; }
			set
			{
				CurrUserPrefs.WindowIgnoreOpening = !value;
				ChangeFlags.WindowIgnoreOpeningChanged = OrigUserPrefs.WindowIgnoreOpening == value;
			}
		}

		/// <summary>
		/// This threshold is stored even when DeductWindowsFromWall is false; the two properties
		/// are flagged independently.
		/// </summary>
		public double DeductWindowsIfGreaterThan
		{
			get { return CurrUserPrefs.WindowDeductOpening; }
			set
			{
				CurrUserPrefs.WindowDeductOpening = value;
				ChangeFlags.WindowDeductOpeningChanged = !Jalterel.Core.Calculations.SysMath.DoubleEQ(OrigUserPrefs.WindowDeductOpening, value);
			}
		}

		/// <summary>
		/// This is inverted against DoorIgnoreOpening in the same way as the window setting.
		/// </summary>
		public bool DeductDoorFromWall
		{
			get { return !CurrUserPrefs.DoorIgnoreOpening; }
			set
			{
				CurrUserPrefs.DoorIgnoreOpening = !value;
				ChangeFlags.DoorIgnoreOpeningChanged = OrigUserPrefs.DoorIgnoreOpening == value;
			}
		}

		public double DeductDoorIfGreaterThan
		{
			get { return CurrUserPrefs.DoorDeductOpening; }
			set
			{
				CurrUserPrefs.DoorDeductOpening = value;
				ChangeFlags.DoorDeductOpeningChanged = !Jalterel.Core.Calculations.SysMath.DoubleEQ(OrigUserPrefs.DoorDeductOpening, value);
			}
		}

		/// <summary>
		/// This is inverted against MissingWallIgnoreOpening in the same way as the window setting.
		/// </summary>
		public bool DeductMissingWallFromWall
		{
			get { return !CurrUserPrefs.MissingWallIgnoreOpening; }
			set
			{
				CurrUserPrefs.MissingWallIgnoreOpening = !value;
				ChangeFlags.MissingWallIgnoreOpeningChanged = OrigUserPrefs.MissingWallIgnoreOpening == value;
			}
		}

		/// <summary>
		/// The threshold is compared with SysMath.DoubleEQ, like the door and window thresholds.
		/// </summary>
		public double DeductMissingWallIfGreaterThan
		{
			get { return CurrUserPrefs.MissingWallDeductOpening; }
			set
			{
				CurrUserPrefs.MissingWallDeductOpening = value;
				ChangeFlags.MissingWallDeductOpeningChanged = !Jalterel.Core.Calculations.SysMath.DoubleEQ(OrigUserPrefs.MissingWallDeductOpening, value);
			}
		}

		#endregion
	}
}
