using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

using Core.Sys;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI;
using System.Diagnostics.CodeAnalysis;

using SystemInformation = System.Windows.Forms.SystemInformation;


namespace Core.UI
{
	/// <summary>
	///  open the progress dialog form and show progress to the user
	/// </summary>
	[SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
	public partial class DynamicProgressWPF : DynamicProgressWPFWrapper, IDynamicProgressWithCancel, IDynamicProgress
	{
		# region Static Methods and classes

		private static object                   _busy  = new object();
		private static List<DynamicProgressWPF> _wpfs = new List<DynamicProgressWPF>();

		/// <summary>
		/// 	Open new, empty progress dialog.
		/// </summary>
		/// <remarks>
		/// 	The following happens:
		/// 	<list type="numbered">
		/// 		<item> In main thread - checking the progress dialog settings. If the mode is silent - exit from showing progress window</item>
		/// 		<item> Create new thread for show progress window and open it with Wait + Sleep
		/// 			while global variable is null.</item>
		/// 		<item> After that - pass control to main thread and Sleeping the main thread
		/// 			for 100 millisec with Do events while global variable is null.</item>
		/// 		<item> Initializing new progress window and push this to the global variable.</item>
		/// 		<item> Exit from Do events loop if global variable is not null.</item>
		/// 		<item> Back control to new thread.</item>
		/// </list>
		/// <seealso cref="Open()"/>
		/// </remarks>
		public static DynamicProgressWPF Open()
		{
			// In silent mode no window or thread is created and callers get null, so every caller
			// must accept a null progress.
			if ( ApplicationData.Silent )
				return null;

			// Serialises Open calls so each caller takes exactly the window its own thread
			// produced.
			lock ( _busy )
			{
				try
				{
					const string threadName = "DynamicProgressWPFThread";
					Thread thread = CoreThread.Create( threadName, new ThreadStart( ShowProgressDialog ) );
					// WPF windows need an STA thread; background lets the process exit even if the
					// dialog thread is still running its dispatcher.
					thread.SetApartmentState( ApartmentState.STA );
					thread.IsBackground = true;
					thread.Start();

					DynamicProgressWPF result = null;

					// Polls until the dialog thread registers its window through
					// ProgressDialogShowing; pumping DoEvents keeps the calling thread's own
					// dispatcher responsive meanwhile.
					while ( result == null )
					{
						while ( _wpfs.Count == 0 )
						{
							Thread.Sleep( 100 );
							DoEvents();
						}

						// The list is also written from ProgressDialogShowing on another thread,
						// so the count is checked again under the lock before taking the entry.
						lock ( _wpfs )
						{
							if ( _wpfs.Count > 0 )
							{
								result = _wpfs[0];
								_wpfs.RemoveAt( 0 );
							}
						}
					}

					return result;
				}
				catch
				{
					// Any failure while starting the thread or waiting yields null, the same
					// result as silent mode.
					return null;
				}
			}
		}

		/// <summary>
		/// 	The <see cref="Close"/> method.
		/// 	<para>
		/// 		Close the progress dialog form
		/// 	</para>
		/// </summary>
		public static void Close( DynamicProgressWPF wpf )
		{
			// dispatching must be used
			if ( wpf != null )
			{
				// The window belongs to its own dialog thread, so closing from any other thread
				// has to be marshalled onto that dispatcher.
				Dispatcher dispatcher = wpf.Dispatcher;
				if ( !dispatcher.CheckAccess() )
					dispatcher.BeginInvoke( new Action( () => CloseDialog( wpf ) ) );
				else
					CloseDialog( wpf );
			}
		}

		private static void DoEvents()
		{
			// Runs a nested dispatcher loop until a Background-priority item ends it, so every
			// queued item of higher priority is processed first.
			DispatcherFrame frame = new DispatcherFrame();
			Dispatcher.CurrentDispatcher.BeginInvoke( DispatcherPriority.Background, new DispatcherOperationCallback( ExitFrame ), frame );
			Dispatcher.PushFrame( frame );
		}

		private static object ExitFrame( object f )
		{
			( (DispatcherFrame)f ).Continue = false;
			return null;
		}

		private static void CloseDialog( DynamicProgressWPF wpf )
		{
			// stop the running dispatcher.
			wpf.Dispatcher.InvokeShutdown();

			// we cannot join with the thread. Should we have done that, we would
			// have stopped the main thread. Thus we call Close() on the WPF
			wpf.Close();
		}

		/// <summary>
		/// Entry point of the dialog thread: builds model, presenter and window, then blocks in
		/// Dispatcher.Run until CloseDialog shuts the dispatcher down.
		/// </summary>
		private static void ShowProgressDialog()
		{
			// create the model
			DynamicProgressModel model = new DynamicProgressModel();

			// attach the MP
			DynamicProgressPresenter presenter = new DynamicProgressPresenter( model );

			// create the WPF
			DynamicProgressWPF wpf = new DynamicProgressWPF();
			// The window handle exists only once it is visible, so the message hook is attached
			// there.
			wpf.IsVisibleChanged += WPFOnIsVisibleChanged;
			wpf.Focusable   = false;
			wpf.ShowActivated = false;

			wpf.Topmost = true;

			// we pass a method, plus an arbitrary parameter to
			// get a callback when the dialog is really opened
			wpf.Function  = ProgressDialogShowing;
			// The window passes itself as parameter so ProgressDialogShowing can hand it back to
			// Open.
			wpf.Parameter = wpf;

			// initialize the WPF
			wpf.Initialize( presenter );

			// legacy title
			presenter.Text = "Fendanex Dynamic Progress Form";

			// show the WPF
			wpf.Show();

			// start the dispatcher. This will stop the processing. We can only
			// return to regular operatin when the wpf is closed
			Dispatcher.Run();
		}

		private static void WPFOnIsVisibleChanged( object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs )
		{
			DynamicProgressWPF wpf = sender as DynamicProgressWPF;
			// Runs only on the first switch to visible; the handler then removes itself so the
			// hook is added once.
			if ( wpf != null && dependencyPropertyChangedEventArgs.NewValue is bool && (bool)dependencyPropertyChangedEventArgs.NewValue )
			{
				HwndSource source = HwndSource.FromHwnd( new WindowInteropHelper( wpf ).Handle );
				source.AddHook( WndProc );
				wpf.IsVisibleChanged -= WPFOnIsVisibleChanged;
			}
		}

		/// <summary>
		/// Swallows mouse activation so clicks never bring the window to the front or take focus
		/// from the main application.
		/// </summary>
		private static IntPtr WndProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled )
		{
			// when activated, do never become top level window
			if ( msg == WM_MOUSEACTIVATE && ( lParam.ToInt32() & HTCLOSE ) == HTCLOSE )
			{
				handled = true;
				return new IntPtr( MA_NOACTIVATE );
			}
			else if ( msg == WM_MOUSEACTIVATE )
			{
				handled = true;
				return new IntPtr( MA_NOACTIVATEANDEAT );
			}

			return IntPtr.Zero;
		}

		private static void ProgressDialogShowing( object param )
		{
			DynamicProgressWPF wpf = param as DynamicProgressWPF;
			if ( wpf != null )
			{
				lock ( _wpfs )
				{
					_wpfs.Add( wpf );
				}
			}
		}

		/// <summary>
		/// 	System.Windows.Interop  method
		/// </summary>
		/// <remarks>
		/// This overide allows you to remove the close button during, 'SourceInitialized'. 
		/// It must be placed in the code behind page of a WPF XAML file (i.e. partial class). 
		/// </remarks>
		protected override void OnSourceInitialized(EventArgs e)
		{
			// Removing WS_SYSMENU also removes the caption close button, so the user cannot close
			// the dialog directly.
			IntPtr winHandle = new WindowInteropHelper(this).Handle; 

			//Alter the handle to remove close button. 
			SetWindowLong(winHandle, GWL_STYLE, GetWindowLong(winHandle, GWL_STYLE) & ~WS_SYSMENU); 

			//Allow the rest of the event to continue normally. 
			base.OnSourceInitialized(e); 
		}

		/// <summary>
		/// Initializes the progress dialog with its presenter.
		/// </summary>
		/// <remarks>
		/// The following happend:
		/// <list type="numbered">
		/// <item>The method starts the function that signals the opened dialog
		/// and attaches the indicator handlers of the presenter.
		/// </item>
		/// </list>
		/// </remarks>
		[SuppressMessage( "Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "resultValue" )]
		public void Initialize( DynamicProgressPresenter presenter )
		{
			base.Initialize( presenter );

			if ( Function != null )
			{
				// Invoked asynchronously so the callback can lock the list and add the window
				// without blocking this dialog thread; FunctionCallback then forwards completion
				// to Callback.
				Function.BeginInvoke( _parameter, FunctionCallback, this );
			}
			// Handlers are attached after base.Initialize, which is expected to have set
			// _presenter; they are removed again in OnClosed.
			_presenter.AddIndicatorInView    += AddIndicator;
			_presenter.RemoveIndicatorInView += RemoveIndicator;
		}

		#endregion

		private ParameterizedThreadStart _function;
		private object                   _parameter;
		private AsyncCallback            _callback;

		public ParameterizedThreadStart Function
		{
			get { return _function; }
			set { _function = value; }
		}

		public object Parameter
		{
			get { return _parameter; }
			set { _parameter = value; }
		}

		public AsyncCallback Callback
		{
			get { return _callback; }
			set { _callback = value; }
		}

		public void Push( string action, int maximum, AllowCancelEnum allowCancel )
		{
			_presenter.Push( action, maximum, allowCancel );
		}

		public bool Pop()
		{
			return _presenter.Pop();
		}

		public int CurrentIndex
		{
			get { return _presenter.CurrentIndex; }
		}

		public string Item
		{
			set { _presenter.Item = value; }
		}

		public int Value
		{
			set { _presenter.Value = value; }
		}

		public bool Cancelled
		{
			get { return _presenter.Cancelled; }
		}

		public event Action OnCancelled
		{
			add { _presenter.OnCancelled += value; }
			remove { _presenter.OnCancelled -= value; }
		}

		private void FunctionCallback( IAsyncResult asyncResult )
		{
			if ( _callback != null )
				_callback( asyncResult );

		}



		// Import from dll
		[DllImport("user32.dll", EntryPoint = "GetWindowLong")] 
			private static extern uint GetWindowLong(IntPtr hWnd, int nIndex);
		[DllImport("user32.dll", EntryPoint = "SetWindowLong")] 
			private static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

		// Define some constants
		private const int GWL_STYLE = -16; //hex constant for style changing 
		private const uint WS_SYSMENU = 0x80000; //hex constant to remove just close button

		// introduced for bug 422
		private const int WM_MOUSEACTIVATE = 0x21;
		private const int MA_NOACTIVATEANDEAT = 0x4;
		private const int MA_NOACTIVATE = 0x3;
		private const int HTCLOSE = 0x14;

		private bool firstTime = true;

		public DynamicProgressWPF()
		{
			InitializeComponent();

			// Centres the window horizontally and starts it just below the working area;
			// _container_OnSizeChanged then moves it up into view.
			Left = SystemInformation.WorkingArea.Right/2 - (int)(Width/2);
			Top = SystemInformation.WorkingArea.Bottom;
		}

		protected override void OnClosed( EventArgs e )
		{
			base.OnClosed( e );
			_presenter.AddIndicatorInView    -= AddIndicator;
			_presenter.RemoveIndicatorInView -= RemoveIndicator;
			// Unsubscribing before Cleanup stops indicator events from reaching a closed window.
			_presenter.Cleanup();
		}

		private void AddIndicator( ProgressIndicatorPresenter indicator )
		{
			ProgressIndicatorWPF wpf = new ProgressIndicatorWPF();
			wpf.Initialize( indicator );
			_progressIndicatorStack.Children.Add( wpf );
		}

		private void RemoveIndicator( ProgressIndicatorPresenter indicator )
		{
			ProgressIndicatorWPF wpf = FindIndicator( indicator );
			if ( wpf != null )
				_progressIndicatorStack.Children.Remove( wpf );
		}

		/// <summary>
		/// Matches by presenter reference; returns null when no indicator view has that presenter.
		/// </summary>
		private ProgressIndicatorWPF FindIndicator( ProgressIndicatorPresenter indicator )
		{
			foreach ( ProgressIndicatorWPF wpf in _progressIndicatorStack.Children )
			{
				if ( wpf.Presenter == indicator )
					return wpf;
			}

			return null;
		}

		private void _container_OnSizeChanged( object sender, SizeChangedEventArgs e )
		{
			// Moves the top edge by the height change so the bottom edge stays fixed while
			// indicators are added or removed.
			Top = Top - ( e.NewSize.Height - e.PreviousSize.Height );

			// 40 pixels of room above the content height, e.g. content of 120 gives a window of
			// 160.
			Height = e.NewSize.Height + 40;
			if ( firstTime )
			{
				// On the first resize the window is placed fully inside the working area, ending
				// exactly at its bottom edge.
				Top = SystemInformation.WorkingArea.Bottom - Height;
				firstTime = false;
			}
		}
	}
}
