/*
 * Adapts a dimension list model for a view. Its events, commands, button-enabled flags and
 * estimate data all pass straight through to the model. A smart list presenter is built over the
 * same model. Ordinary model property changes are relayed from construction on, while COL property
 * changes are relayed only once Initialized has been called.
 */
using System;
using System.Windows.Input;

using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Data.Res;
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter {
	public class DimControlPresenter : Presenter<DimControlModel> {
        public SmartListPresenter SlPresenter { get; private set; }

		/// <summary>
		/// Subscriptions go directly onto the model's event, so this presenter keeps no handler
		/// list of its own.
		/// </summary>
		public event Action<BaseDimensionFormPresenter> ShowDimensioningDialog {
			add { _model.ShowDimensioningDialog += value; }
			remove { _model.ShowDimensioningDialog -= value; }
		}

		public event Action<String, MessageBoxModel.MessageBoxDialogClosed> DeleteSubRoomsQuestion {
			add { _model.DeleteSubRoomsQuestion += value; }
			remove { _model.DeleteSubRoomsQuestion -= value; }
		}

		public ICommand AddCommand {
			get { return _model.AddCommand; }
			set { _model.AddCommand = value; }
		}

		public ICommand DeleteCommand {
			get { return _model.DeleteCommand; }
			set { _model.DeleteCommand = value; }
		}

		public ICommand EditCommand {
			get { return _model.EditCommand; }
			set { _model.EditCommand = value; }
		}

		public DimControlPresenter(DimControlModel model) : base(model) {
			SlPresenter = new SmartListPresenter(model, false);
			_model.PropertyChanged += OnChange;
		}

		public override void Initialized() {
            // Each call adds another subscription, so calling Initialized twice relays every COL
            // change twice.
            _model.COLPropertyChanged += OnPropertyChange;
		}

		public Boolean IsEnabledAddBtn {
            get { return _model.IsEnabledAddBtn; }
		    set { _model.IsEnabledAddBtn = value; }
		}

        public Boolean IsEnabledEditBtn {
            get { return _model.IsEnabledEditBtn; }
		    set { _model.IsEnabledEditBtn = value; }
		}

		public Boolean IsEnabledDeleteBtn {
            get { return _model.IsEnabledDeleteBtn; }
		    set { _model.IsEnabledDeleteBtn = value; }
		}
        
        public EstData ED {
			get { return _model.ED; }
			set { _model.ED = value; }
		}

		private void OnPropertyChange(String property) {
			OnChange(property);
		}

		public void UpdateButtons() {
			_model.UpdateButtons();
		}

		/// <summary>
		/// Matches the EventHandler shape so it can be attached to a dialog's close; it refreshes
		/// the model's form only when a model is present.
		/// </summary>
		public void AddEditClosed(Object obj, EventArgs args) {
			if(_model != null) {
				_model.RefreshForm();
			}
		}
	}
}
