// backup.exe's steps after its zip step, run one by one through its BackupController (private methods, by reflection)
// with the try's ini, in the order DoCompleteBackup / DoCompleteRestore run them ($MODE backup or restore; partial).
string why, P = Environment.GetEnvironmentVariable("T") + "/out";
bool backup = Environment.GetEnvironmentVariable("MODE") == "backup";
bool ok = Core.Data.ApplicationData.SetApplicationInfo(Core.Data.ApplicationEnum.Backup, Environment.MachineName, out why);
var c = new Ixrerio.App.Backup.BackupController();
var fl = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;
Action<string, object[]> step = (n, a) => { var r = c.GetType().GetMethod(n, fl).Invoke(c, a); Console.WriteLine(n + "(" + (a.Length > 1 ? a[0] : "") + "): " + r + (a.Length > 0 && a[a.Length - 1] != null ? " [" + a[a.Length - 1] + "]" : "")); };
ok = c.Initialize(Environment.CurrentDirectory, true, out why);
step("InitFromIniFile", new object[] { Environment.GetEnvironmentVariable("T") + "/backup.ini", null });
step("ConnectToDatabase", new object[] { false, null });
step("Lock", new object[] { null });
step("GetZipFile", new object[] { P, backup, null, null });
if (backup) {
  var v = new Ixrerio.App.Backup.BackupVersionDoc { Version = Core.Data.VersionData.CurrentVersionActualValue, Timestamp = new Core.Sys.XWDateTime(true) };
  byte[] record; ok = v.Save(out record, false); Console.WriteLine("version.xml (BackupVersionInfo's record): " + System.Text.Encoding.UTF8.GetString(record));
  step("BackupRegistry", new object[] { P, null });
  step("BackupFileSystem", new object[] { false, P, null });
  step("BackupDatabase", new object[] { true, false, P, null });
  step("BackupDatabase", new object[] { false, false, P, null });
} else {
  step("RestoreRegistry", new object[] { P, null });
  step("RestoreFileSystem", new object[] { false, P, null });
  step("PreRestoreDatabase", new object[] { false, P, null });
  step("PreRestoreDatabase", new object[] { true, P, null });
  step("ConnectToDatabase", new object[] { true, null });
  step("RestoreDatabase", new object[] { false, false, P, null });
  step("RestoreDatabase", new object[] { true, false, P, null });
}
Console.WriteLine("Unlock: " + c.GetType().GetMethod("Unlock", fl).Invoke(c, null));
