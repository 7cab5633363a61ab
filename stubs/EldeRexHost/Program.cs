// The host example of the field app: does what Android does when the app is started, and no more.
// It loads the app (EldeRex.dll and its Resources folder, from the folder given) and the Java side of its libraries
// where a stand-in plays it (Alrinor.Sdk.dll: the Disto SDK's), creates its application class
// (EldeRex.AndroidShared.XactApplication) and runs its OnCreate, starts the launcher activity
// (EldeRex.Startup.StartupActivity), then launches, one after the other, each activity that a running one starts,
// printing its name, and runs what the UI queue holds (work, posted calls), until nothing is left for 2 seconds (or 30
// activities have been launched). The app's files (its shared_prefs among them) live in the data folder given (the
// stand-in's ActivityHost.DataDirectory).
// Where a user's tap is needed to go on, the host delivers what Android delivers and no more:
//   --action ACTION and --data URI start StartupActivity with that Intent action/data (one the app declares it handles);
//   a file given with --data comes as a sharing app gives it: the data, and its address as the shared text (EXTRA_TEXT);
//   --tap ID (the minimal tap option) touches, once the app has settled, the first view with that id (a name of the
//   app's Resource.Id) in the newest running activity: its click runs, or, where it takes none, its nearest parent's
//   that does (as Android's touch dispatch); then it follows on. --tap-text TEXT touches the first view showing that text
//   (a drawer's or list's row, a dialog's button) in the same way. --menu TITLE taps the item of that title in the popup
//   menu shown, or, when none is, in the newest activity's options menu (the action bar); --home taps the action bar's
//   home (drawer) button: the activity gets the home item (android.R.id.home); an item with an action view (a search
//   box) then opens it, as the action bar does. --type TEXT types TEXT on the keyboard into the focused text field (of
//   the activity, its dialogs or its options menu's action views) and presses the keyboard's action key (the field's
//   ImeOptions). Several are done in order.
// It prints each activity launched, the taps, the toasts shown and, after each step, the fragments the newest activity
// holds (its pages and dialogs), the dialogs' texts and buttons and the popup menu shown.
//   usage: EldeRexHost APP_FOLDER DATA_FOLDER [--action ACTION] [--data URI] [--tap ID] [--tap-text TEXT] [--menu TITLE] [--type TEXT] [--home]...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;

namespace EldeRexHost
{
    static class Program
    {
        static int launched;

        static int Main(string[] args)
        {
            const string usage = "usage: EldeRexHost APP_FOLDER DATA_FOLDER [--action ACTION] [--data URI] [--tap ID] [--tap-text TEXT] [--menu TITLE] [--type TEXT] [--home]...";
            if (args.Length < 2)
            {
                Console.Error.WriteLine(usage);
                return 2;
            }
            string action = null, data = null;
            var taps = new List<KeyValuePair<string, string>>();
            for (int i = 2; i < args.Length; i += 2)
            {
                if (args[i] == "--home") { taps.Add(new KeyValuePair<string, string>(args[i], null)); i--; continue; }
                if (i + 1 >= args.Length) { Console.Error.WriteLine(usage); return 2; }
                if (args[i] == "--action") action = args[i + 1];
                else if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--tap" || args[i] == "--tap-text" || args[i] == "--menu" || args[i] == "--type") taps.Add(new KeyValuePair<string, string>(args[i], args[i + 1]));
                else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
            }
            // This thread is the app's UI thread: what the app posts to its context runs in the host's loop.
            System.Threading.SynchronizationContext.SetSynchronizationContext(ActivityHost.UiContext);
            ActivityHost.DataDirectory = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(ActivityHost.DataDirectory);
            var folder = Path.GetFullPath(args[0]);
            var app = Assembly.LoadFrom(Path.Combine(folder, "EldeRex.dll"));
            var resource = app.GetType("EldeRex.Resource", true);
            Android.Content.Res.Resources.Load(resource, Path.Combine(folder, "Resources"));
            // The Java side of the app's libraries, where a stand-in plays it: the Disto SDK's (stubs/Alrinor.Sdk).
            Assembly.LoadFrom(Path.Combine(folder, "Alrinor.Sdk.dll")).GetType("Alrinor.Sdk.JavaSide", true).GetMethod("Load").Invoke(null, null);

            var application = (Application)Activator.CreateInstance(app.GetType("EldeRex.AndroidShared.XactApplication", true), true);
            Console.WriteLine("application: " + application.GetType().FullName);
            application.OnCreate();

            var start = new Android.Content.Intent(Application.Context, app.GetType("EldeRex.Startup.StartupActivity", true));
            if (action != null) start.SetAction(action);
            if (data != null) start.SetData(Android.Net.Uri.Parse(data)).PutExtra(Android.Content.Intent.ExtraText, data);
            Show(ActivityHost.Launch(start));
            Follow();
            foreach (var step in taps)
            {
                var top = ActivityHost.Running.LastOrDefault(a => !a.IsFinishing);
                if (step.Key == "--home")
                {
                    Console.WriteLine("home: " + top?.GetType().Name);
                    top?.OnMenuItemSelected(0, new Android.Views.MenuItem(top, 0, Android.Resource.Id.Home, 0, null));
                    Follow();
                    continue;
                }
                if (step.Key == "--menu")
                {
                    var menu = ActivityHost.Popup ?? top?.OptionsMenu;
                    var item = menu == null ? null : Enumerable.Range(0, menu.Size()).Select(menu.GetItem).FirstOrDefault(i => i.TitleFormatted?.ToString() == step.Value);
                    Console.WriteLine("menu: " + step.Value + (item == null ? " (no such item in " : " in ") + (ActivityHost.Popup != null ? "the popup menu" : top?.GetType().Name + "'s options menu") + (item == null ? ")" : ""));
                    if (item == null) break;
                    if (ActivityHost.Popup != null) ActivityHost.ClickPopupItem(item);
                    else { top.OnMenuItemSelected(0, item); if (item.ActionView != null) item.ExpandActionView(); }
                    Follow();
                    continue;
                }
                if (step.Key == "--type")
                {
                    var menu = top?.OptionsMenu;
                    var roots = DialogViews(top).Concat(Dialogs(top)).Concat(new[] { top?.ContentView }).Concat(menu == null ? new Android.Views.View[0] : Enumerable.Range(0, menu.Size()).Select(i => menu.GetItem(i).ActionView));
                    var field = roots.SelectMany(TextViews).FirstOrDefault(tv => tv is Android.Widget.EditText && tv.IsFocused);
                    Console.WriteLine("type: " + step.Value + (field == null ? " (no focused text field in " + top?.GetType().Name + ")" : " in " + top.GetType().Name));
                    if (field == null) break;
                    field.Text = step.Value;
                    field.OnEditorAction(field.ImeOptions);
                    Follow();
                    continue;
                }
                Android.Views.View view;
                if (step.Key == "--tap")
                {
                    var field = resource.GetNestedType("Id")?.GetField(step.Value);
                    view = field == null ? null : top?.FindViewById((int)field.GetValue(null));
                }
                else
                {
                    // A button of the dialog shown (the alert dialog's own: its Click runs its handler), else a view.
                    var button = ShownDialogs(top).SelectMany(d => Buttons(d).Where(b => b.Value == step.Value).Select(b => new { d, b.Key })).FirstOrDefault();
                    if (button != null)
                    {
                        Console.WriteLine("tap: " + step.Value + " (a dialog's button) in " + top.GetType().Name);
                        button.d.GetType().GetMethod("Click", new[] { typeof(int) }).Invoke(button.d, new object[] { button.Key });
                        Follow();
                        continue;
                    }
                    view = DialogViews(top).Concat(Dialogs(top)).Concat(new[] { top?.ContentView }).Select(root => WithText(root, step.Value)).FirstOrDefault(v => v != null);
                }
                Console.WriteLine("tap: " + step.Value + (view == null ? " (no such view in " + top?.GetType().Name + ")" : " in " + top.GetType().Name));
                if (view == null && step.Key == "--tap-text")
                    Console.WriteLine("texts shown: " + string.Join(" | ", Texts(top?.ContentView)));
                if (view == null) break;
                // As Android's touch dispatch: a view that takes no click leaves the touch to its parents.
                while (!view.PerformClick() && view.Parent is Android.Views.View parent)
                    view = parent;
                Follow();
            }

            foreach (var running in ActivityHost.Running)
                Console.WriteLine("running: " + running.GetType().FullName + (running.IsFinishing ? " (finishing)" : ""));
            return 0;
        }

        static void Show(Activity activity)
        {
            launched++;
            Console.WriteLine("activity: " + activity.GetType().FullName);
        }

        // Runs the UI queue and launches the pending activities until nothing has come for 2 seconds; then prints the
        // toasts shown meanwhile and the fragments of the newest activity.
        static void Follow()
        {
            for (var idle = DateTime.Now; launched < 30 && DateTime.Now - idle < TimeSpan.FromSeconds(2);)
            {
                var activity = ActivityHost.RunNext();
                if (activity != null) { Show(activity); idle = DateTime.Now; }
                else System.Threading.Thread.Sleep(100);
            }
            lock (Android.Widget.Toast.Shown)
            {
                foreach (var text in Android.Widget.Toast.Shown) Console.WriteLine("toast: " + text);
                Android.Widget.Toast.Shown.Clear();
            }
            var top = ActivityHost.Running.LastOrDefault(a => !a.IsFinishing);
            var fragments = Fragments(top);
            if (fragments != null)
                Console.WriteLine("fragments: " + top.GetType().Name + ": " + string.Join(", ", fragments.Cast<object>().Select(f => f.GetType().Name)));
            if (ActivityHost.Popup is Android.Views.IMenu popup)
                Console.WriteLine("popup menu: " + string.Join(" | ", Enumerable.Range(0, popup.Size()).Select(i => popup.GetItem(i).TitleFormatted?.ToString())));
            foreach (var dialog in ShownDialogs(top))
                Console.WriteLine("dialog: " + string.Join(" | ", new[] { "Title", "Message" }.Select(p => dialog.GetType().GetProperty(p)?.GetValue(dialog) as string)
                    .Concat(Texts(dialog.GetType().GetProperty("View")?.GetValue(dialog) as Android.Views.View))
                    .Concat(Buttons(dialog).Select(b => "[" + b.Value + "]")).Where(t => !string.IsNullOrEmpty(t))));
            foreach (var view in Dialogs(top))
                Console.WriteLine("dialog: " + string.Join(" | ", Texts(view)));
        }

        // The fragments the activity holds: its support fragment manager's, the app's (Android.Support.V4.App), read by
        // their property names; null for an activity that has none.
        static System.Collections.IEnumerable Fragments(Activity top)
            => top?.GetType().GetProperty("SupportFragmentManager")?.GetValue(top) is Java.Lang.Object manager
                ? manager.GetType().GetProperty("Fragments").GetValue(manager) as System.Collections.IEnumerable : null;

        // The dialogs the activity's dialog fragments show, newest first.
        static IEnumerable<Dialog> ShownDialogs(Activity top)
        {
            return (Fragments(top)?.Cast<object>() ?? Enumerable.Empty<object>()).Reverse()
                .Select(f => f.GetType().GetProperty("Dialog")?.GetValue(f) as Dialog).Where(d => d != null && d.IsShowing);
        }

        // The views the dialogs shown hold (an alert dialog's View), newest first.
        static IEnumerable<Android.Views.View> DialogViews(Activity top)
            => ShownDialogs(top).Select(d => d.GetType().GetProperty("View")?.GetValue(d) as Android.Views.View);

        // An alert dialog's buttons that have a text (positive, negative, neutral: Android's DialogButtonType values).
        static IEnumerable<KeyValuePair<int, string>> Buttons(Dialog dialog)
        {
            var get = dialog.GetType().GetMethod("GetButton", new[] { typeof(int) });
            if (get == null) yield break;
            foreach (int which in new[] { -1, -2, -3 })
                if (get.Invoke(dialog, new object[] { which }) is Android.Widget.TextView b && !string.IsNullOrEmpty(b.Text) && b.Visibility != Android.Views.ViewStates.Gone)
                    yield return new KeyValuePair<int, string>(which, b.Text);
        }

        // The text views among root and the views under it, depth first; a gone view and what it holds are skipped.
        static IEnumerable<Android.Widget.TextView> TextViews(Android.Views.View root)
        {
            if (root == null || root.Visibility == Android.Views.ViewStates.Gone) yield break;
            if (root is Android.Widget.TextView tv) yield return tv;
            if (root is Android.Views.ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var child in TextViews(group.GetChildAt(i))) yield return child;
        }

        // The texts the view and its children show (not gone, not empty), depth first.
        static IEnumerable<string> Texts(Android.Views.View root)
            => TextViews(root).Select(tv => tv.Text).Where(text => !string.IsNullOrEmpty(text));

        // The views of the dialogs the activity's dialog fragments show, newest first.
        static IEnumerable<Android.Views.View> Dialogs(Activity top)
        {
            return (Fragments(top)?.Cast<object>() ?? Enumerable.Empty<object>()).Reverse()
                .Where(f => f.GetType().GetProperty("Dialog")?.GetValue(f) is Dialog d && d.IsShowing)
                .Select(f => f.GetType().GetProperty("View")?.GetValue(f) as Android.Views.View).Where(v => v != null);
        }

        // The first view under root (depth first) that shows the text and is not gone.
        static Android.Views.View WithText(Android.Views.View root, string text)
            => TextViews(root).FirstOrDefault(tv => tv.Text == text);
    }
}
