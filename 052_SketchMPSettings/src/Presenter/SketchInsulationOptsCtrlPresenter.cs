/*
 * Exposes insulation settings from a SketchInsulationOptsCtrlModel as properties with no state of
 * their own: each getter reads the model, and each setter writes the model and then calls the base
 * class's OnChange with a property name. The interior and exterior wall choices are gated, and
 * their setters write only while DoWallInsul is true. Each Selected… index stores the index in the
 * model, looks up that entry in the matching list and copies its PersistName into the paired
 * string, which keeps the index and the name in step. GetOpts and SetFields move a whole option
 * set out of or into the model.
 */
namespace Sketch.MP.Settings.Presenter
{
	using System;
	using System.Collections.ObjectModel;

	using Sketch.Interface;
	using Sketch.MP.Settings.Model;

	public class SketchInsulationOptsCtrlPresenter : PreferencePagePresenter<SketchInsulationOptsCtrlModel>
	{
		public SketchInsulationOptsCtrlPresenter(SketchInsulationOptsCtrlModel model)
			: base(model)
		{
		}

		public bool DoCeilingInsul
		{
			get
			{
				return _model.DoCeilingInsul;
			}
			set
			{
				_model.DoCeilingInsul = value;
				OnChange("DoCeilingInsul");
			}
		}

		public bool DoExtWallInsul
		{
			get
			{
				return _model.DoExtWallInsul;
			}
			set
			{
				// While DoWallInsul is false the assignment is dropped silently: neither the model
				// nor any listener sees it, so DoWallInsul has to be set true first.
				if (DoWallInsul)
				{
					_model.DoExtWallInsul = value;
					OnChange("DoExtWallInsul");
				}
			}
		}

		public bool DoFloorInsul
		{
			get
			{
				return _model.DoFloorInsul;
			}
			set
			{
				_model.DoFloorInsul = value;
				OnChange("DoFloorInsul");
			}
		}

		public bool DoIntWallInsul
		{
			get
			{
				return _model.DoIntWallInsul;
			}
			set
			{
				// Same gate as DoExtWallInsul: the value is dropped while DoWallInsul is false.
				if (DoWallInsul)
				{
					_model.DoIntWallInsul = value;
					OnChange("DoIntWallInsul");
				}
			}
		}

		public bool DoWallInsul
		{
			get
			{
				return _model.DoWallInsul;
			}
			set
			{
				// Clearing this does not reset DoIntWallInsul or DoExtWallInsul. They keep their
				// stored values but cannot change until it is set true again.
				_model.DoWallInsul = value;
				OnChange("DoWallInsul");
			}
		}

		public string CeilingInsul
		{
			get
			{
				return _model.CeilingInsul;
			}
			set
			{
				_model.CeilingInsul = value;
				OnChange("CeilingInsul");
			}
		}

		public string ExtWallInsul
		{
			get
			{
				return _model.ExtWallInsul;
			}
			set
			{
				_model.ExtWallInsul = value;
				OnChange("ExtWallInsul");
			}
		}

		public string FloorInsul
		{
			get
			{
				return _model.FloorInsul;
			}
			set
			{
				_model.FloorInsul = value;
				OnChange("FloorInsul");
			}
		}

		public string IntWallInsul
		{
			get
			{
				return _model.IntWallInsul;
			}
			set
			{
				_model.IntWallInsul = value;
				OnChange("IntWallInsul");
			}
		}

		public ObservableCollection<SKDDItem> IntWallInsulList
		{
			get
			{
				return _model.IntWallInsulList;
			}
		}

		public Int32 SelectedIntWallInsul
		{
			get
			{
				return _model.SelectedIntWallInsul;
			}
			set
			{
				_model.SelectedIntWallInsul = value;
				// Reads the index back through the getter and assigns it through IntWallInsul, so
				// that property's OnChange runs before this one's. For example, index 1 stores
				// IntWallInsulList[1].PersistName. An index outside the list throws from the
				// collection indexer.
				IntWallInsul = IntWallInsulList[SelectedIntWallInsul].PersistName;
				OnChange("SelectedIntWallInsul");
			}
		}

		public ObservableCollection<SKDDItem> ExtWallInsulList
		{
			get
			{
				return _model.ExtWallInsulList;
			}
		}

		public Int32 SelectedExtWallInsul
		{
			get
			{
				return _model.SelectedExtWallInsul;
			}
			set
			{
				_model.SelectedExtWallInsul = value;
				ExtWallInsul = ExtWallInsulList[SelectedExtWallInsul].PersistName;
				OnChange("SelectedExtWallInsul");
			}
		}

		public ObservableCollection<SKDDItem> CeilingInsulList
		{
			get
			{
				return _model.CeilingInsulList;
			}
		}

		public Int32 SelectedCeilingInsul
		{
			get
			{
				return _model.SelectedCeilingInsul;
			}
			set
			{
				_model.SelectedCeilingInsul = value;
				CeilingInsul = CeilingInsulList[SelectedCeilingInsul].PersistName;
				OnChange("SelectedCeilingInsul");
			}
		}

		public ObservableCollection<SKDDItem> FloorInsulList
		{
			get
			{
				return _model.FloorInsulList;
			}
		}

		public Int32 SelectedFloorInsul
		{
			get
			{
				return _model.SelectedFloorInsul;
			}
			set
			{
				_model.SelectedFloorInsul = value;
				FloorInsul = FloorInsulList[SelectedFloorInsul].PersistName;
				OnChange("SelectedFloorInsul");
			}
		}


		/// <summary>
		/// Delegates to the model, so the result reflects every setter call made so far.
		/// </summary>
		public IInsulationOpts GetOpts()
		{
			return _model.GetOpts();
		}

		public void SetFields(IInsulationOpts opts)
		{
			_model.SetFields(opts);
		}

	}
}
