/*
 * Base class for presenters that hold a model and reach the view only through events. Each Ask,
 * Show or Send helper copies its event to a local and invokes it if attached. Otherwise it falls
 * back to a "no" answer or does nothing. It inherits per-property error storage, raises
 * PropertyChanged through OnChange, and hands validation to whatever handler is assigned to
 * EventRunValidation.
 */
namespace Core.Sys
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Windows;

	public abstract class Presenter<M> : DataErrorInfoBase, IPresenter, INotifyPropertyChangedHandler, INotifyPropertyChanged where M : IModel
	{
		public delegate void ClosedAction(M model);

		public delegate bool ValidationAction();
		public ValidationAction EventRunValidation;

		[NotNull]
		protected M _model;

		protected Presenter([NotNull]M model)
		{
			_model = model;
		}

		public abstract void Initialized();

		public event YesNoQuestionDelegate YesNoQuestion;
		public event Func<string, bool> YesNoQuestionEvent;
		public event YesNoQuestionWithDefaultButtonDelegate YesNoQuestionWithDefaultButtonSelected;
		public event YesNoQuestionWithShowAgainDelegate YesNoQuestionWithShowAgainText;
		public event Action<string, Action> Warning;
		public event Action<string> ShowErrorEvent;
		public event Action<string> ShowInfoWithNoParentEvent;
		public event Action<SaveAsArgs, Action<SaveAsArgs>> ShowSaveAsDialogEvent;

		protected void AskYesNoQuestionWithShowAgainText(string message, string showAgainText, Action<bool, bool> onQuestionAnswered)
		{
			// The local copy means a subscriber removed between the null check and the call cannot
			// cause a null invocation.
			var handler = YesNoQuestionWithShowAgainText;
			if (handler != null)
			{
				handler(message, showAgainText, onQuestionAnswered);
			}
			else
			{
				// With no subscriber the callback still runs with both flags false, so the
				// caller's continuation is not left waiting.
				onQuestionAnswered(false, false);
			}
		}

		protected bool AskYesNoQuestion(string message)
		{
			var handler = YesNoQuestionEvent;
			// Returns false when nothing is subscribed. With several subscribers, the result of
			// the last one invoked is returned.
			return handler != null && handler(message);
		}

		protected void AskYesNoQuestion(string message, Action<bool> onQuestionAnswered)
		{
			var handler = YesNoQuestion;
			if (handler != null)
			{
				handler(message, onQuestionAnswered);
			}
			else
			{
				onQuestionAnswered(false);
			}
		}

		/// <summary>
		/// A call with only a message and a callback binds to the two-parameter overload above,
		/// since C# prefers the candidate that needs no default argument. This overload is reached
		/// only when the third argument is given.
		/// </summary>
		protected void AskYesNoQuestion(string message, Action<bool> onQuestionAnswered, bool defaultButtonSelected = true)
		{
			var handler = YesNoQuestionWithDefaultButtonSelected;
			if (handler != null)
			{
				handler(message, onQuestionAnswered, defaultButtonSelected);
			}
			else
			{
				onQuestionAnswered(false);
			}
		}

		public void SendWarning(string message)
		{
			SendWarning(message, null);
		}

		public void SendWarning(string message, Action onClosed)
		{
			var handler = Warning;
			if (handler != null)
			{
				handler(message, onClosed);
			}
		}
		
		protected void ShowError(string errorMsg)
		{
			var handler = ShowErrorEvent;
			if (handler != null)
			{
				handler(errorMsg);
			}
		}

		protected void ShowInfoWithNoParent(string info)
		{
			var handler = ShowInfoWithNoParentEvent;
			if (handler != null)
			{
				handler(info);
			}
		}

		protected void ShowSaveAsDialog([NotNull] SaveAsArgs args, [NotNull] Action<SaveAsArgs> onComplete)
		{
			var handler = ShowSaveAsDialogEvent;
			if (handler != null)
			{
				handler(args, onComplete);
			}
		}

		/// <summary>
		/// Test to see if any of the events passed in args are null.
		/// </summary>
		/// <param name="args">List of events or objects to test for null.</param>
		public bool AnyNullEvents(params object[] args)
		{
			return args.Any(arg => arg == null);
		}

		public void TestEventList(params object[] args)
		{
			// Only writes a console line when any argument is null. It neither throws nor says
			// which argument it was.
			if (!args.All(arg => arg != null))
			{
				Console.WriteLine("Not all events attached in '{0}'.", ToString());
			}
		}
		
		/// <summary>
		/// Runs the validation handler assigned to <see cref="EventRunValidation"/>.
		/// </summary>
		/// <returns>True if no errors found.</returns>
		protected bool RunValidation()
		{
			// EventRunValidation must be assigned before this is called, because it is invoked
			// without a null check.
			return EventRunValidation();
		}

		#region IOnChange

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnChange(string name)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}

		public void OnChange<T>(Expression<Func<T>> propertyExpression)
		{
			INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
		}

		#endregion

		public static bool IsInDesignModeStatic
		{
			// A fresh DependencyObject carries the property's default value, so this reports the
			// process-wide design-mode setting rather than that of any particular element.
			get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
		}

		public bool IsInDesignMode
		{
			get { return IsInDesignModeStatic; }
		}
	}
}
