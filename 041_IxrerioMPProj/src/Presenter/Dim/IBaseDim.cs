using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	/// <summary>
	/// Defines a view model for a base dim.
	/// </summary>
	public interface IBaseDim
	{
		#region :: Methods ::
		/// <summary>
		/// Checks for zero.
		/// </summary>
		/// <param name="HandleZero">Callback to determine what action to take.</param>
		void CheckForZero(System.Action<bool> HandleZero);
		/// <summary>
		/// Validates the values.
		/// </summary>
		/// <param name="HandleValidate">Callback to determine what action to take.</param>
		void ValidateValues(System.Action<bool> HandleValidate);
		/// <summary>
		/// Saves off vars.
		/// </summary>
		void SaveOffVars();
		/// <summary>
		/// Checks for code.
		/// </summary>
		/// <param name="HandleCode">Callback to determine what action to take.</param>
		void CheckForCode(System.Action<bool> HandleCode);
		#endregion

		#region :: Props ::
		/// <summary>
		/// Gets the shape.
		/// </summary>
		SubroomTypeEnum Shape { get; }
		/// <summary>
		/// Gets the default spinner unit.
		/// </summary>
		SketchDimensionUnit DefaultSpinnerUnit { get; }
		/// <summary>
		/// Gets the default spinner increment.
		/// </summary>
		double DefaultSpinnerIncrement { get; }
		#endregion

		#region :: Funcs ::
		/// <summary>
		/// Gets the name of the shape.
		/// </summary>
		/// <returns>Shape name.</returns>
		string GetShapeTitle();
		/// <summary>
		/// Gets the shape info text.
		/// </summary>
		/// <returns>Shape info text.</returns>
		string GetShapeInfoText();
		#endregion
	}
}
