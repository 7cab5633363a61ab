// One session as xnetcommunicate's MainClass runs it (ParseArgs, Config, Connect), below the window: StandardClientView
// is WPF, which does not run under Mono, so the steps its ShowDialog(false) takes on the presenter are taken here
// (ClientView.ShowDialog: PreShowDialog, which in silent mode runs the session to its end, GetShowDialogReturnValue,
// PostShowDialog). The flags are the launcher's <flags>: upload and download ($XFER Download: download only), the outbox.
using Core.Data; using Core.Busi.VelmeRo; using Core.MP.VelmeRo.Model; using Core.MP.VelmeRo.Presenter;
string why;
// The installed program's base_reg.ini (made by try.sh in $T/software) names the registry key; as beside the program.
bool reg = Core.Sys.Registry.InitGlobalRegistryKey(Environment.GetEnvironmentVariable("T") + "/software", out why);
var flags = new ConnectionParams(new ProtocolParams(LicenseStyleEnum.Skip, RegisterStyleEnum.Skip, InventoryStyleEnum.Skip, Environment.GetEnvironmentVariable("XFER") == "Download" ? UploadDownloadStyleEnum.Download : UploadDownloadStyleEnum.Both), OutboxFlagEnum.Outbox).Serialize();
Console.WriteLine("xnetcommunicate.exe " + flags + " " + (int)ClientStyleEnum.Normal);
var main = new Ixrerio.App.XNetCommunicate.MainClass();
var fl = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
var a = new object[] { new[] { flags, ((int)ClientStyleEnum.Normal).ToString() }, null };
Console.WriteLine("ParseArgs: " + main.GetType().GetMethod("ParseArgs", fl).Invoke(main, a) + " " + a[1]);
Console.WriteLine("Config: " + main.GetType().GetMethod("Config", fl).Invoke(main, null));
var state = (Ixrerio.Interface.ITables.IXm8State)main.GetType().GetField("_xm8State", fl).GetValue(main);
ApplicationData.Silent = true;
var results = new ConnectionResults();
StandardClientPresenter presenter = new Ixrerio.UI.DataTransfer.XfrXactNet(state).GetClient((ClientStyleEnum)main.GetType().GetField("_style", fl).GetValue(main),
  (ConnectionParams)main.GetType().GetField("_connectionParams", fl).GetValue(main), results);
presenter.ProtocolMgr.ReportException += (s, e) => Console.WriteLine("reported: " + e.Exception.GetType().Name + ": " + e.Exception.Message + (Environment.GetEnvironmentVariable("STACK") != null ? e.Exception.StackTrace : ""));
Console.WriteLine("PreShowDialog (the session): " + presenter.PreShowDialog(false));
Console.WriteLine("GetShowDialogReturnValue: " + presenter.GetShowDialogReturnValue() + ", exceptions " + presenter.ProtocolMgr.Exceptions);
presenter.PostShowDialog(false);
Core.Interface.ITables.SmartObjectRecord[] recs;
bool got = state.CoreTables.SmartObject.GetRecs(null, null, null, out recs);
foreach (var r in recs) Console.WriteLine("smart object " + r.Stamp + ": " + r.Type + ", box " + r.Box + ", directory " + r.Directory);
