/*
 * Contracts tie a view model to its views: the view model raises question, warning and finished
 * events, and a control or dialog receives it through Initialize.
 */
using System;
using System.ComponentModel;

namespace Core.Sys.MVVM
{
	public interface IViewModel<EventArgsType> : INotifyPropertyChangedHandler, INotifyPropertyChanged
			where EventArgsType : ViewModelBaseEventArgs
	{
		/// <summary>
		/// Handlers get the message and a callback to call with the user's yes or no answer.
		/// </summary>
		event YesNoQuestionDelegate YesNoQuestion;
		event Action<string, Action> Warning;
		event EventHandler<EventArgsType> ViewModelFinished;
		void ForceFinish(EventArgsType args);
	}

	public interface IMVVMViewControl<in VewModelType, in EventArgsType>
			where VewModelType : ViewModelBase<EventArgsType>
			where EventArgsType : ViewModelBaseEventArgs
	{
		void Initialize(VewModelType vewModel);
	}

	public interface IMVVMViewDialog<in VewModelType, in EventArgsType>
			where VewModelType : ViewModelBase<EventArgsType>
			where EventArgsType : ViewModelBaseEventArgs
	{
		void Initialize(VewModelType vewModel);
	}
}
