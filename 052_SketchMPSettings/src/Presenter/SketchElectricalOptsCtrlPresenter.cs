/*
 * Binds the sketch electrical options page to a SketchElectricalOptsCtrlModel, forwarding fixture,
 * fan, outlet and switch settings to it. The plain properties pass values through without calling
 * OnChange. Each Selected* index setter stores the index in the model, copies the chosen list
 * item's PersistName into the matching fixture or fan string, and announces both names. The
 * constructor copies the model's metric flag into IsMetric and derives the spinner unit and step
 * from it once. GetOpts and SetFields move a whole IElectricalOpts between the model and callers.
 */
using Core.Data;
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;
using System.Collections.ObjectModel;

namespace Sketch.MP.Settings.Presenter
{
	public class SketchElectricalOptsCtrlPresenter : PreferencePagePresenter<SketchElectricalOptsCtrlModel>
	{
		public SketchElectricalOptsCtrlPresenter(SketchElectricalOptsCtrlModel model)
			: base(model)
		{
			// IsMetric must be copied before InitializeUnits runs, because that method reads
			// IsMetric rather than the model.
			IsMetric = _model.UseMetric;
			// Runs only here, so assigning IsMetric later changes neither SpinnerUnit nor
			// SpinnerIncrement.
			InitializeUnits();
		}
		private void InitializeUnits()
		{
			if (IsMetric)
			{
				SpinnerUnit = SketchDimensionUnit.Centimeters;
				SpinnerIncrement = 50;
			}
			else
			{
				SpinnerUnit = SketchDimensionUnit.Inch;
				SpinnerIncrement = 127;
			}
		}
		// for use in opts control
		public string BathroomFanType
		{
			get { return _model.BathroomFanType; }
			set { _model.BathroomFanType = value; }
		}
		public string KitchenFanType
		{
			get { return _model.KitchenFanType; }
			set { _model.KitchenFanType = value; }
		}
		public string BathroomLightFixture
		{
			get { return _model.BathroomLightFixture; }
			set { _model.BathroomLightFixture = value; }
		}
		public string GeneralLightFixture
		{
			get { return _model.GeneralLightFixture; }
			set { _model.GeneralLightFixture = value; }
		}
		public string KitchenLightFixture
		{
			get { return _model.KitchenLightFixture; }
			set { _model.KitchenLightFixture = value; }
		}
		public int NumGFIBathroom
		{
			get { return _model.NumGFIBathroom; }
			set { _model.NumGFIBathroom = value; }
		}
		public int NumGFIKitchen
		{
			get { return _model.NumGFIKitchen; }
			set { _model.NumGFIKitchen = value; }
		}
		public int NumGFIUtility
		{
			get { return _model.NumGFIUtility; }
			set { _model.NumGFIUtility = value; }
		}
		public int NumAddOutletsKitchen
		{
			get { return _model.NumAddOutletsKitchen; }
			set { _model.NumAddOutletsKitchen = value; }
		}
		public double OutletBaseHeight
		{
			get { return _model.OutletBaseHeight; }
			set { _model.OutletBaseHeight = value; }
		}
		public double OutletWidthBetween
		{
			get { return _model.OutletWidthBetween; }
			set { _model.OutletWidthBetween = value; }
		}
		public bool WantAddELE220Kitchen
		{
			get { return _model.WantAddELE220Kitchen; }
			set { _model.WantAddELE220Kitchen = value; }
		}
		public bool WantAddELE220Utility
		{
			get { return _model.WantAddELE220Utility; }
			set { _model.WantAddELE220Utility = value; }
		}
		public bool WantAddExtraSwitchHall
		{
			get { return _model.WantAddExtraSwitchHall; }
			set { _model.WantAddExtraSwitchHall = value; }
		}
		public bool WantAddFanBathroom
		{
			get { return _model.WantAddFanBathroom; }
			set { _model.WantAddFanBathroom = value; }
		}
		public bool WantAddFanKitchen
		{
			get { return _model.WantAddFanKitchen; }
			set { _model.WantAddFanKitchen = value; }
		}

		public SketchDimensionUnit SpinnerUnit { get; private set; }
		public double SpinnerIncrement { get; private set; }

		public bool IsMetric { get; set; }

		public ObservableCollection<SKDDItem> GeneralList
		{
			get
			{
				return _model.GeneralList;
			}
		}

		public int SelectedGeneral
		{
			get { return _model.SelectedGeneral; }
			set
			{
				_model.SelectedGeneral = value;
				// The lookup uses the index read back from the model, so it follows whatever the
				// model stored; for example, 2 sets GeneralLightFixture to
				// GeneralList[2].PersistName. An index outside the list, including -1, throws from
				// the collection indexer before any OnChange is raised.
				GeneralLightFixture = GeneralList[_model.SelectedGeneral].PersistName;
				OnChange("SelectedGeneral");
				// GeneralLightFixture's setter raises nothing itself, so its change is announced
				// here.
				OnChange("GeneralLightFixture");
			}
		}
		public ObservableCollection<SKDDItem> BathroomList
		{
			get
			{
				return _model.BathroomList;
			}
		}

		public int SelectedBathroom
		{
			get { return _model.SelectedBathroom; }
			set
			{
				_model.SelectedBathroom = value;
				// Uses the same lookup as SelectedGeneral, this time into BathroomList, and writes
				// the result to BathroomLightFixture.
				BathroomLightFixture = BathroomList[_model.SelectedBathroom].PersistName;
				OnChange("SelectedBathroom");
				OnChange("BathroomLightFixture");
			}
		}

		public ObservableCollection<SKDDItem> KitchenList
		{
			get
			{
				return _model.KitchenList;
			}
		}

		public int SelectedKitchen
		{
			get { return _model.SelectedKitchen; }
			set
			{
				_model.SelectedKitchen = value;
				// Uses the same lookup into KitchenList, so KitchenLightFixture always matches the
				// stored kitchen index after a successful set.
				KitchenLightFixture = KitchenList[_model.SelectedKitchen].PersistName;
				OnChange("SelectedKitchen");
				OnChange("KitchenLightFixture");
			}
		}
		public ObservableCollection<SKDDItem> BathroomFanList
		{
			get
			{
				return _model.BathroomFanList;
			}
		}

		public int SelectedBathroomFan
		{
			get { return _model.SelectedBathroomFan; }
			set
			{
				_model.SelectedBathroomFan = value;
				// Uses the same lookup into BathroomFanList, writing the result to
				// BathroomFanType.
				BathroomFanType = BathroomFanList[_model.SelectedBathroomFan].PersistName;
				OnChange("SelectedBathroomFan");
				OnChange("BathroomFanType");
			}
		}

		public ObservableCollection<SKDDItem> KitchenFanList
		{
			get
			{
				return _model.KitchenFanList;
			}
		}

		public int SelectedKitchenFan
		{
			get { return _model.SelectedKitchenFan; }
			set
			{
				_model.SelectedKitchenFan = value;
				// Uses the same lookup into KitchenFanList, writing the result to KitchenFanType.
				KitchenFanType = KitchenFanList[_model.SelectedKitchenFan].PersistName;
				OnChange("SelectedKitchenFan");
				OnChange("KitchenFanType");
			}
		}

		// methods
		public IElectricalOpts GetOpts()
		{
			// Returns the options object the model builds from its current fields.
			return _model.GetOpts();
		}

		public void SetFields(IElectricalOpts opts)
		{
			// Fills the model from opts; no OnChange follows, so this call does not re-announce
			// bound values.
			_model.SetFields(opts);
		}

	}
}
