#!/bin/bash
# The README's try of xnetcommunicate.exe (119) against the XactNet stand-in (stubs/xactnet-server): a data folder on
# SQLite made through the product's classes (db.csx), the registry keys the product reads, the stand-in's address and
# port in xcentral.ini's rows of the ini table and an estimate in the outbox (setup.csx); then two sessions (session.csx)
# against the stand-in started here. Needs mono, csharp, xvfb-run and sqlite3. From the root.
T=${T:-/tmp/xnet-try}; PORT=${PORT:-18720}; export T PORT; rm -rf $T; mkdir -p $T/data/core $T/data/db $T/server/inbox $T/tmp
printf '<PATHS><PATH name="Common Data" path="%s"/></PATHS>' $T/data > $T/data/core/paths.xml
mkdir -p $T/software; printf '[BASE_REGISTRY_SEC]\r\nBASE_REGISTRY_KEY=Software\\Fendanex\\Jalterel28\r\n' > $T/software/base_reg.ini   # the install folder's
K=$T/reg/LocalMachine/software/fendanex/jalterel28; mkdir -p $K
printf '<values><value name="Location" type="string">%s</value><value name="LocalData" type="string">%s</value></values>\n' $T/data $T/data > $K/values.xml
B=$PWD/119_IxrerioAppXNetCommunicate/bin/Debug
export MONO_IOMAP=all MONO_REGISTRY_PATH=$T/reg TMPDIR=$T/tmp
csharp -lib:$B -r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll -r:Core.Db.Database.dll -r:Core.Db.Tables.dll -r:Ixrerio.Db.Tables.dll -r:Core.Interface.IDatabase.dll 119_IxrerioAppXNetCommunicate/try/db.csx
S=$PWD/stubs/xactnet-server/bin/Debug/xactnet-server.exe
mono $S $PORT $T/server > $T/server.out 2>&1 & SERVER=$!; sleep 1
R="-lib:$B -r:xnetcommunicate.exe -r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll -r:Core.Interface.ITables.dll -r:Ixrerio.Interface.ITables.dll -r:Ixrerio.App.FieldApp.dll -r:Core.Busi.SmartObjects.dll -r:Core.Busi.VelmeRo.dll -r:Core.MP.dll -r:Ixrerio.UI.DataTransfer.dll"
xvfb-run -a csharp $R 119_IxrerioAppXNetCommunicate/try/setup.csx
echo "=== session 1: upload and download"; xvfb-run -a csharp $R 119_IxrerioAppXNetCommunicate/try/session.csx
echo "--- the stand-in's log"; cat $T/server/xactnet-server.log
echo "--- what the stand-in keeps"; find $T/server/received -type f | sort; cat $T/server/received/*/*.001; echo
# the kept object put in the stand-in's inbox, for a download-only session to receive; the client's own copy of it
# (its outbox row, same stamp) cleared first, so that the received one can take its place
cp -r $T/server/received/1-* $T/server/inbox/; : > $T/server/xactnet-server.log
sqlite3 $T/data/db/ixrerio.db3 "delete from smart_object_files; delete from smart_objects"
echo "=== session 2: download only"; XFER=Download xvfb-run -a csharp $R 119_IxrerioAppXNetCommunicate/try/session.csx
echo "--- the stand-in's log"; cat $T/server/xactnet-server.log; find $T/server/inbox -type f | sort
echo "--- the client's log of what it received"; grep -h "SmartObject skipped" $(ls -t $T/tmp/*/XNetCommunicate_*.log | head -1)
kill $SERVER
