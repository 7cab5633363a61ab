// The host example of the field app (issue 22): does what Android does when the app is started, and no more.
// It loads the app (EldeRex.dll and its Resources folder, from the folder given), creates its application class
// (EldeRex.AndroidShared.XactApplication) and runs its OnCreate, starts the launcher activity
// (EldeRex.Startup.StartupActivity), then launches, one after the other, each activity that a running one starts,
// printing its name, and runs what the UI queue holds (work, posted calls), until nothing is left for 2 seconds (or 30
// activities have been launched). The app's files (its shared_prefs among them) live in the data folder given (the
// stand-in's ActivityHost.DataDirectory).
// Where a user's tap is needed to go on, the host delivers what Android delivers and no more:
//   --action ACTION and --data URI start StartupActivity with that Intent action/data (one the app declares it handles);
//   --tap ID (the minimal tap option) touches, once the app has settled, the first view with that id (a name of the
//   app's Resource.Id) in the newest running activity: its click runs, or, where it takes none, its nearest parent's
//   that does (as Android's touch dispatch); then it follows on. Several --tap are done in order.
//   usage: EldeRexHost APP_FOLDER DATA_FOLDER [--action ACTION] [--data URI] [--tap ID]...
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
            if (args.Length < 2 || args.Length % 2 != 0)
            {
                Console.Error.WriteLine("usage: EldeRexHost APP_FOLDER DATA_FOLDER [--action ACTION] [--data URI] [--tap ID]...");
                return 2;
            }
            string action = null, data = null;
            var taps = new List<string>();
            for (int i = 2; i < args.Length; i += 2)
            {
                if (args[i] == "--action") action = args[i + 1];
                else if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--tap") taps.Add(args[i + 1]);
                else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
            }
            ActivityHost.DataDirectory = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(ActivityHost.DataDirectory);
            var folder = Path.GetFullPath(args[0]);
            var app = Assembly.LoadFrom(Path.Combine(folder, "EldeRex.dll"));
            var resource = app.GetType("EldeRex.Resource", true);
            Android.Content.Res.Resources.Load(resource, Path.Combine(folder, "Resources"));

            var application = (Application)Activator.CreateInstance(app.GetType("EldeRex.AndroidShared.XactApplication", true), true);
            Console.WriteLine("application: " + application.GetType().FullName);
            application.OnCreate();

            var start = new Android.Content.Intent(Application.Context, app.GetType("EldeRex.Startup.StartupActivity", true));
            if (action != null) start.SetAction(action);
            if (data != null) start.SetData(Android.Net.Uri.Parse(data));
            Show(ActivityHost.Launch(start));
            Follow();
            foreach (var tap in taps)
            {
                var field = resource.GetNestedType("Id")?.GetField(tap);
                var top = ActivityHost.Running.LastOrDefault(a => !a.IsFinishing);
                var view = field == null ? null : top?.FindViewById((int)field.GetValue(null));
                Console.WriteLine("tap: " + tap + (view == null ? " (no such view in " + top?.GetType().Name + ")" : " in " + top.GetType().Name));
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

        // Runs the UI queue and launches the pending activities until nothing has come for 2 seconds.
        static void Follow()
        {
            for (var idle = DateTime.Now; launched < 30 && DateTime.Now - idle < TimeSpan.FromSeconds(2);)
            {
                var activity = ActivityHost.RunNext();
                if (activity != null) { Show(activity); idle = DateTime.Now; }
                else System.Threading.Thread.Sleep(100);
            }
        }
    }
}
