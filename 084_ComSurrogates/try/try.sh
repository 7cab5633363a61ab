#!/bin/bash
# The README's try of ComSurrogates (084): an install folder (software/Core holding the program, also as ComSurrogates.dll
# for VersionSelector, with base_reg.ini and ChronicleImport.xsd), the registry keys the product writes, a data folder on
# SQLite made through the product's classes; then Program.Main, 004's VersionSelector, and AddProject's first two steps
# (schema check, load) on the chronicle XML, and AddProject called after the failed Init. Run from the repository root.
T=${T:-/tmp/chronicle-try}; export T; rm -rf $T; mkdir -p $T/software/Core $T/data/core $T/data/db $T/tmp "$T/c:/chronicle"
C=$T/software/Core; cp -r 084_ComSurrogates/bin/Debug/. $C/; cp $C/ComSurrogates.exe $C/ComSurrogates.dll
printf '[BASE_REGISTRY_SEC]\r\nBASE_REGISTRY_KEY=Software\\Fendanex\\Jalterel28\r\n' > $C/base_reg.ini
cp 084_ComSurrogates/try/chronicleTest.XML "$T/c:/chronicle/"
printf '<PATHS><PATH name="Common Data" path="%s"/></PATHS>' $T/data > $T/data/core/paths.xml
K=$T/reg/LocalMachine/software/fendanex; mkdir -p $K/jalterel28 $K/versions
# Windows reads value names in any case: VersionSelector asks for SOFTWARE, Paths for Software; Mono's registry keeps both.
printf '<values><value name="Location" type="string">%s</value><value name="LocalData" type="string">%s</value><value name="Software" type="string">%s</value><value name="SOFTWARE" type="string">%s</value></values>\n' $T/data $T/data $T/software $T/software > $K/jalterel28/values.xml
printf '<values><value name="28.0" type="string">Software\\Fendanex\\Jalterel28</value></values>\n' > $K/versions/values.xml
R="-r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll -r:Core.Db.Database.dll -r:Core.Db.Tables.dll -r:Ixrerio.Db.Tables.dll -r:Core.Interface.ITables.dll -r:Ixrerio.Interface.ITables.dll -r:Core.Interface.IDatabase.dll"
csharp -lib:$C $R 084_ComSurrogates/try/db.csx
export MONO_IOMAP=all MONO_REGISTRY_PATH=$T/reg TMPDIR=$T/tmp
(cd $T && xvfb-run -a mono $C/ComSurrogates.exe; echo "ComSurrogates.exe exit $?")
(cd $T && xvfb-run -a csharp -r:$C/IComSurrogates.dll -e 'string err; var ch = (IComSurrogates.IChronicle)IComSurrogates.VersionSelector.CreateObject(null, "ComSurrogates.Chronicle", out err); Console.WriteLine("VersionSelector: " + (ch == null ? err : ch.GetType().Assembly.Location)); Console.WriteLine("Init SUPER/super/MidaLin: " + ch.Init("SUPER", "super", "MidaLin", null, out err) + " [" + err + "]"); string code; Console.WriteLine("AddProject after that Init: " + ch.AddProject(System.IO.File.ReadAllText("c:/chronicle/chronicleTest.XML"), out code, out err) + " " + code + " [" + err + "]");')
sqlite3 $T/data/db/ixrerio.db3 "select 'projects: ' || group_concat(name || ' (' || description || ', profile [' || profile || '], doc ' || ifnull(length(doc), 0) || ' bytes)') from estimates"
csharp -lib:$C -r:Core.Sys.dll -r:Ixrerio.Data.ProjDoc.dll -r:Ixrerio.Data.Contact.dll -e 'var x = System.IO.File.ReadAllText(Environment.GetEnvironmentVariable("T") + "/c:/chronicle/chronicleTest.XML"); var v = new Core.Sys.XMLValidator(new[] { Environment.GetEnvironmentVariable("T") + "/software/core/ChronicleImport.xsd" }, new[] { "http://fendanex.com/chronicleimport.xsd" }); string log; Console.WriteLine("schema check: " + v.Validate(System.Text.Encoding.ASCII.GetBytes(x), out log) + log); Console.WriteLine("schema check, no client name: " + v.Validate(System.Text.Encoding.ASCII.GetBytes(x.Replace(" name=\"Ann Lee\"", "")), out log) + log); var d = new Ixrerio.Data.ProjDoc.EstimateDoc(); Console.WriteLine("load: " + d.Load(System.Text.Encoding.ASCII.GetBytes(x), false) + ", client " + d.Contacts.Client.Name + ", " + d.Contacts.Client.Addresses.Count + " address, " + d.Contacts.Client.ContactMethods.PhoneCount + " phone");'
