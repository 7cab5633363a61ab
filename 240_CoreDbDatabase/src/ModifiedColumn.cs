using Core.Sys.NoRes;

namespace Core.Db.Database
{
	/// <summary>
	/// This class is used to define a modification on a column.  Normally this class is used by specifying an override for the value of the column
	/// in the Select or DataSet function.  A column can be modified by specifying the column number attribute, and then specifyiung an item from the
	/// function parameters region.
	/// </summary>
	[System.Serializable]
	public class ModifiedColumn : System.IEquatable<ModifiedColumn>
	{
		#region *** Enumerated constants ***

		#region ModifyFunctionEnum
		/// <summary>
		/// These enumeration values are used to specify what to do to modify a column.
		/// </summary>
		public enum ModifyFunctionEnum
		{
			/// <summary>Do not modify the column, just use the column value</summary>
			None = 0,
			/// <summary>Change the column value to be all upper case</summary>
			Upper,
			/// <summary>Replace one character with another</summary>
			Replace,
			/// <summary>A user defined and function</summary>
			BitAnd,
			/// <summary>A user defined + operator</summary>
			Plus,
			/// <summary>A user defined textbetween function</summary>
			TextBetween,
			/// <summary>A user defined len() function</summary>
			Length
		}
		#endregion ModifyFunctionEnum

		#endregion Enumerated constants

		#region *** Data members ***
		/// <summary>index in the column array to change</summary>
		public readonly int Index;
		/// <summary>modification to apply</summary>
		public readonly ModifyFunctionEnum ModifyFunction;
		/// <summary>modification parameter 1</summary>
		public readonly string Param1;
		/// <summary>modification parameter 2</summary>
		public readonly string Param2;
		#endregion Data members

		#region *** Functions ***

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="index"></param>
		public ModifiedColumn(int index) : this(index, ModifyFunctionEnum.None, null, null)
		{ }
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="index"></param>
		/// <param name="modifyFunction"></param>
		/// <param name="param1"></param>
		/// <param name="param2"></param>
		public ModifiedColumn(int index, ModifyFunctionEnum modifyFunction, string param1, string param2)
		{
			// Index is the position in the selected column array, not a table column number.
			Index = index;
			ModifyFunction = modifyFunction;
			Param1 = param1;
			Param2 = param2;
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="column"></param>
		public ModifiedColumn([NotNull] ModifiedColumn column)
		{
			Index = column.Index;
			ModifyFunction = column.ModifyFunction;
			Param1 = column.Param1;
			Param2 = column.Param2;
		}

		#endregion Constructors
		#region Public functions
		#region Equality

		/// <summary>
		/// Test for equality
		/// </summary>
		/// <param name="peer"></param>
		/// <returns></returns>
		public bool Equals(ModifiedColumn peer)
		{
			if (peer == null) return false;
			if (Index != peer.Index) return false;
			if (ModifyFunction != peer.ModifyFunction) return false;
			// Parameters are compared by string value, so two null parameters are equal.
			if (Param1 != peer.Param1) return false;
			if (Param2 != peer.Param2) return false;
			return true;
		}
		/// <summary>
		/// Test for equality
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			return Equals(obj as ModifiedColumn);
		}
		/// <summary>
		/// String takes the form of the symbol representation of this modified column: Col(index), or an expression using the parameters
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// This text also feeds GetHashCode, so it must stay distinct wherever Equals differs.
			string r = string.Format("Col({0})", Index);
			switch (ModifyFunction)
			{
				case ModifyFunctionEnum.BitAnd:
					// For example, index 2 with Param1 "4" gives "(Col(2) & 4)".
					return string.Format("({0} & {1})", r, Param1);
				case ModifyFunctionEnum.Replace:
					return string.Format("{0}.Replace('{1}','{2}')", r, Param1, Param2);
				case ModifyFunctionEnum.Upper:
					return string.Format("{0}.ToUpper()", r);
				case ModifyFunctionEnum.Plus:
					return string.Format("({0} + {1})", r, Param1);
				case ModifyFunctionEnum.TextBetween:
					return string.Format("{0}.TextBetween('{1}','{2}')", r, Param1, Param2);
				case ModifyFunctionEnum.Length:
					return string.Format("{0}.Length()", r);
			}
			// None falls through to the plain "Col(n)" form.
			return r;
		}
		/// <summary>
		/// Make a hash of a modified column
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Built on ToString, which includes every field Equals compares, so equal objects hash
			// the same.
			return ToString().GetHashCode();
		}

		#endregion Equality
		#endregion Public functions

		#endregion *** Functions ***
	}
}
