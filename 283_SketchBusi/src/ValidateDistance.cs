using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys;
namespace Sketch.Busi {
	internal partial class ValidateDistance : IValidateDistance
	{
		private ValidateInfo _valInfo;
		private Level _pTempLevel;
		private Level _pDestLevel;

		public ValidateDistance(ValidateInfo valInfo, Level tempLevel, Level destLevel ) {
			_valInfo = valInfo;
			_pTempLevel = tempLevel;
			_pDestLevel = destLevel;
		}

		/// <summary>
		/// Returns true as soon as any vertex of the temporary level fails ValidateVertex; the
		/// remaining vertices are not checked.
		/// </summary>
		public bool Validate()
		{
			bool errorDetected = false;

			foreach (LevelVertex vertex in _pTempLevel.GetVerts())
			{
				if (ValidateVertex(vertex))
				{
					errorDetected = true;
					break;
				}
			}

			return errorDetected;
		}

		/// <summary>
		/// One inch in sketch units (1524 a foot), the point-equality distance the sketch uses
		/// elsewhere (InteriorSensing.PointEqualityEpsilon).
		/// </summary>
		private const double MIN_VERT_DISTANCE = 127.0;

		/// <summary>
		/// True when the temporary vertex lies within MIN_VERT_DISTANCE of a vertex of the
		/// destination level without meeting it. Assumed from the names (no version holds the
		/// method): vertices that meet exactly are the merge case, and vertices the validate info
		/// ignores or records as coincident are skipped.
		/// </summary>
		private bool ValidateVertex(LevelVertex vertex)
		{
			if (_pDestLevel == null || _valInfo.IsTempIgnoreVert(vertex.ID))
				return false;

			foreach (LevelVertex destVert in _pDestLevel.GetVerts())
			{
				if (_valInfo.IsIgnoreVert(destVert.ID) || _valInfo.IsCoincidentVert(destVert.ID, vertex.ID))
					continue;
				if (vertex.Point.Distance2D(destVert.Point) < MIN_VERT_DISTANCE
					&& !vertex.Point.IsEqualByDistanceXY(destVert.Point))
					return true;
			}
			return false;
		}
	}
}
