// The host example of the field app (issue 22): does what Android does when the app is started, and no more.
// It loads the app (EldeRex.dll and its Resources folder, from the folder given), creates its application class
// (EldeRex.AndroidShared.XactApplication) and runs its OnCreate, starts the launcher activity
// (EldeRex.Startup.StartupActivity), then launches, one after the other, each activity that a running one starts,
// printing its name, until none is pending (or 30 have been launched). The app's files live in the data folder given
// (the stand-in's ActivityHost.DataDirectory).
//   usage: EldeRexHost APP_FOLDER DATA_FOLDER
using System;
using System.IO;
using System.Reflection;
using Android.App;

namespace EldeRexHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: EldeRexHost APP_FOLDER DATA_FOLDER");
                return 2;
            }
            ActivityHost.DataDirectory = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(ActivityHost.DataDirectory);
            var folder = Path.GetFullPath(args[0]);
            var app = Assembly.LoadFrom(Path.Combine(folder, "EldeRex.dll"));
            Android.Content.Res.Resources.Load(app.GetType("EldeRex.Resource", true), Path.Combine(folder, "Resources"));

            var application = (Application)Activator.CreateInstance(app.GetType("EldeRex.AndroidShared.XactApplication", true), true);
            Console.WriteLine("application: " + application.GetType().FullName);
            application.OnCreate();

            var activity = ActivityHost.Launch(app.GetType("EldeRex.Startup.StartupActivity", true));
            Console.WriteLine("activity: " + activity.GetType().FullName);
            for (int launched = 1; launched < 30 && (activity = ActivityHost.RunNext()) != null; launched++)
                Console.WriteLine("activity: " + activity.GetType().FullName);

            foreach (var running in ActivityHost.Running)
                Console.WriteLine("running: " + running.GetType().FullName + (running.IsFinishing ? " (finishing)" : ""));
            return 0;
        }
    }
}
