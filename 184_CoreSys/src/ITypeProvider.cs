namespace Core.Sys
{
	using System;

	/// <summary>
	/// A class which has a Type that indicates what kind of structure it contains.
	/// </summary>
	public interface ITypeProvider<out T> where T : struct
	{
		/// <summary>
		/// Returns what kind of structure the class contains
		/// </summary>
		T Type { get; }
	} // ITypeProvider<out T>
}
