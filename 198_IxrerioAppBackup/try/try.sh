#!/bin/bash
# The README's try of backup.exe (198): a data folder on SQLite made through the product's classes, the registry keys
# the product writes, an ini naming them; the program's backup and restore (stopped by the zip library's licence check),
# then the steps after the zip run one by one (steps.csx), checked on their output. Needs sqlite3 and zip. From the root.
T=${T:-/tmp/backup-try}; export T; rm -rf $T; mkdir -p $T/software/core $T/data/core $T/data/db $T/data/ixrerio/user $T/tmp
echo "program file" > $T/software/core/readme.txt; echo "estimate notes" > $T/data/ixrerio/user/notes.txt; touch $T/data/ft.ini
printf '<PATHS><PATH name="Common Data" path="%s"/></PATHS>' $T/data > $T/data/core/paths.xml
K=$T/reg/LocalMachine/software/fendanex/jalterel28; mkdir -p $K
printf '<values><value name="Location" type="string">%s</value><value name="LocalData" type="string">%s</value><value name="Software" type="string">%s</value></values>\n' $T/data $T/data $T/software > $K/values.xml
B=$PWD/198_IxrerioAppBackup/bin/Debug
csharp -lib:$B -r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll -r:Core.Db.Database.dll -r:Core.Db.Tables.dll -r:Ixrerio.Db.Tables.dll -r:Core.Interface.IDatabase.dll 198_IxrerioAppBackup/try/db.csx
printf '[Locations]\r\nRegistryKey=Software\\Fendanex\\Jalterel28\r\nSoftwarePath=%s\r\nLocalDataPath=%s\r\nDataPath=%s\r\n' $T/software $T/data $T/data > $T/backup.ini
printf '[Database]\r\nDriver=SQLite\r\nServer=%s\r\nDatabase=ixrerio\r\n[Shared Database]\r\nDriver=SQLite\r\nServer=%s\r\nDatabase=ixrerio\r\n' $T/data/db $T/data/db >> $T/backup.ini
export MONO_IOMAP=all MONO_REGISTRY_PATH=$T/reg TMPDIR=$T/tmp
S="xvfb-run -a csharp -lib:$B -r:backup.exe -r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll 198_IxrerioAppBackup/try/steps.csx"
xvfb-run -a mono $B/backup.exe -backup $T/out -file $T/backup.ini -silent 2>/dev/null; echo "backup.exe -backup exit $?, out holds: $(ls -A $T/out)"
MODE=backup $S
echo "out: $(ls $T/out | tr '\n' ' ')| tables $(ls $T/out/database | wc -l) files, TRY-1 in estimates_data.xml: $(grep -c TRY-1 $T/out/database/estimates_data.xml)"; cat $T/out/registry.ini
find $T/out/local\ data -type f
# the losses the restore mends: a file gone, one more, the registry's Software value, the project row
rm $T/data/ixrerio/user/notes.txt; echo new > $T/data/ixrerio/user/extra.txt; sed -i "s#>$T/software<#>/elsewhere<#" $K/values.xml
sqlite3 $T/data/db/ixrerio.db3 "delete from estimates"; echo "before the restore: $(cd $T/data && find . -type f | sort | tr '\n' ' ')| projects: $(sqlite3 $T/data/db/ixrerio.db3 'select count(*) from estimates'), $(tr -d '\n' < $K/values.xml | grep -o 'Software"[^>]*>[^<]*')"
(cd $T/out && zip -q xwbackup.bak registry.ini)   # stands in for the backup file the program could not write
xvfb-run -a mono $B/backup.exe -restore $T/out -file $T/backup.ini -silent 2>/dev/null; echo "backup.exe -restore exit $?"
MODE=restore $S
echo "data: $(cd $T/data && find . -type f | sort | tr '\n' ' ')| projects: $(sqlite3 $T/data/db/ixrerio.db3 'select count(*) from estimates')"; tr -d '\n' < $K/values.xml | grep -o 'Software"[^>]*>[^<]*'
mv $B/backup.log $T/; cat $T/backup.log
