/*
 * Presenter for the add/edit dialog of depreciation options, exposing the model's state and
 * country lists, text limits and depreciation control model directly to the view. Model property
 * changes are routed to OnChange, and the view's state-leave and country-change events are
 * forwarded unchanged to the model. OK and Cancel store the result on the model and then report it
 * through the EventCloseView delegate; with no delegate assigned, the dialog does not close.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Core.Sys;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
	public class DeprOptAddEditPresenter : PresenterDialog<DeprOptAddEditModel>
	{
		//--------
		// EVENTS
		//--------
		public delegate void DelegateCloseView(bool dialogResult);
		/// <summary>
		/// A single delegate rather than an event, so assigning it replaces any earlier handler.
		/// </summary>
		private DelegateCloseView _eventCloseView = null;
		public DelegateCloseView EventCloseView
		{
			get { return _eventCloseView; }
			set { _eventCloseView = value; }
		}


		//--------
		// METHODS
		//--------
		public DeprOptAddEditPresenter(DeprOptAddEditModel model)
		    : base(model)
		{
		    // Routes the model's notifications through the presenter, so bindings to the
		    // pass-through properties below update when the model changes.
		    _model.PropertyChanged += OnChange;
		}

		public override void Initialized()
		{
			// Delegates to the overload, which has an empty body.
			Initialized(true);
		}
		public void Initialized(bool testEvents) { } 

		// ---- properties ----
		public DepreciationControlModel DepOptionsModel
		{
			get { return _model.DepOptionsModel; }
		}
		public string StateText
		{
			get { return _model.StateText; }
			set { _model.StateText = value; }
		}
		public ObservableCollection<string> StateItems
		{
			get { return _model.StateItems; }
			set { _model.StateItems = value; }
		}

		public List<string> CountryItems
		{
			get { return _model.CountryItems; }
			set { _model.CountryItems = value; }
		}

		public Int32 CountryIndex
		{
			get { return _model.CountryIndex; }
			set { _model.CountryIndex = value; }
		}

		public string CountryText
		{
			get { return _model.CountryText; }
			set { _model.CountryText = value; }
		}

		public string CountryItem
		{
			get { return _model.CountryItem; }
			set { _model.CountryItem = value; }
		}

		public int MaxLength
		{
			get { return _model.MaxLength; }
			set { _model.MaxLength = value; }
		}
		public Core.Sys.TextValidator.CharacterCasing CharacterCasing
		{
			get { return _model.CharacterCasing; }
			set { _model.CharacterCasing = value; }
		}
		public bool DialogAccepted
		{
			get { return _model.DialogAccepted; }
			set { _model.DialogAccepted = value; }
		}

		// ---- methods ----
		public void InputStateLeave(object sender, EventArgs e) 
		{
			_model.InputStateLeave(sender, e);
		}

		public void CountryChanged(object sender, EventArgs e) 
		{
			_model.CountryChanged(sender, e);
		}

		public void CancelClick()
		{
			DialogAccepted = false;
			CloseView();
		}

		public void OkClick()
		{
			DialogAccepted = true;
			CloseView();
		}

		/// <summary>
		/// Reports the model's DialogAccepted value, so a value set directly through the
		/// DialogAccepted property is also what the handler receives.
		/// </summary>
		public void CloseView()
		{
			if (_eventCloseView != null)
			{
				_eventCloseView(_model.DialogAccepted);
			}
		}
	}
}
