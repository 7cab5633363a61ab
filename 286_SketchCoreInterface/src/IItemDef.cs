using System.Collections.Generic;

namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	/// <summary>
	/// Interface for ItemDef class
	/// This is located in CoreInterface so other projects may see the ItemDef objects
	/// but will still be able to access the properties and methods from the ItemDef class
	/// </summary>
	public interface IItemDef
	{
		/// <summary>
		/// Whether the item may attach to the given object definition and variable; the index
		/// overload also reports which attach entry matched.
		/// </summary>
		bool AttachesTo(string objDefName, string var);
		bool AttachesTo(string objDefName, string var, out int index);
		bool CantAttach();
		bool CantPaste();
		string ConvertRoofProps(ref string options);
		bool ConvertSketchOptions(ref string optionsStr);
		string ConvertWindowDoorProps(bool isDoor, string itemOpts, out bool usedOpts);
		/// <summary>
		/// Whether the dimension at index is fixed and must be kept.
		/// </summary>
		bool EnforceDimension(int index);
		void GetAttachTo(int index, ref string objDefName, ref string var);
		int GetAttachToCount();
		SKT_ATTACH_TYPE GetAttachType();
		ItemAttribDef GetAttribDef(int index);
		int GetAttribDefCount();
		int GetClassID();
		string GetCode();
		/// <summary>
		/// The list holds the per-dimension values; base0 is returned separately.
		/// </summary>
		List<double> GetDefDimensions(out double base0);
		string GetDesc();
		int GetIconID();
		int GetID();
		List<double> GetMaxDimensions(out double base0);
		List<double> GetMinDimensions(out double base0);
		void GetOptionIDs(List<int> optionIDs);
		void GetStandardItems(List<int> stdItems);
		int GetSymbolID();
		bool HasExcludeRemoveActAttrib();
		bool IsMILItem();
		bool IsStandardItem(SKT_STDITEM stdItem);
		/// <summary>
		/// Index of the named attribute definition, for use with GetAttribDef.
		/// </summary>
		int LookupAttribDef(string name);
	}
}
