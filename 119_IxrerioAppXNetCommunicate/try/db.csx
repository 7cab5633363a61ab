// The try's product database (SQLite, in the data folder $T/data) with its shared and Ixrerio tables, made by the
// product's table managers, as backup.exe's try makes it.
string d = Environment.GetEnvironmentVariable("T") + "/data", why;
Core.Data.Paths.DataPath = d;
var s = new Core.Sys.Settings(d, false) { Driver = Core.Sys.DriverEnum.SQLite, Server = d + "/db", Database = "ixrerio", Owner = "", User = "", Password = Core.Db.Database.Server.Encrypt("") };
bool ok = s.SaveToXml(out why);
var sh = new Core.Db.Tables.SharedTableManagers(new Core.Db.Tables.SharedTables());
var m = new Ixrerio.Db.Tables.Xm8TableManagers(new Ixrerio.Db.Tables.Xm8Tables(new Core.Db.Tables.CoreTables(sh.Shared)));
Core.Db.Database.TableManager.ConnectFailureEnum f; string info = null;
ok = m.Connect(d, false, out f, ref info, false, false); ok = m.Core.Database.Create();
foreach (Core.Db.Database.TableManagerCollection t in new Core.Db.Database.TableManagerCollection[] { sh, m }) {
  info = null; ok = t.Connect(d, false, out f, ref info, false, false);
  Console.WriteLine("tables made: " + t.CreateAllTables(new List<Core.Db.Database.TableResult>(), new List<Core.Db.Database.Table>(), null, true, true));
}
