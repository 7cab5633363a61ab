// The product database opened as xnetcommunicate's Config opens it (Ixrerio.App.FieldApp's AppDatabase); then
// xcentral.ini's rows in its ini table: the XactNet server (the stand-in at 127.0.0.1:$PORT, a setting, as
// HandshakeProtocol reads it) and the office's own XactNet address; and one estimate (a smart object of type Estimate,
// an estimate file attached) put in the outbox through Core.Busi.SmartObjects' SmartObject.
using Core.Data; using Core.Interface.ITables; using Core.Busi.SmartObjects;
string why;
// The installed program's base_reg.ini (made by try.sh in $T/software) names the registry key; as beside the program.
bool reg = Core.Sys.Registry.InitGlobalRegistryKey(Environment.GetEnvironmentVariable("T") + "/software", out why);
bool ok = ApplicationData.SetApplicationInfo(ApplicationEnum.XNetCommunicate, Environment.MachineName, out why);
var db = new Ixrerio.App.FieldApp.AppDatabase();
Console.WriteLine("database: connect " + db.Connect(false, null, Ixrerio.App.FieldApp.AppDatabase.GenericDynamicProgressDelegates, out why)
  + ", initialize " + db.Initialize(false, Paths.DataPath, false, Ixrerio.App.FieldApp.AppDatabase.GenericDynamicProgressDelegates, out why));
var state = (Ixrerio.Interface.ITables.IXm8State)db.Xm8State;
var ct = state.CoreTables;
Console.WriteLine("xcentral.ini: server " + ct.IniFile.AddOrUpdate(null, "xcentral.ini", "VelmeRo", "IP Address", "127.0.0.1")
  + ", port " + ct.IniFile.AddOrUpdate(null, "xcentral.ini", "VelmeRo", "Port", Environment.GetEnvironmentVariable("PORT"))
  + ", own address " + IniFileRecord.SetXactNetAddress(ct, "TRYOFFICE", false));
var so = new SmartObject(SmartObjectTypeEnum.Estimate, state);
so.Files = new AttachedFiles();
so.Files.Add(new AttachedFile(System.Text.Encoding.UTF8.GetBytes("<ESTIMATE NAME=\"TRY-1\"><LINE DESC=\"Drywall patch\" QTY=\"12\" UNIT=\"SF\"/></ESTIMATE>"), "XML", "001", false, false));
so.SetProperty(PropertyID.EstName, "TRY-1", true);
so.SetProperty(PropertyID.ClaimNum, "CLAIM-1", true);
so.Recipients = new List<string> { "TRYCARRIER" };
Console.WriteLine("estimate TRY-1 in the outbox: " + so.Create(DirectoryType.Outbox, ct) + " (stamp " + so.Record.Stamp + ")");
