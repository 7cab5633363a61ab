#!/bin/bash
# The README's try of XCDownload (128): a data folder on SQLite, the query host stand-in serving two department
# files, the service under mono-service for a minute, then its download step run once. Run from the repository root.
T=${T:-/tmp/xcd-try}; rm -rf $T; mkdir -p $T/depts/USA $T/data/core $T/data/db $T/log $T/eventlog $T/tmp
(cd $T/depts/USA && seq 1 20000 > items.txt && zip -q Hierarchy.zip items.txt && seq 1 90000 > items.txt && zip -q Electronics.zip items.txt && rm items.txt)
touch $T/data/ft.ini
printf '[System Settings]\r\nXC Web Services URL=http://localhost:18730\r\n' > $T/data/core/data.ini
printf '<PATHS><PATH name="Common Data" path="%s"/></PATHS>' $T/data > $T/data/core/paths.xml
K=$T/reg/LocalMachine/software/fendanex/jalterel28; mkdir -p $K
printf '<values><value name="Location" type="string">%s</value></values>\n' $T/data > $K/values.xml
B=$PWD/128_IxrerioAppXCDownload/bin/Debug; printf '[BASE_REGISTRY_SEC]\r\nBASE_REGISTRY_KEY=Software\\Fendanex\\Jalterel28\r\n' > $B/base_reg.ini
C="csharp -lib:$B -r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll -r:Core.Db.Database.dll -r:Core.Db.Tables.dll -r:Ixrerio.Db.Tables.dll -r:Core.Interface.ITables.dll -r:Ixrerio.Interface.ITables.dll -r:Core.Interface.IDatabase.dll -r:Ixrerio.Busi.dll -r:XCDownload.exe -r:System.ServiceProcess"
$C -e 'var d = "'$T'/data"; Core.Data.Paths.DataPath = d; string why; var s = new Core.Sys.Settings(d, false); s.Driver = Core.Sys.DriverEnum.SQLite; s.Server = d + "/db"; s.Database = "ixrerio"; s.Owner = ""; s.User = ""; s.Password = Core.Db.Database.Server.Encrypt(""); s.SaveToXml(out why); var m = new Ixrerio.Db.Tables.Xm8TableManagers(new Ixrerio.Db.Tables.Xm8Tables(new Core.Db.Tables.CoreTables(new Core.Db.Tables.SharedTables()))); Core.Db.Database.TableManager.ConnectFailureEnum f; string info = null; m.Connect(d, false, out f, ref info, false, false); m.Core.Database.Create(); info = null; m.Connect(d, false, out f, ref info, false, false); Console.WriteLine("database made: " + m.CreateAllTables(new System.Collections.Generic.List<Core.Db.Database.TableResult>(), new System.Collections.Generic.List<Core.Db.Database.Table>(), null, true, true));'
STUBS_LOG_DIR=$T/log mono stubs/XCDownloadServer/bin/Debug/XCDownloadServer.exe 18730 $T/depts & S=$!; sleep 1
export MONO_REGISTRY_PATH=$T/reg MONO_EVENTLOG_TYPE=local:$T/eventlog TMPDIR=$T/tmp
mono-service -d:$T -l:$T/xcd.lock -m:XCDownload $B/XCDownload.exe; sleep 65; kill $(cat $T/xcd.lock); sleep 2
for f in $(ls $T/eventlog/Application/*.log | sort -V); do tr -d '\0' < $f | tail -1; echo; done
$C -e 'string why; Core.Data.ApplicationData.SetApplicationInfo(Core.Data.ApplicationEnum.XcDownload, Environment.MachineName, out why); var x = new Ixrerio.App.XCDownload.XCDownload(); var fl = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance; var st = x.GetType().GetField("_runState", fl); st.SetValue(x, Enum.Parse(st.FieldType, "Downloading")); var a = new object[] { true, null }; Console.WriteLine("DownloadIfNeeded: " + x.GetType().GetMethod("DownloadIfNeeded", fl).Invoke(x, a) + ", department " + x.CurrentDepartmentName + " " + x.PercentComplete + "%");'
kill $S; rm $B/base_reg.ini
cat $T/log/XCDownloadServer.log; find $T/data -name '*.zip' -exec cmp {} $T/depts/USA/Hierarchy.zip \; -print
