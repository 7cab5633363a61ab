// A plain stand-in of the Android API (Mono.Android's Android.App namespace) for running the app's own code under Mono.
// Activities run their lifecycle calls plainly: ActivityHost (the host hook) creates the activity an Intent names,
// gives it the Intent, and calls OnCreate, OnStart, OnResume (a stopped one comes back with OnRestart, OnStart); StartActivity records the Intent and hands it to the host;
// Finish pauses, stops and destroys the activity and returns its result to the activity that started it for one; an
// Intent with NewTask|ClearTask finishes the running activities before its own starts (Android clears the task); one with
// ReorderToFront brings a running activity of its class to the front instead of a new one; one started for a result that
// names no activity of the app (a request to the system) gets the system dialog's refusal, the result canceled. The
// notification and connectivity services answer by default (NotificationManager records; ConnectivityManager: Wi-Fi).
// The UI thread is the one that launches activities: RunOnUiThread from another thread posts to the UI queue, and so does
// ActivityHost.UiContext, the SynchronizationContext the host gives its UI thread (as Android's main looper's, so an await
// on the UI thread comes back to it). A popup menu
// shown is the host's to tap (ActivityHost.Popup); the options menu is the one the action bar's activity builds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>The flags a view's SystemUiVisibility holds (the system UI flags are cast to it).</summary>
    [Flags] public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    public enum Result { Canceled = 0, Ok = -1 }

    /// <summary>
    /// The host's part: where the app's files live, the activities started (in order) and the running ones, the UI queue.
    /// StartActivity records the Intent in Started and calls Launcher (by default: queue it in Pending for the host to Run).
    /// </summary>
    public static class ActivityHost
    {
        public static string PackageName = "com.fendanex.jalterel";
        public static string DataDirectory = System.Environment.GetEnvironmentVariable("ANDROID_DATA_DIR")
            ?? Path.Combine(Path.GetTempPath(), "android-host");
        /// <summary>Every Intent that StartActivity was called with, in order.</summary>
        public static readonly List<Intent> Started = new List<Intent>();
        /// <summary>Intents started and not yet launched by the host.</summary>
        public static readonly Queue<Intent> Pending = new Queue<Intent>();
        /// <summary>The activities created and not yet destroyed, the newest last.</summary>
        public static readonly List<Activity> Running = new List<Activity>();
        public static readonly List<Intent> Services = new List<Intent>();
        public static readonly List<Intent> Broadcasts = new List<Intent>();
        /// <summary>Called for each started Intent (after it is recorded); by default it queues the Intent in Pending.</summary>
        public static Action<Context, Intent> Launcher = (from, intent) => Pending.Enqueue(intent);
        /// <summary>Answers GetSystemService; the host may set services here by name.</summary>
        public static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>();
        /// <summary>Resolves an Intent's class name (where it named the class by name) to its type.</summary>
        public static Func<string, Type> TypeResolver = name => AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);

        static readonly Queue<Action> ui = new Queue<Action>();
        static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
        static readonly Dictionary<Activity, KeyValuePair<Activity, int>> resultTargets = new Dictionary<Activity, KeyValuePair<Activity, int>>();

        /// <summary>The popup menu shown now (null when none is): a tap on one of its items goes to ClickPopupItem.</summary>
        public static IMenu Popup { get; private set; }
        static Func<IMenuItem, bool> popupClick;
        public static void ShowPopup(IMenu menu, Func<IMenuItem, bool> click) { Popup = menu; popupClick = click; }
        public static void DismissPopup(IMenu menu) { if (Popup == menu) { Popup = null; popupClick = null; } }
        /// <summary>A tap on an item of the popup shown: the popup closes and its click runs, as on Android.</summary>
        public static bool ClickPopupItem(IMenuItem item) { var click = popupClick; DismissPopup(Popup); return click?.Invoke(item) ?? false; }

        public static Java.IO.File Dir(string name)
        {
            var f = new Java.IO.File(Path.Combine(DataDirectory, name));
            f.Mkdirs();
            return f;
        }

        public static void StartActivity(Context from, Intent intent, int requestCode, Bundle options)
        {
            var copy = new Intent(intent);
            if (requestCode >= 0 && from is Activity caller)
                copy.PutExtra(RequestCodeExtra, requestCode).PutExtra(CallerExtra, Running.IndexOf(caller));
            Started.Add(copy);
            Launcher?.Invoke(from, copy);
        }

        const string RequestCodeExtra = "android.host.REQUEST_CODE";
        const string CallerExtra = "android.host.CALLER";

        static System.Threading.Thread uiThread;
        /// <summary>True on the UI thread: the thread that launches activities (or before any is launched).</summary>
        public static bool IsUiThread => uiThread == null || uiThread == System.Threading.Thread.CurrentThread;

        /// <summary>Creates the activity the Intent names, gives it the Intent, and runs OnCreate, OnStart, OnPostCreate, OnResume.</summary>
        public static Activity Launch(Intent intent)
        {
            uiThread = System.Threading.Thread.CurrentThread;
            // A request for a result that no activity of the app handles (an action for the system, e.g. Bluetooth's enable
            // request): the system's dialog is not here, so its refusal comes back as on Android: the result canceled.
            if (intent.Component == null && intent.HasExtra(RequestCodeExtra))
            {
                var caller = Running[intent.GetIntExtra(CallerExtra, -1)];
                caller.Pause();
                caller.DeliverResult(intent.GetIntExtra(RequestCodeExtra, -1), Result.Canceled, null);
                caller.Resume();
                RunQueued();
                return caller;
            }
            var type = intent.Component?.Type ?? TypeResolver(intent.Component?.ClassName ?? "");
            if (type == null)
                throw new InvalidOperationException("No activity class for " + intent);
            // ReorderToFront: a running activity of that class comes to the front and gets the Intent (OnNewIntent).
            var reordered = (intent.Flags & ActivityFlags.ReorderToFront) != 0 ? Running.LastOrDefault(a => a.GetType() == type && !a.IsFinishing) : null;
            if (reordered != null)
            {
                Running.Last(a => !a.IsFinishing).Pause();
                Running.Remove(reordered);
                Running.Add(reordered);
                reordered.NewIntent(intent);
                reordered.Resume();
                RunQueued();
                return reordered;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            if (intent.HasExtra(RequestCodeExtra))
            {
                int caller = intent.GetIntExtra(CallerExtra, -1);
                if (caller >= 0 && caller < Running.Count)
                    resultTargets[activity] = new KeyValuePair<Activity, int>(Running[caller], intent.GetIntExtra(RequestCodeExtra, -1));
            }
            if ((intent.Flags & (ActivityFlags.NewTask | ActivityFlags.ClearTask)) == (ActivityFlags.NewTask | ActivityFlags.ClearTask))
                foreach (var running in Running.ToList())
                    running.Finish();
            var top = Running.LastOrDefault(a => !a.IsFinishing);
            Running.Add(activity);
            top?.Pause();
            activity.Create(null);
            if (!activity.IsFinishing)
                activity.Resume();
            RunQueued();
            return activity;
        }

        public static Activity Launch(Type activityType) => Launch(new Intent(Application.Context, activityType));

        /// <summary>Launches the next pending Intent, if any; null when none is pending.</summary>
        public static Activity RunNext()
        {
            RunQueued();
            return Pending.Count == 0 ? null : Launch(Pending.Dequeue());
        }

        internal static void Finished(Activity activity)
        {
            Running.Remove(activity);
            if (resultTargets.TryGetValue(activity, out var target))
            {
                resultTargets.Remove(activity);
                target.Key.DeliverResult(target.Value, activity.ResultCode, activity.ResultData);
            }
            var top = Running.LastOrDefault(a => !a.IsFinishing);
            if (top != null && !top.IsResumed)
                top.Resume();
        }

        public static void StartService(Context from, Intent service) => Services.Add(new Intent(service));

        public static void RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers) receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
        }

        public static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers) receivers.RemoveAll(r => r.Key == receiver);
        }

        public static void SendBroadcast(Context from, Intent intent)
        {
            Broadcasts.Add(intent);
            List<KeyValuePair<BroadcastReceiver, IntentFilter>> to;
            lock (receivers) to = receivers.Where(r => r.Value == null || r.Value.HasAction(intent.Action)).ToList();
            foreach (var r in to)
                r.Key.OnReceive(from, intent);
        }

        public static Java.Lang.Object GetSystemService(Context context, string name)
        {
            if (SystemServices.TryGetValue(name, out var service))
                return service;
            switch (name)
            {
                case Context.LayoutInflaterService: return new LayoutInflater(context);
                case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case Context.WindowService: return new WindowManager();
                case Context.NotificationService: return new NotificationManager();
                case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
                default: return null;
            }
        }

        /// <summary>Queues an action for the UI thread (the host's loop runs it: RunQueued).</summary>
        public static void Post(Action action)
        {
            lock (ui) ui.Enqueue(action);
        }

        public static void PostDelayed(Action action, long delayMillis)
        {
            var timer = new System.Threading.Timer(_ => Post(action), null, delayMillis, System.Threading.Timeout.Infinite);
            GC.KeepAlive(timer);
        }

        public static void RemoveCallbacks(Action action)
        {
            lock (ui)
            {
                var keep = ui.Where(a => a != action).ToList();
                ui.Clear();
                foreach (var a in keep) ui.Enqueue(a);
            }
        }

        /// <summary>The UI thread's synchronization context (Android's main looper's; the host sets it on its UI thread):
        /// what is posted to it runs on the UI queue, so a continuation of the UI thread's awaits comes back to it.</summary>
        public static readonly System.Threading.SynchronizationContext UiContext = new UiSynchronizationContext();

        sealed class UiSynchronizationContext : System.Threading.SynchronizationContext
        {
            public override void Post(System.Threading.SendOrPostCallback d, object state) => ActivityHost.Post(() => d(state));
            public override void Send(System.Threading.SendOrPostCallback d, object state)
            {
                if (IsUiThread) { d(state); return; }
                using (var done = new System.Threading.ManualResetEventSlim())
                {
                    ActivityHost.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }
            public override System.Threading.SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Runs the queued UI actions (and those they queue) until none is left.</summary>
        public static void RunQueued()
        {
            while (true)
            {
                Action next;
                lock (ui)
                {
                    if (ui.Count == 0) return;
                    next = ui.Dequeue();
                }
                next();
            }
        }
    }

    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : ContextWrapper
    {
        static Context context;
        public Application() { context = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { context = this; }
        /// <summary>The application's context (set when the Application is created).</summary>
        public static Context Context => context ?? (context = new Application());
        public static Handler SynchronizationContext => new Handler();
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
    }

    /// <summary>An activity whose lifecycle calls do the plain thing, driven by ActivityHost.</summary>
    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : ContextThemeWrapper
    {
        public bool RequestWindowFeature(Android.Views.WindowFeatures featureId) => true;
        View content;
        FragmentManager fragmentManager;

        public Activity() : base(Application.Context, 0) { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; } = new Intent();
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public bool IsResumed { get; private set; }
        public bool IsTaskRoot => ActivityHost.Running.FirstOrDefault(a => !a.IsFinishing) == this;
        public Application Application => Application.Context as Application;
        public Activity Parent => null;
        public Result ResultCode { get; private set; } = Result.Canceled;
        public Intent ResultData { get; private set; }
        public virtual Window Window { get; } = new Window();
        public virtual IWindowManager WindowManager => new WindowManager();
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public virtual FragmentManager FragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));
        public virtual ActionBar ActionBar => null;
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
        public string Title { get; set; }
        public virtual Java.Lang.ICharSequence TitleFormatted { get; set; }
        public View CurrentFocus => null;
        public ComponentName ComponentName => Intent?.Component;
        public bool IsChangingConfigurations => false;

        internal void Create(Bundle state) { OnCreate(state); if (IsFinishing) return; OnStart(); OnPostCreate(state); }
        bool stopped;
        /// <summary>A stopped activity comes back as on Android: OnRestart, OnStart, then (a result, and) OnResume.</summary>
        void Restart() { if (!stopped) return; stopped = false; OnRestart(); OnStart(); }
        internal void Resume() { Restart(); IsResumed = true; OnResume(); OnPostResume(); }
        internal void Pause() { if (!IsResumed) return; IsResumed = false; OnPause(); OnStop(); stopped = true; }
        internal void DeliverResult(int requestCode, Result resultCode, Intent data) { Restart(); OnActivityResult(requestCode, resultCode, data); }
        internal void NewIntent(Intent intent) => OnNewIntent(intent);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnSaveInstanceState(Bundle outState, PersistableBundle outPersistentState) => OnSaveInstanceState(outState);
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        /// <summary>An item of the options menu chosen: Android hands it to OnOptionsItemSelected.</summary>
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);
        /// <summary>The options menu the action bar shows (built by the action bar's activity), for the host's taps.</summary>
        public IMenu OptionsMenu { get; protected set; }
        public virtual bool OnCreatePanelMenu(int featureId, IMenu menu) => OnCreateOptionsMenu(menu);
        public virtual bool OnPreparePanel(int featureId, View view, IMenu menu) => OnPrepareOptionsPanel(view, menu);
        protected virtual bool OnPrepareOptionsPanel(View view, IMenu menu) => OnPrepareOptionsMenu(menu);
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;
        public virtual bool DispatchTouchEvent(MotionEvent ev) => false;
        public virtual void OnAttachedToWindow() { }
        public virtual void OnLowMemory() { }

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) { content = view; view.AttachTo(this); }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; SetContentView(view); }
        public View ContentView => content;
        public virtual View FindViewById(int id) => content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public void SetTitle(int titleId) => Title = GetString(titleId);

        public override void StartActivity(Intent intent) => ActivityHost.StartActivity(this, intent, -1, null);
        public override void StartActivity(Intent intent, Bundle options) => ActivityHost.StartActivity(this, intent, -1, options);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.StartActivity(this, intent, requestCode, null);
        public virtual void StartActivityForResult(Intent intent, int requestCode, Bundle options) => ActivityHost.StartActivity(this, intent, requestCode, options);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        public void SetResult(Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

        public virtual void Finish()
        {
            // As on Android, a finish asked from another thread is carried out on the UI thread, after what is posted there.
            if (!ActivityHost.IsUiThread) { ActivityHost.Post(Finish); return; }
            if (IsFinishing) return;
            IsFinishing = true;
            Pause();
            OnDestroy();
            IsDestroyed = true;
            ActivityHost.Finished(this);
        }

        public void FinishAffinity() { foreach (var a in ActivityHost.Running.ToList()) a.Finish(); }
        /// <summary>As Android: runs the action now on the UI thread (the host's), else posts it to the UI queue.</summary>
        public void RunOnUiThread(Action action) { if (ActivityHost.IsUiThread) action(); else ActivityHost.Post(action); }
        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);
        public virtual void InvalidateOptionsMenu() { }
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void RequestPermissions(string[] permissions, int requestCode)
            => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Android.Content.PM.Permission.Granted).ToArray());
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public void RegisterForContextMenu(View view) { }
        public virtual void OnAttachFragment(Fragment fragment) { }
    }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void Hide() { }
        public void Show() { }
    }

    /// <summary>The platform fragment (android.app.Fragment); the app's fragments are the support library's.</summary>
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public Activity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity owner;
        internal FragmentManager(Activity owner) { this.owner = owner; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction();
        public Fragment FindFragmentByTag(string tag) => null;
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        public int Commit() => 0;
    }

    /// <summary>A dialog: Show and Dismiss mark it showing and run its listeners; there is no window.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        View content;
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) { Context = context; }
        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public virtual Window Window { get; } = new Window();
        public LayoutInflater LayoutInflater => new LayoutInflater(Context);
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public void SetDismissMessage(Android.OS.Message msg) { }
        public event EventHandler ShowEvent;
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void Show() { if (IsShowing) return; IsShowing = true; OnCreate(null); OnStart(); ShowEvent?.Invoke(this, EventArgs.Empty); }
        public virtual void Dismiss() { if (!IsShowing) return; IsShowing = false; OnStop(); DismissEvent?.Invoke(this, EventArgs.Empty); }
        public virtual void Cancel() { CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        public void Hide() { }
        public void SetContentView(int layoutResID) => content = LayoutInflater.Inflate(layoutResID, null);
        public void SetContentView(View view) => content = view;
        public View FindViewById(int id) => content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public void SetTitle(int titleId) { }
        public void SetTitle(string title) { }
        public virtual void SetCancelable(bool flag) { }
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { if (listener != null) DismissEvent += (s, e) => listener.OnDismiss(this); }
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { if (listener != null) CancelEvent += (s, e) => listener.OnCancel(this); }
        public void SetOnShowListener(IDialogInterfaceOnShowListener listener) { if (listener != null) ShowEvent += (s, e) => listener.OnShow(this); }
        public bool RequestWindowFeature(int featureId) => true;
        public virtual void OnBackPressed() => Cancel();
    }

    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context) { }
        readonly Dictionary<int, Android.Widget.Button> buttons = new Dictionary<int, Android.Widget.Button>();
        /// <summary>The dialog's button of that DialogButtonType value (one per value, made on first ask).</summary>
        public Android.Widget.Button GetButton(int whichButton)
        {
            if (!buttons.TryGetValue(whichButton, out var button)) buttons[whichButton] = button = new Android.Widget.Button(Context);
            return button;
        }
        /// <summary>Sets a button (DialogButtonType value): its text, and the listener its click calls.</summary>
        public void SetButton(int whichButton, string text, IDialogInterfaceOnClickListener listener)
        {
            var button = GetButton(whichButton);
            button.Text = text;
            if (listener != null) button.Click += (s, e) => listener.OnClick(this, whichButton);
        }
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { Context = context; }
            public Builder(Context context, int themeResId) { Context = context; }
            public Context Context { get; }
            public Builder SetTitle(string title) => this;
            public Builder SetTitle(int titleId) => this;
            public Builder SetMessage(string message) => this;
            public Builder SetMessage(int messageId) => this;
            public Builder SetCancelable(bool cancelable) => this;
            public Builder SetView(View view) => this;
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => this;
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => this;
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => this;
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => this;
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => this;
            public AlertDialog Create() => new AlertDialog(Context);
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public void SetMessage(string message) { }
        public bool Indeterminate { get; set; }
    }

    public class DatePickerDialog : AlertDialog, IDialogInterfaceOnClickListener
    {
        public virtual void OnClick(IDialogInterface dialog, int which) { }
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context) { }
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context) { }
        public Android.Widget.DatePicker DatePicker { get; } = new Android.Widget.DatePicker(Application.Context);
        public interface IOnDateSetListener : IJavaObject { void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth); }
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Date = new DateTime(year, monthOfYear + 1, dayOfMonth); }
            public DateTime Date { get; }
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context) { }
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context) { }
        public interface IOnTimeSetListener : IJavaObject { void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute); }
        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    /// <summary>A service: StartService records the Intent with the host (ActivityHost.Services); the host may run it.</summary>
    public abstract class Service : ContextWrapper
    {
        protected Service() { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Application Application => Application.Context as Application;
        public virtual void OnCreate() { }
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
    }

    public abstract class IntentService : Service
    {
        protected IntentService() { }
        protected IntentService(string name) { }
        protected IntentService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected abstract void OnHandleIntent(Intent intent);
        public override IBinder OnBind(Intent intent) => null;
    }

    public class Notification : Java.Lang.Object { }

    /// <summary>Notifications are recorded, not shown.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        public static readonly List<Notification> Posted = new List<Notification>();
        public void Notify(int id, Notification notification) => Posted.Add(notification);
        public static NotificationManager FromContext(Context context) => context.GetSystemService(Context.NotificationService) as NotificationManager ?? new NotificationManager();
        public void Cancel(int id) { }
        public void CreateNotificationChannel(NotificationChannel channel) { }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance) { Id = id; }
        public string Id { get; }
        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public void EnableVibration(bool vibration) { }
    }

    public enum NotificationVisibility { Secret = -1, Private = 0, Public = 1 }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }
        public Intent Intent { get; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, UpdateCurrent = 0x8000000, Immutable = 0x4000000 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; }
        public string Permission { get; set; }
        public string Process { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool AllowBackup { get; set; }
        public bool LargeHeap { get; set; }
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }
}
