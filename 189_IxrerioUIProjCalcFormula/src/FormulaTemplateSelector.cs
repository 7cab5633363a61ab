/*
 * Chooses the WPF data template for a formula item by mapping its FormulaType to a resource key,
 * then looking that key up in the resources of the FormulaControl that holds the item. The
 * framework calls SelectTemplate with the bound item and its container. The selector keeps no
 * state between calls, so each call reads the container's current resources. Any formula type
 * without a case below falls back to the key "NoTemplate".
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.MP.ProjCalcFormula;

namespace Ixrerio.UI.ProjCalcFormula {
	class FormulaTemplateSelector : DataTemplateSelector {
		#region Methods (1)

		// Public Methods (1) 

		[CanBeNull]
		public override DataTemplate SelectTemplate( [CanBeNull] Object item,
			[CanBeNull] DependencyObject container ) {
			// Both casts use as, so an item of another type or a container of another type gives
			// null here rather than throwing.
			var formula = item as IFormulaBusinessController;
			FormulaControl uiParent = container as FormulaControl;

			// Without a formula there is no type to switch on, and without a FormulaControl there
			// is no resource dictionary to search, so the method returns null.
			if ( formula == null || uiParent == null ) {
				return null;
			}

			// This default survives the switch for any FormulaType with no case, so such a formula
			// is shown with whatever the container stores under "NoTemplate".
			string sResourceKey = "NoTemplate";
			// Each string must match a resource key in the container exactly. Some keys here lack
			// the Template suffix (Gable, GableSlope, Gambrel), so renaming a key means changing
			// both sides.
			switch ( formula.FormulaType ) {
					  case Data.ProjCalcFormula.FormulaType.BoardFeet:
						sResourceKey = "BoardFeetTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.Column:
						sResourceKey = "ColumnTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.ConcreteBeam:
						sResourceKey = "ConcreteBeamTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.Deck:
						sResourceKey = "DeckTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.Dormer:
						sResourceKey = "DormerTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.Footing:
						sResourceKey = "FootingTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.FoundationWall:
						sResourceKey = "FoundationWallTemplate";
						break;
					// GableWithWaste falls through to this case, so both gable variants share one
					// template.
					case Data.ProjCalcFormula.FormulaType.Gable:      //Gable
					case Data.ProjCalcFormula.FormulaType.GableWithWaste:
						sResourceKey = "Gable";
						break;
					case Data.ProjCalcFormula.FormulaType.GableSlope: //Gable Slope
						sResourceKey = "GableSlope";
						break;
					case Data.ProjCalcFormula.FormulaType.Gambrel:
						sResourceKey = "Gambrel";
						break;
					case Data.ProjCalcFormula.FormulaType.HandFramedRoof:
						sResourceKey = "HandFramedRoofTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.HandFramedRoofTieIn:
						sResourceKey = "HandFramedRoofTieInTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.HandFramedTieInRoof:
						sResourceKey = "HandFramedTieInRoofTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.HipRoof:
						sResourceKey = "HipRoofTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.HipRoofSlope:
						sResourceKey = "HipRoofSlopeTemplate";
						break;
					// The waste variant reuses the same key as HipRoofSlope above, so both share
					// one template.
					case Data.ProjCalcFormula.FormulaType.HipRoofSlopeWithWaste:
						sResourceKey = "HipRoofSlopeTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.JoistBoardFeet:
						sResourceKey = "JoistBoardFeetTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.JoistLinealFeet:
						sResourceKey = "JoistLinealFeetTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.MansardRoof:
						sResourceKey = "MansardRoofTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.MasonryWall:
						sResourceKey = "MasonryWallTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.MonolithicSlab:
						sResourceKey = "MonolithicSlabTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.RoofCircular:
						sResourceKey = "CircularRoofTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.RoofConical:
						sResourceKey = "ConicalRoofTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.SlabConcrete:
						sResourceKey = "SlabConcreteTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.Step:
						sResourceKey = "StepTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.StudLoadBearing:
						sResourceKey = "StudLoadBearingTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.StudNonBearing:
						sResourceKey = "StudNonBearingTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.TrapezoidConcrete:
						sResourceKey = "TrapezoidConcreteTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.TrapezoidMasonry:
						sResourceKey = "TrapezoidMasonryTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.Tray:
						sResourceKey = "TrayTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.Truss:
						sResourceKey = "TrussTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.VaultedCeiling:
						sResourceKey = "VaultedCeilingTemplate";
						break;
					case Data.ProjCalcFormula.FormulaType.VaultedCeilingTieIn:
						sResourceKey = "VaultedCeilingTieInTemplate";
						break;
			} // switch(formula.FormulaType)

			// The as cast yields null when the entry found under the key is not a DataTemplate.
			return uiParent.Resources[sResourceKey] as DataTemplate;
		}

		#endregion Methods
	}
}
