/*
 * Holds a graphic code string, changeable after creation, with a fixed index; ToString returns the
 * code, so list controls show it.
 */
namespace Ixrerio.UI.PLControls {
	class DGraphic {
		string _graphic;
		private readonly int _idx;

		public string GraphicCode {
			get {
				return _graphic;
			}
			set {
				_graphic = value;
			}
		}

		public int Idx {
			get {
				return _idx;
			}
		}

		public DGraphic( string graphic, int idx ) {
			_graphic = graphic;
			_idx = idx;
		}

		public override string ToString() {
			return _graphic;
		}
	}
}
