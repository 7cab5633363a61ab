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
	}
}
