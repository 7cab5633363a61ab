/*
 * A window base that attaches a view model, sets it as the DataContext, and listens for its
 * finish, warning and yes/no question events. Warnings and questions are answered through
 * MessageBoxNew dialogs owned by this window. Initialize attaches a model after first detaching
 * the previous one, and handlers are detached again when the window closes or the model finishes.
 * OpenDialog and OpenVMDialog create child windows owned by this one and show them modally.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;

namespace Core.UI
{
	public class WindowBaseVM<T, VM> : UIWindowBase where T : ViewModelBaseEventArgs where VM : IViewModel<T>
	{
		private bool _initializing;

		protected VM _viewModel;

		public bool IsTopmost
		{
			get
			{
				return Topmost;
			}
			set
			{
				Topmost = value;
			}
		}

		public WindowBaseVM()
		{
			base.Title = "Jalterel";
			if (!base.Resources.MergedDictionaries.Contains(ResourceDictionaryBase.SharedDirectory))
			{
				base.Resources.MergedDictionaries.Add(ResourceDictionaryBase.SharedDirectory);
			}
			base.SizeToContent = SizeToContent.Manual;
		}

		public void Initialize([NotNull] VM viewModel)
		{
			// Re-entrant calls, such as an OnInitialize override calling Initialize, return at
			// once; the finally block clears the flag even if a step throws.
			if (_initializing)
			{
				return;
			}
			_initializing = true;
			try
			{
				// The old model is unsubscribed first, so after being replaced it can no longer
				// close or prompt this window; on the first call it is null and is skipped.
				DisconnectEventHanders(_viewModel);
				_viewModel = viewModel;
				base.DataContext = _viewModel;
				_viewModel.ViewModelFinished += CloseWindow;
				_viewModel.Warning += SendWarning;
				_viewModel.YesNoQuestion += AskYesNoQuestion;
				if (DesignerProperties.GetIsInDesignMode(this))
				{
					ResourceDictionaryExtensions.AddResourceDictionary(this, "/Core.UI;component/BaseStyleResource.xaml");
				}
				OnInitialize(_viewModel);
			}
			finally
			{
				_initializing = false;
			}
		}

		public void OpenDialog<DM, DV, DP>(DP presenter) where DM : IModel where DV : IWindowBase<DP, DM>, new() where DP : PresenterDialog<DM>
		{
			DV dV = new DV();
			dV.SetOwner<T, VM>(this);
			dV.ShowDialog(presenter);
		}

		public void OpenVMDialog<DV, DVM, DT>([NotNull] DVM viewModel) where DV : WindowBaseVM<DT, DVM>, new() where DVM : ViewModelBase<DT> where DT : ViewModelBaseEventArgs
		{
			DV dV = new DV();
			dV.Owner = this;
			dV.Initialize(viewModel);
			dV.ShowDialog();
		}

		public virtual void OnInitialize(VM viewModel)
		{
		}

		protected override void OnClosedCleanUp()
		{
			DisconnectEventHandlers();
		}

		protected virtual void FinishWithViewModel(T args)
		{
			_viewModel.ForceFinish(args);
		}

		private void CloseWindow(object sender, T e)
		{
			// Handlers are removed before ForceFinish, so if it raises ViewModelFinished again,
			// that event no longer reaches this method.
			DisconnectEventHandlers();
			if (_viewModel != null)
			{
				_viewModel.ForceFinish(e);
			}
			Close();
		}

		protected void DisconnectEventHanders(VM viewModel)
		{
			if (viewModel != null)
			{
				viewModel.ViewModelFinished -= CloseWindow;
				viewModel.Warning -= SendWarning;
				viewModel.YesNoQuestion -= AskYesNoQuestion;
			}
		}

		private void DisconnectEventHandlers()
		{
			DisconnectEventHanders(_viewModel);
		}

		private void SendWarning([NotNull] string obj, [NotNull] Action onComplete)
		{
			MessageBoxNew.Warning(this, obj, string.Empty, (r, m) => onComplete());
		}

		private void AskYesNoQuestion([NotNull] string message, [NotNull] Action<bool> onquestionanswered)
		{
			MessageBoxNew.YesNoQuestion(this, message, delegate (Result r, MessageBoxModel m)
			{
				// Only Yes gives true; any other result gives false.
				onquestionanswered.Invoke(m.Result == Result.Yes);
			});
		}
	}
}
