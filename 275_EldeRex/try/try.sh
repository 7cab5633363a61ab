#!/bin/bash
# The README's try of the field app (275) on the host example (stubs/EldeRexHost): data folders made for the try, the
# host run on each (printed: the activities launched, the taps, what runs at the end). The server address is the app's
# own setting (shared preference baseurl, with IsCustomBaseUrl), pointed at this machine (SERVER; nothing answers
# there, so the app's network calls fail as offline ones). Needs mono, csharp, sqlite3. Run from the repository root.
T=${T:-/tmp/elderex-try}; export T; rm -rf $T; mkdir -p $T
SERVER=${SERVER:-http://localhost:1}
B=$PWD/275_EldeRex/bin/Debug
host() {    # DATA [OPTIONS]: the host run on DATA; its whole output is added to DATA.log
  echo "== EldeRexHost $*"; timeout 600 mono stubs/EldeRexHost/bin/Debug/EldeRexHost.exe $B "$@" > $T/run.log 2>&1
  echo "(exit $?)"; cat $T/run.log >> $1.log; grep -E "^(activity|tap|running):" $T/run.log; }
prefs() {   # DATA KEY-VALUE-XML...: the app's preferences file (Android's <map>, as SharedPreferences writes it)
  mkdir -p $1/shared_prefs; f=$1/shared_prefs/xm8prefs.xml; shift
  { echo "<?xml version='1.0' encoding='utf-8' standalone='yes' ?>"; echo "<map>"; printf '    %s\n' "$@"; echo "</map>"; } > $f
}
# 1. a fresh install: no region chosen -> the region page; its Next (tap btn_confirm) stores the region, restarts the
#    start-up (initialization, then the login wizard); the preferences it stored are in the data folder afterwards.
host $T/fresh
host $T/fresh2 --tap btn_confirm
echo "stored: $(grep -o '<int name="ApplicationRegion"[^>]*>' $T/fresh2/shared_prefs/xm8prefs.xml)"
# 2. a region chosen, as RegionSelectionFragment stores it (region, logged out, profiles to sync, the server setting)
#    -> the start goes on: initialization (databases made in DATA/files/databases), then the login wizard.
prefs $T/region '<int name="ApplicationRegion" value="0" />' '<boolean name="isLoggedIn" value="false" />' \
  '<boolean name="userLoggedOutKey" value="true" />' '<boolean name="hasChosenProfiles" value="false" />' \
  "<string name=\"baseurl\">$SERVER</string>" '<boolean name="IsCustomBaseUrl" value="true" />'
host $T/region
# 3. a logged-in test user: the region's data folder after its start-up, the login's state as SignInModel and the
#    wizard's sync pages store it (logged in, Fendanex ID and user code, instance 3, global data and profiles synced,
#    tips seen), the user's profile XM and a local project TRY-1 made through the product's classes (project.csx)
#    -> initialization, the project list (TRY-1 in it); a tap on its row (topSection) opens the project.
cp -r $T/region $T/user
prefs $T/user '<int name="ApplicationRegion" value="0" />' "<string name=\"baseurl\">$SERVER</string>" \
  '<boolean name="IsCustomBaseUrl" value="true" />' '<boolean name="isLoggedIn" value="true" />' \
  '<boolean name="userLoggedOutKey" value="false" />' '<string name="fendanexID">test.user@example.com</string>' \
  '<string name="usercode">TESTUSER</string>' '<int name="instance" value="3" />' \
  '<boolean name="GlobalDataSyncedKey" value="true" />' '<boolean name="hasChosenProfiles" value="true" />' \
  "<long name=\"lastConnectedTime\" value=\"$(date +%s)0000000\" />" '<int name="LastViewedTipsVersionCodeKey" value="4" />'
DATA=$T/user PROFILE=XM INSTANCE=3 PROJECT=TRY-1 csharp -lib:$B -r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll \
  -r:Core.Db.Database.dll -r:Core.Db.Tables.dll -r:Ixrerio.Db.Tables.dll -r:Ixrerio.Interface.ITables.dll \
  -r:Core.Interface.ITables.dll -r:Shared.dll -r:Ixrerio.Busi.EstimateData.dll 275_EldeRex/try/project.csx 2>&1 | grep -E "^(databases|profile|project|its)"
echo "local projects: $(sqlite3 $T/user/files/databases/Jalterel28/ixrerio_28.db3 "select profile || '/' || name || ' doc ' || ifnull(length(doc), 'none') from estimates")"
host $T/user --tap topSection
# 4. the same user's app started by another app with the select-estimate action StartupActivity declares
#    -> initialization, then the vendor's project selection (its result goes back to the caller).
host $T/user --action com.fendanex.jalterel.intent.action.SELECT_ESTIMATE
