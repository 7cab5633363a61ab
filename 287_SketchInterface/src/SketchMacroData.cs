/*
 * Plain data record for a sketch macro, with public fields and value equality.
 */
using System;
using System.Collections.Generic;

namespace Sketch.Interface
{
	public class SketchMacroData : IEquatable<SketchMacroData>
	{
		public const string CALC = "calc";

		public string Cat;
		public string Sel;

		public List<int> ActIDs;
		public List<List<int>> AttribsIDs;

		public string ObjType;
		public string AttPt;
		public string Calculation;

		public int ClassID;
		public int GroupID;

		#region IEquatable<SketchMacroData> Members

		/// <summary>
		/// Equality compares only the five string fields; ActIDs, AttribsIDs, ClassID and GroupID
		/// do not take part.
		/// </summary>
		public bool Equals(SketchMacroData other)
		{
			return Cat == other.Cat && Sel == other.Sel
					&& ObjType == other.ObjType && AttPt == other.AttPt
					&& Calculation == other.Calculation;
		}

		#endregion
	}
}
