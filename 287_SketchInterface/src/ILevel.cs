/*
 * A level is a named, grouped document object that reports its elevation, bounds and size. It
 * walks its rooms and renders single walls as images or PDF.
 */
using System;
using Core.Sys;
using Core.Sys.Drawing;

namespace Sketch.Interface {
	public interface ILevel : IDocumentObject, INamed, IGroup {
		double SF { get; }
		double LevelElevation { get; }
		bool IsRoofOnly { get; }
		void GetBounds(out int loX, out int loY, out int loZ, out int hiX, out int hiY, out int hiZ);
		void GetSize(out double x, out double y);
		bool IsEmpty();
		IRoom GetFirstRoom();
		/// <summary>
		/// Rooms are walked by starting from GetFirstRoom and passing the current room by ref,
		/// checking the bool result each time.
		/// </summary>
		bool GetNextRoom(ref IRoom room);
		Int32 GetWallCount();
		byte[] GetWallPrintImage(SketchRect rect, int wallIndex, UInt32 displayFlags);
		void GetWallPrintPDF(SketchRect rect, int wallIndex, uint displayFlags, object directContent, object directContentUnder);
		LevelRoofAnnotationInfo GetRoofAnnotationInfo();
	};
}
