/*
 * Declares the second item definition contract. It covers how an item attaches to objects and its
 * default, minimum and maximum dimensions. It also lists the option values offered for attach
 * type, doors, windows, flooring and roof waste and rounding, along with roof factors computed
 * from option dictionaries. Most members are read-only, while AttachType, LoadErrors and
 * LoadWarnings are settable.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	/// <summary>
	/// Interface for ItemDef class, second generation
	/// This is located in CoreInterface so other projects may see the ItemDef objects
	/// but will still be able to access the properties and methods from the ItemDef class
	/// </summary>
	public interface IItemDef2
	{
		// Do not add attributes corresponding to methods GetID( ), GetClassID( ),
		// GetAttribDefCount( ), or GetAttribDef( ). That will break the
		// XML serialization of ItemDef.

		void AddOrUpdate(Dictionary<string, double> dict, string key, double newValue);
		/// <summary>
		/// Unlike IItemDef.AttachesTo, this form has no out index and adds an isRWF2 flag;
		/// AttachesToDefaultRefObj takes its object definition as an untyped object.
		/// </summary>
		bool AttachesTo(string objDefName, string var, bool isRWF2);
		bool AttachesToDefaultRefObj(object objDefNameObj, string var);
		SKT_ATTACH_TYPE AttachType { get; set; }
		/// <summary>
		/// The two roof waste calculations share their inputs, except that CalculateRoofWaste also
		/// takes a ridge value; both read options from a string dictionary and take a build number,
		/// as do GetHipFactor and GetRidgeHipCap.
		/// </summary>
		double CalculateRoofWaste(double baseArea, double hip, double ridge, double valley, double eave, double rake, double stepFlash, Dictionary<string, string> optsList, uint buildNumber);
		double CalculateRoofWasteMain(double baseArea, double hip, double valley, double eave, double rake, double stepFlash, Dictionary<string, string> optsList, uint buildNumber);
		bool CantAttach { get; }
		bool CantPaste { get; }
		List<AttachTo> ConvertRoofWireGroupAttachTo();
		string DoorStyle { get; }
		string DoorType { get; }
		bool DoubleDoor { get; }
		bool EnforceDimension(int index);
		bool ExcludeRemoveActOptions { get; }
		FixedDimensions FixedDimensions { get; }
		FlooringType FlooringType { get; }
		/// <summary>
		/// Each of the three dimension queries returns a list and passes a separate base0 value
		/// back through its out parameter.
		/// </summary>
		List<double> GetDefDimensions(out double base0);
		double GetEaveFactor(Dictionary<string, string> optsList);
		List<double> GetMaxDimensions(out double base0);
		List<double> GetMinDimensions(out double base0);
		string GetOptions(string origOptions);
		List<ItemProp> GetOptionsAttachTypes();
		List<ItemProp> GetOptionsDoorStyle();
		List<ItemProp> GetOptionsDoorType();
		List<ItemProp> GetOptionsDoubleDoor();
		List<ItemProp> GetOptionsFlooringType();
		List<ItemProp> GetOptionsRoofRounding();
		List<ItemProp> GetOptionsRoofWaste();
		List<ItemProp> GetOptionsWindowShape();
		List<ItemProp> GetOptionsWindowType();
		/// <summary>
		/// Placement locations come back as ItemPropGroup entries chosen by isMetric;
		/// SetPlacementLocations takes a collection of the same type, and
		/// SerializePlacementLocations writes them to a string.
		/// </summary>
		Collection<ItemPropGroup> GetPlacementLocations(bool isMetric);
		double GetHipFactor(Dictionary<string, string> optsList, uint buildNumber);
		double GetRakeEdgeFactor(Dictionary<string, string> optsList);
		double GetRakeStarterFactor(Dictionary<string, string> optsList);
		double GetRidgeHipCap(double ridge, double hip, Dictionary<string, string> optsList, uint buildNumber);
		string GetRoofWasteNote(ISketchTransferItemDoc item, double valWithWaste, double valNoBundle);
		string GetRoofWasteNoteTranslation(ISketchTransferItemDoc item, string contributionToTranslate);
		RoofClass GetTempRoofClass(Dictionary<string, string> optsList);
		double GetValleyFactor(Dictionary<string, string> optsList);
		bool HasAnyRoofOptions();
		bool HasAutoRidgeHipCap { get; }
		bool HasAutoEaveStarter { get; }
		bool HasAutoRakeStarter { get; }
		bool HasBundleRounding { get; }
		bool HasExcludeRemoveActAttrib { get; }
		bool HasItemEditableOptions { get; }
		bool HasRollBundleRounding { get; }
		bool HasRoofAddon { get; }
		bool HasRoofClass { get; }
		bool HasRoofWaste { get; }
		bool HasRoofWasteCalc { get; }
		int IconID { get; }
		bool IsDoor { get; }
		bool IsFlooring { get; }
		bool IsMILItem { get; }
		bool IsNonSheetMaterial();
		bool IsNonSheetMaterial(ref bool bWood, ref bool bTile);
		bool IsRoofWasteNote { get; }
		bool IsWindow { get; }
		List<string> LoadErrors { get; set; }
		List<string> LoadWarnings { get; set; }
		string OpeningShape { get; }
		RoofAddon RoofAddon { get; }
		RoofClass RoofClass { get; }
		double RoofExposure { get; }
		RoofMaterials RoofMaterials { get; }
		string SerializePlacementLocations();
		void SetSketchOption(ISketchTransferItemDoc item, string optKey, string optValue);
		 /// <summary>
		 /// Nine untyped arguments in the order inAttachtype, inDoortype, inDoorstyle,
		 /// inDoubleDoor, inWindowtype, inWindowshape, inFlooringtype, inRoofwaist, inRoofrounding;
		 /// callers must keep this order, because every parameter is object and a swap still
		 /// compiles.
		 /// </summary>
		 void SetOptions(
			  object inAttachtype,
			  object inDoortype,
			  object inDoorstyle,
			  object inDoubleDoor,
			  object inWindowtype,
			  object inWindowshape,
			  object inFlooringtype,
			  object inRoofwaist,
			  object inRoofrounding
			  );
		void SetPlacementLocations(Collection<ItemPropGroup> locs);
		int SymbolID { get; }
		string Unit { get; }
		string UserPrefAutoValleys { get; }
		string WindowType { get; }
	}
}
