/*
 * Describes one auxiliary structure question by tag, description, question type and an attribute
 * parsed from text. Type can be set directly, or derived from a string by
 * StringToAuxiliaryStructureQuestionType and then assigned by the caller. The attribute can only
 * change through SetQuestionAttribute and starts as Type.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.XV {

	public class AuxiliaryStructureQuestion {
		private const string COUNT_STR = "COUNT";

		private AuxiliaryStructureQuestionType _type;
		
		#region Properties

		public string Tag { get; set; }

		public string Desc { get; set; }

		public AuxiliaryStructureQuestionType Type {
			get { return (_type); }
			set { _type = value; }
		}

		public AuxiliaryStructureQuestionAttribute Attr {
			get { return (_attr); }
		}

		#endregion ........................... Properties

		#region Fields

		/// <summary>
		/// Starts as Type, so Attr has a value before SetQuestionAttribute is ever called.
		/// </summary>
		private AuxiliaryStructureQuestionAttribute _attr = AuxiliaryStructureQuestionAttribute.Type;

		#endregion

		#region Methods

		/// <summary>
		/// Upper-cases the input and compares it ordinally with COUNT, so "count" or "Count" gives
		/// Count and any other text, including an empty string, gives List. It only returns the
		/// value and does not set Type.
		/// </summary>
		public AuxiliaryStructureQuestionType StringToAuxiliaryStructureQuestionType([NotNull] string typeStr) {
			typeStr = typeStr.ToUpper();
			return string.CompareOrdinal(typeStr, COUNT_STR) != 0 ? AuxiliaryStructureQuestionType.List : AuxiliaryStructureQuestionType.Count;
		}

		/// <summary>
		/// Lower-cases the input and matches it against the known attribute names. "ROOFTYPE" sets
		/// RoofType, while an unmatched string such as "roof type" leaves the current attribute
		/// unchanged.
		/// </summary>
		public void SetQuestionAttribute([NotNull] string attr) {
			string fixedAttr = attr.ToLower();

			switch (fixedAttr) {
				case "enclosure":
					_attr = AuxiliaryStructureQuestionAttribute.Enclosure;
					break;
				case "exteriorwallfinish":
					_attr = AuxiliaryStructureQuestionAttribute.ExteriorWallFinish;
					break;
				case "floormaterial":
					_attr = AuxiliaryStructureQuestionAttribute.FloorMaterial;
					break;
				case "height":
					_attr = AuxiliaryStructureQuestionAttribute.Height;
					break;
				case "illumination":
					_attr = AuxiliaryStructureQuestionAttribute.Illumination;
					break;
				case "length":
					_attr = AuxiliaryStructureQuestionAttribute.Length;
					break;
				case "material":
					_attr = AuxiliaryStructureQuestionAttribute.Material;
					break;
				case "numberofstalls":
					_attr = AuxiliaryStructureQuestionAttribute.NumberOfStalls;
					break;
				case "posttype":
					_attr = AuxiliaryStructureQuestionAttribute.PostType;
					break;
				case "overpool":
					_attr = AuxiliaryStructureQuestionAttribute.OverPool;
					break;
				case "roofcovering":
					_attr = AuxiliaryStructureQuestionAttribute.RoofCovering;
					break;
				case "rooftype":
					_attr = AuxiliaryStructureQuestionAttribute.RoofType;
					break;
				case "sf":
					_attr = AuxiliaryStructureQuestionAttribute.SF;
					break;
				case "size":
					_attr = AuxiliaryStructureQuestionAttribute.Size;
					break;
				case "type":
					_attr = AuxiliaryStructureQuestionAttribute.Type;
					break;
				case "watt":
					_attr = AuxiliaryStructureQuestionAttribute.Watt;
					break;
				case "width":
					_attr = AuxiliaryStructureQuestionAttribute.Width;
					break;
			} // switch
		} // SetQuestionAttribute

		#endregion .............................

	}

}
