// The README's try of the field app (275): the logged-in test user's profile, a sketch symbol and a local project in the
// data folder's product database (DATA/files/databases, as the app's start-up made it), through the product's classes:
// the databases connected as 281's DatabaseInitializer connects them; the profile as the profile sync leaves it (its
// profile row and installed-profile row: test data, no licence key); the symbol as the server's sync stores it (the
// SketchSymbols table); the estimate created and saved by 281's Xm8EstimateOperations.
// Environment: DATA (data folder), PROFILE, INSTANCE (the login's instance id), PROJECT, T (scratch folder).
using System.IO;
using Core.Sys;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;

var dir = Path.Combine(Environment.GetEnvironmentVariable("DATA"), "files", "databases");
var profile = Environment.GetEnvironmentVariable("PROFILE");
string reason = null;
TableManager.ConnectFailureEnum failure;
Paths.DataPathOverride = Path.Combine(Environment.GetEnvironmentVariable("DATA"), "files");   // as XactApplication sets it
var set = ApplicationData.SetApplicationInfo(ApplicationEnum.XactMobile, "IOS_DEVICE", out reason);
var sharedSettings = new Settings(Path.Combine(dir, "Common"), false); var loaded = sharedSettings.LoadFromXml(); sharedSettings.Server = Path.Combine(dir, "Common");
var shared = new SharedTableManagers(new SharedTables());
var ok = shared.Connect(sharedSettings, out failure, ref reason, new List<string>(), true, false, true);
var settings = new Settings(Path.Combine(dir, "Jalterel28"), false); loaded = settings.LoadFromXml(); settings.Server = Path.Combine(dir, "Jalterel28");
var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(shared.Shared)));
ok = ok && managers.Connect(settings, out failure, ref reason, new List<string>(), true, false, true);
Console.WriteLine("databases connected: " + ok);
managers.Ixrerio.Instance = int.Parse(Environment.GetEnvironmentVariable("INSTANCE"));
var core = managers.Ixrerio.CoreTables;
Console.WriteLine("profile " + profile + " installed: " + (core.Profile.Add(new ProfileRecord { ID = 101, Application = ApplicationEnum.Normal, Code = profile, Name = "Profile " + profile, Folder = profile })
    && core.InstalledProfile.Add(new InstalledProfileRecord { ID = 101, ExpirationDate = new XWDateTime(true).AddDays(30) })));
managers.Ixrerio.SetProfile(profile);
// Its drawing an SVG; no category (see try.sh's step h).
Console.WriteLine("sketch symbol stored: " + core.SketchSymbols.Add(new SketchSymbolRecord { Instance = managers.Ixrerio.Instance, ID = 1,
    Name = "TRY-SYMBOL", Categories = "", Symbol = System.Text.Encoding.UTF8.GetBytes("<svg viewBox=\"0 0 10 10\"><rect width=\"10\" height=\"10\"/></svg>") }));
var ops = new Shared.Xm8Operations.Xm8EstimateOperations(new Xm8State(managers.Ixrerio));
var est = ops.CreateNewEstimate(profile, Environment.GetEnvironmentVariable("PROJECT"));
est.EstimateDoc.Info.ProjectGUID = Guid.NewGuid().ToString();
Console.WriteLine("project " + Environment.GetEnvironmentVariable("PROJECT") + " saved: " + ops.SaveEstimate(est));
// The save reports true, but the database's file store writes the document through XactDoc.Save, which compresses it
// with the Xceed zip library; its licence check refuses here, so no document is stored (shown with the same save).
try { Console.WriteLine("its document written: " + est.EstimateDoc.Save(Path.Combine(Environment.GetEnvironmentVariable("T"), "doc.zip"), true)); }
catch (Exception e) { Console.WriteLine("its document written: no, " + e.GetType().Name + " (the zip library's licence check)"); }
