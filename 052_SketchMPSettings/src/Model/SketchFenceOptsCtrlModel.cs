/*
 * Binds a FenceConstrOpts held in _opts to a fence options control: a construction value, an
 * on/off view of it through IsFramed, and a fence type chosen from one drop-down list whose index
 * follows the stored type.
 */
using System.Collections.ObjectModel;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model {
	public class SketchFenceOptsCtrlModel:SketchOptionsCtrlModel {
		/// <summary>
		/// Any value other than WC_NONE reads as framed. Setting true always stores WC_FRAMED, so
		/// any other non-none value is replaced.
		/// </summary>
		public bool IsFramed {
			get {
				if(FenceConstruction!= FenceConstructionID.WC_NONE) {
					return true;
				}
				return false;
			}
			set {
				FenceConstruction = value ? FenceConstructionID.WC_FRAMED : FenceConstructionID.WC_NONE;
			}
		}
		
		public FenceConstructionID FenceConstruction {
			get { return ((FenceConstrOpts) _opts).FenceConstruction; }
			set {
				((FenceConstrOpts) _opts).FenceConstruction = value;
			}
		}

		public string FenceType {
			get { return ((FenceConstrOpts)_opts).FencingType; }
			set {
				((FenceConstrOpts)_opts).FencingType = value;
				SelectedFenceType = SketchOptionsCtrlModel.GetSelectedIndex(FenceTypeList, ((FenceConstrOpts)_opts).FencingType);
			}
		}
		
		public ObservableCollection<SKDDItem> FenceTypeList { get; set; }
		public int SelectedFenceType { get; set; }

		/// <summary>
		/// Returns 0 only when construction and fence type both match. A null argument returns 1,
		/// but a non-null argument of another SketchOpts type throws InvalidCastException at the
		/// cast.
		/// </summary>
		public override int CompareData(SketchOpts skOpts) {
			var fenceOpts = (FenceConstrOpts)skOpts;
			if(fenceOpts != null && fenceOpts.FenceConstruction == FenceConstruction && fenceOpts.FencingType == FenceType) {
				return 0;
			}
			return 1;
		}

		public IFenceConstrOpts GetOpts() {
			var ctrl = (FenceConstrOpts)_opts;
			ctrl.FenceConstruction = FenceConstruction;
			ctrl.FencingType = FenceType;
			return ctrl;
		}

		public void SetFields(IFenceConstrOpts opts) {
			FenceConstruction = opts.FenceConstruction;
			FenceType = opts.FencingType;
		}

		protected override SketchOpts GetOptsCtrl() {
			var opts = new FenceConstrOpts();
			return opts;
		}

		public override void LoadComboLists() {
			FenceTypeList = LoadSKDDItems("SKDDFNC");
			SelectedFenceType = SketchOptionsCtrlModel.GetSelectedIndex(FenceTypeList, ((FenceConstrOpts)_opts).FencingType);
		}
	}
}
