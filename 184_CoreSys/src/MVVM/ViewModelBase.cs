/*
 * Base class for view models that reach their view only through events. The view subscribes to the
 * question, warning, error, save-as, validation and finished events, and the protected helpers
 * raise them. When no one subscribes to a question, the question is answered with false so callers
 * can continue. Property-change notices are sent on the application dispatcher's thread.
 * CleanUpMemory drops every subscriber at once.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;

namespace Core.Sys.MVVM
{
	public delegate void YesNoQuestionDelegate(string message, Action<bool> onQuestionAnswered);
	
	public class ViewModelBaseEventArgs : EventArgs
	{
		public ViewModelBaseEventArgs()
		{
		}
	}

    public abstract class ViewModelBase<EventArgsType> : DataErrorInfoBase, IViewModel<EventArgsType>, INotifyPropertyChangedHandler, System.ComponentModel.INotifyPropertyChanged
        where EventArgsType : ViewModelBaseEventArgs
    {
		#region methods for overriding

		public virtual void OnAfterInitialized()
		{
			return;
		}

		#endregion

		#region ask questions of the View
		protected bool RunValidation()
		{
			return SysFunc.RunFunc(ValidateEvent, true);
		}

		public event YesNoQuestionDelegate YesNoQuestion;
		public event Action<string, string, Action<bool, bool>> YesNoQuestionWithShowAgainTextEvent;

		protected void AskYesNoQuestionWithShowAgainText(
			[NotNull] string message,
			[NotNull] string showAgainText,
			[CanBeNull] Action<bool, bool> onQuestionAnswered)
		{
			// With no view attached, the callback still runs, with false for both the answer and
			// the show-again flag.
			if (YesNoQuestionWithShowAgainTextEvent != null)
			{
				YesNoQuestionWithShowAgainTextEvent(message, showAgainText, onQuestionAnswered);
				return;
			}

			if (onQuestionAnswered != null) onQuestionAnswered(false, false);
		}

		protected void AskYesNoQuestion([NotNull] string message, [CanBeNull] Action<bool> onQuestionAnswered)
		{
			if (YesNoQuestion != null)
			{
				YesNoQuestion(message, onQuestionAnswered);
				return;
			}

			// As above, the answer is false when the view has not subscribed.
			SysAction.RunAction(onQuestionAnswered, false);
		}
		public event Action<string, Action> Warning;

		protected void SendWarning([NotNull] string message)
		{
			SendWarning(message, null);
		}

		protected void SendWarning([NotNull] string message, [CanBeNull] Action onClosed)
		{
			SysAction.RunAction(Warning, message, onClosed);
		}

		public event Action<string> ShowErrorEvent;

		protected void ShowError([NotNull] string errorMsg)
		{
			SysAction.RunAction(ShowErrorEvent, errorMsg);
		}

		public event Action<string> ShowInfoWithNoParentEvent;

		protected void ShowInfoWithNoParent([NotNull] string info)
		{
			SysAction.RunAction(ShowInfoWithNoParentEvent, info);
		}

		public event Action<SaveAsArgs, Action<SaveAsArgs>> ShowSaveAsDialogEvent;

		protected void ShowSaveAsDialog([NotNull] SaveAsArgs args, [NotNull] Action<SaveAsArgs> onComplete)
		{
			SysAction.RunAction(ShowSaveAsDialogEvent, args, onComplete);
		}

		public event Func<bool> ValidateEvent;

		#endregion

		#region Notify View Model Has Finished

		/// <summary>
		/// Raises ViewModelFinished with this view model as sender; ForceFinish does the same for
		/// outside callers.
		/// </summary>
		protected void FinishWithViewModel([CanBeNull] EventArgsType args)
		{
			SysFunc.Call(ViewModelFinished, this, args);
		}

		public event EventHandler<EventArgsType> ViewModelFinished;

		#endregion

		#region forcing view model to finish from outside
		public void ForceFinish([CanBeNull] EventArgsType args)
		{
			SysFunc.Call(ViewModelFinished, this, args);
		}
		#endregion

		/// <summary>
		/// After this call, the helper methods find no subscribers and fall back to their defaults,
		/// and MemoryCleaned reads true.
		/// </summary>
		public virtual void CleanUpMemory()
		{
			this.YesNoQuestion = null;
			this.YesNoQuestionWithShowAgainTextEvent = null;
			this.Warning = null;
			this.ShowErrorEvent = null;
			this.ShowInfoWithNoParentEvent = null;
			this.ShowSaveAsDialogEvent = null;
			this.ValidateEvent = null;
			this.ViewModelFinished = null;
			this.MemoryCleaned = true;
		}

		public bool MemoryCleaned { get; private set; }

		private Dispatcher _dispatcher;

		/// <summary>
		/// Looked up once on first use and then cached. It is null when there is no WPF
		/// Application, for example in tests.
		/// </summary>
		private Dispatcher Dispatcher
		{
			get
			{
				if (this._dispatcher == null)
					this._dispatcher = Application.Current == null ? null : Application.Current.Dispatcher;

				return this._dispatcher;
			}
		}

		/// <summary>
		/// Runs the action at once when already on the dispatcher's thread or when there is no
		/// dispatcher. Otherwise it is queued with BeginInvoke and runs later, without blocking the
		/// caller.
		/// </summary>
		private void DispatchToUI([NotNull] Action a)
		{
			if (Dispatcher == null || Dispatcher.CheckAccess())
				SysAction.RunAction(a);
			else
				this.Dispatcher.BeginInvoke(a);
		}

		#region INotifyPropertyChanged

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		public void OnChange([CanBeNull] string name)
		{
			// Copying the handler captures the subscribers present now, so a notice queued for the
			// UI thread still reaches them if the event is cleared before it runs.
			var propertyChanged = PropertyChanged;

			if (propertyChanged != null)
			{
				this.DispatchToUI(() =>
					propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name))
				);
			}
		}

		public void OnChange<EventType>([CanBeNull] Expression<Func<EventType>> propertyExpression)
		{
			this.DispatchToUI(() => INotifyPropertyChangedExtensions.OnChange<EventType>(this, propertyExpression));
		}

		public bool IsInDesignMode
		{
			get
			{
				// Creates a new DependencyObject on each call just to read the designer flag.
				return System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject());
			}
		}

		#endregion
    }

	public static class DataContextExtenstions
	{

		public static PropertyType GetProperty<PropertyType>([NotNull] this object dataContext, [NotNull] string propertyName)
		{
			// Reads a public property by name through reflection. An unknown name makes
			// GetProperty return null and the chained call throw, and a wrong PropertyType throws
			// on the cast.
			return (PropertyType)dataContext.GetType().GetProperty(propertyName).GetGetMethod().Invoke(dataContext, new object[0]);
		}
	}
}
