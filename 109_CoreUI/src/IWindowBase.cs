/*
 * Declares the contract for a window view tied to a dialog presenter P over model M: it takes its
 * presenter through Initialize, Show or ShowDialog, can be given an owner window or control, and
 * opens child dialogs.
 */
using System;
using Core.Sys;
using System.Windows;
using System.Windows.Controls;
using Core.Sys.MVVM;

namespace Core.UI
{
	public interface IWindowBase<P, M> : IViewDialog<P, M>	where P : PresenterDialog<M> where M : IModel {

		// ------------------------------------------------------- Event

		event EventHandler Initialized;

		// ------------------------------------------------------- Properties

		bool CanMaximize		{ get; set; }

		bool CanMinimize		{ get; set; }

		bool DisableCloseButton { get; set; }

		bool PresenterInitialized {get; }

		bool CloseOnEscape		{ get; set; }

		string Title			{ get; set; }

		// ------------------------------------------------------- Methods

		void Initialize(P presenter);

		void Show();

		void Show(P presenter);

		bool? ShowDialog(P presenter);

		void SetOwner<CP, CM>(WindowBase<CP, CM> window) where CP : PresenterDialog<CM> where CM : IModel;

		void SetOwner<T, VM>(WindowBaseVM<T, VM> window) where T : ViewModelBaseEventArgs where VM : IViewModel<T>;

		void SetOwnerControl(UIElement controlBase);

		/// <summary>
		/// The new() constraint on DV lets an implementation create the child window from its type
		/// alone.
		/// </summary>
		void OpenDialog<DM, DV, DP>(DP presenter) where DM : IModel where DV : IWindowBase<DP, DM>, new() where DP : PresenterDialog<DM>;
	}
}
