using Sketch.Sys;

namespace Sketch.Busi;

public enum DamagedShapeOpState {
	/// <summary>
	/// Unset is the default value (0) of an uninitialised field.
	/// </summary>
	Unset,
	Initial,
	Rectangle,
	Polygon,
	Finished,
}

// Helper used by the damaged area shape to transform between model and screen space.
public interface IDamagedAreaPrimHelper {
	PointD ImageInspection_ModelToScreen(PointD pt);
	/// <summary>
	/// The screen point passed by ref is replaced with its model-space equivalent.
	/// </summary>
	Dimensioned InspectionTransform(ref PointD screenPtToModelPt, bool includeExteriorSurfaces = false);
}
