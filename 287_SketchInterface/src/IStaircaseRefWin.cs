/*
 * Declares a disposable staircase reference dialog: SetupGridForSketch configures it with
 * construction options and stair or rail flags, ShowThisDialog shows it, and GetProperties,
 * DlgResult and the bounds methods read it back, while WindowClosed reports closing.
 */
using System;
using Sketch.CoreInterface;

namespace Sketch.Interface
{

	public interface IStaircaseRefWin : IDisposable
	{
		void SetupGridForSketch(IStaircaseConstrOpts opts, bool isStairCase, bool isStairRail);
		void ShowThisDialog();

		IStaircaseConstrOpts GetProperties { get; }
		event EventHandler WindowClosed;
		SketchRect GetRefWinBounds();
		SketchRect GetBounds();
		void SetParentWindow(object parent);
		bool DlgResult { get; set; }
	}
}
