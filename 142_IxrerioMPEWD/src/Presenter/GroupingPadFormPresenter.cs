/*
 * Shows the grouping pad as a dialog. The constructor wraps the model's grouping pad in an inner
 * GroupingPadPresenter and passes its add-grouping and group-groupings requests on through this
 * presenter's own events. Initialized must run before the model's close-view signal or the inner
 * pad's cancel request reaches CloseViewEvent. The dialog result is stored on the model: the
 * explicit close paths set it and mark the close as handled, so OnClosing defaults it to false
 * only for other closes. CleanUpMemory removes the subscriptions and then raises CleanUpEvent.
 */
using System;
using Ixrerio.MP.EWD.Model;
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter
{
	public class GroupingPadFormPresenter : PresenterDialog<GroupingPadFormModel>
	{
	#region Members

		/// <summary>
		/// Set by CloseViewEvent and BtnCancelClick, so that OnClosing keeps the DialogResult they
		/// chose instead of forcing it to false.
		/// </summary>
		private bool _closeAlreadyHandled = false;

		public VoidDelegate CleanUpEvent;

	#endregion

	#region Constructors

		public GroupingPadFormPresenter(GroupingPadFormModel model, bool groupCommandMode, bool isExpressView) : base(model)
		{
			GroupPadPresenter= new GroupingPadPresenter(_model.GroupPadModel, _model.GroupPadModel.Coverages
				, null, groupCommandMode);
			GroupPadPresenter.AddGroupingRequested+= OnAddGroupingRequested;
			GroupPadPresenter.GroupGroupingsRequested+= OnGroupGroupingsRequested;
		}

	#endregion

	#region Initialized

		public override void Initialized()
		{
			_model.PropertyChanged+= new GroupingPadFormModel.OnPropertyChangedDelegate(OnChange);
			_model.CloseView+= new GroupingPadFormModel.CloseViewDelegate(CloseViewEvent);

			GroupPadPresenter.CancelRequested+= CloseViewEvent;
		}

	#endregion

	#region OnClosing

		public override bool OnClosing()
		{
			if (!_closeAlreadyHandled)
				DialogResult= false;

			return base.OnClosing();
		}

		public void ViewLoaded()
		{
			_model.GroupPadModel.ShowForm();
		}

	#endregion

	#region Properties

		public bool IsTargetGroupingRoot
		{
			get { return GroupPadPresenter.IsTargetGroupingRoot; }
			set { GroupPadPresenter.IsTargetGroupingRoot= value; }
		}

		public bool ContinuousAddVisible
		{
			get { return _model.ContinuousAddVisible; }
			set { _model.ContinuousAddVisible= value; }
		}

		public bool ContinuousAddChecked
		{
			get { return _model.ContinuousAddChecked; }
			set { _model.ContinuousAddChecked= value; }
		}

		public Nullable<bool> DialogResult
		{
			get { return _model.DialogResult; }
			set { _model.DialogResult= value; }
		}

		public bool CancelVisible
		{
			get { return _model.CancelVisible; }
			set { _model.CancelVisible= value; }
		}

		public string Title
		{
			get { return _model.Title; }
			set { _model.Title= value; }
		}

		public string CancelText
		{
			get { return _model.CancelText; }
			set { _model.CancelText= value; }
		}

		public GroupingPadPresenter GroupPadPresenter {[NotNull] get; [NotNull] private set;}

	#endregion

	#region Events

		public void CloseViewEvent()
		{
			// With continuous add both visible and checked the result is null, so true/true gives
			// null; true/false or false/true gives false.
			DialogResult= (ContinuousAddVisible && ContinuousAddChecked)?(bool?)null:(bool?)false;

			_closeAlreadyHandled= true;
			CloseWindow();
		}

		public event EventHandler<AddGroupingRequestedEventArgs> AddGroupingRequested;
		public void OnAddGroupingRequested(Object sender, AddGroupingRequestedEventArgs e)
		{
			// Copying the delegate first means a subscriber removed between the null check and the
			// call cannot cause a null invocation.
			var handler= AddGroupingRequested;
			if(handler != null)
				handler(sender, e);
		}

		public event EventHandler<AddGroupingRequestedEventArgs> GroupGroupingsRequested;
		public void OnGroupGroupingsRequested(Object sender, AddGroupingRequestedEventArgs e)
		{
			var handler= GroupGroupingsRequested;
			if(handler != null)
				handler(sender, e);
		}
		
		/// <summary>
		/// Unlike CloseViewEvent, this always reports false, whatever the continuous-add settings
		/// are.
		/// </summary>
		public void BtnCancelClick()
		{
			DialogResult= false;

			_closeAlreadyHandled= true;
			CloseWindow();
		}

	#endregion

	#region Cleanup Memory

		public override void CleanUpMemory()
		{
			base.CleanUpMemory();

			GroupPadPresenter.ClearAllEvents();
			if(GroupPadPresenter != null)
			{
				GroupPadPresenter.AddGroupingRequested-= OnAddGroupingRequested;
				GroupPadPresenter.CancelRequested-= CloseViewEvent;
				GroupPadPresenter.GroupGroupingsRequested-= OnGroupGroupingsRequested;
			}	

			// Removing a fresh delegate works because delegates compare equal by target and
			// method.
			_model.PropertyChanged-= new GroupingPadFormModel.OnPropertyChangedDelegate(OnChange);
			_model.CloseView-= new GroupingPadFormModel.CloseViewDelegate(CloseViewEvent);

			// Raised last, so listeners run after every subscription above has been removed.
			VoidDelegate handler= CleanUpEvent;
			if(handler != null)
				handler();
		}

	#endregion
	}
}
