#!/bin/bash
# The README's try of the field app (275) on the host example (stubs/EldeRexHost): data folders made for the try, the
# host run on each (printed: the activities launched, the taps and menu items, the toasts, the pages (fragments) and
# dialogs shown, what runs at the end). The server address is the app's
# own setting (shared preference baseurl, with IsCustomBaseUrl), pointed at this machine (SERVER; nothing answers
# there, so the app's network calls fail as offline ones). Needs mono, csharp, sqlite3. Run from the repository root.
T=${T:-/tmp/elderex-try}; export T; rm -rf $T; mkdir -p $T
SERVER=${SERVER:-http://localhost:1}
B=$PWD/275_EldeRex/bin/Debug
host() {    # DATA [OPTIONS]: the host run on DATA; its whole output is added to DATA.log
  echo "== EldeRexHost $*"; timeout 600 mono stubs/EldeRexHost/bin/Debug/EldeRexHost.exe $B "$@" > $T/run.log 2>&1
  echo "(exit $?)"; cat $T/run.log >> $1.log; grep -E "^(activity|tap|menu|home|type|toast|fragments|dialog|popup menu|running):" $T/run.log; }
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
#    tips seen), the user's profile XM, a sketch symbol and a local project TRY-1 made through the product's classes
#    (project.csx) -> initialization, the project list (TRY-1 in it); a tap on its row (topSection) would open the
#    project: this user has no right to edit it (the app says so).
cp -r $T/region $T/user
prefs $T/user '<int name="ApplicationRegion" value="0" />' "<string name=\"baseurl\">$SERVER</string>" \
  '<boolean name="IsCustomBaseUrl" value="true" />' '<boolean name="isLoggedIn" value="true" />' \
  '<boolean name="userLoggedOutKey" value="false" />' '<string name="fendanexID">test.user@example.com</string>' \
  '<string name="usercode">TESTUSER</string>' '<int name="instance" value="3" />' \
  '<boolean name="GlobalDataSyncedKey" value="true" />' '<boolean name="hasChosenProfiles" value="true" />' \
  "<long name=\"lastConnectedTime\" value=\"$(date +%s)0000000\" />" '<int name="LastViewedTipsVersionCodeKey" value="4" />'
DATA=$T/user PROFILE=XM INSTANCE=3 PROJECT=TRY-1 csharp -lib:$B -r:Core.Sys.dll -r:Core.Sys.PCL.dll -r:Core.Data.dll \
  -r:Core.Db.Database.dll -r:Core.Db.Tables.dll -r:Ixrerio.Db.Tables.dll -r:Ixrerio.Interface.ITables.dll \
  -r:Core.Interface.ITables.dll -r:Shared.dll -r:Ixrerio.Busi.EstimateData.dll 275_EldeRex/try/project.csx 2>&1 | grep -E "^(databases|profile|sketch|project|its)"
echo "local projects: $(sqlite3 $T/user/files/databases/Jalterel28/ixrerio_28.db3 "select profile || '/' || name || ' doc ' || ifnull(length(doc), 'none') from estimates")"
host $T/user --tap topSection
# 4. the same user's app started by another app with the select-estimate action StartupActivity declares
#    -> initialization, then the vendor's project selection (its result goes back to the caller).
host $T/user --action com.fendanex.jalterel.intent.action.SELECT_ESTIMATE
# 5. the same user with the rights the app keeps in its own available-overrides file (rights.csx: to create, edit, delete
#    and duplicate projects), the profile XM synced (the set of synced profiles, as the profile sync stores it) and the
#    local list sorted by project name, as its sort page stores it (unsorted, its rows come in an order that changes from
#    run to run, and the duplicate steps below take the first row's name):
#    a. the tap on TRY-1's row opens the project: its document was never stored (the compressed save stops at the Xceed
#       licence check), so its load fails and the app says so;
#    b. a new project from the list's + button (FAB) opens the estimate screen on its required page; the drawer (its
#       home button, --home) leads to the photos page (its new album page, left by its home button), the reports,
#       insured, dates and pricing pages, the estimate's line items first ask for a price list (OK leads to the pricing
#       page), the total leads to the grand total page, whose home button goes back to the project; the required page's
#       Complete (its options menu) runs the required-field check; the report text page's ADD_EDIT_STMT opens the model
#       statements' list, the insured page's +ADD_ADDRESS the address editor;
#    c. the row menu (expandButton) of that project: its information, delete (the server's delete is asked first),
#       upload (the project's document is read first; the failed upload ended, the row asks again), duplicate (its
#       dialog; its name field touched, a typed empty name and Create, then a new name and Create);
#    d. the list's sort page (options menu SORT_AND_VIEW) with its two pages, DESCENDING touched;
#    e. the search (options menu HINT_SEARCH_PROJECTS) with a typed project name: it becomes a filter chip;
#    f. a file shared with the app (as a sharing app gives it: --data with the shared text) -> the import page; into a
#       new project (the project opens), into an existing one (the projects' list, TRY-1 touched);
#    g. the drawer's settings: the estimate view's list, the sketch chosen (stored in the app's preferences);
#    h. the estimate view so chosen: a new project's estimate entry opens the sketch screen, whose page attaches the
#       laser meter's manager (the Disto SDK's stand-in: no device found) and shows, its symbols' flyouts holding the
#       stored symbol (it has no category, as the flyouts' empty category code names ask); its options menu's DISTO asks
#       Android to turn Bluetooth on (the system's refusal comes back), SKETCHES lists the sketches and levels, LBL_OPTIONS
#       the views and options;
#    i. the options menu's map item shows the map on its first tap.
cp -r $T/user $T/rights
DATA=$T/rights RIGHTS="CreateEstimatesUser EditEstimatesUser EditEstimatesAll DeleteEstimatesUser CopyEstimatesUser" \
  csharp -lib:$B -r:Shared.dll -r:Jalterel.Core.Project.dll -r:Newtonsoft.Json.dll 275_EldeRex/try/rights.csx
sed -i 's#</map>#    <set name="SyncedProfileCodes"><string>XM</string></set>\n    <string name="LocalProjectPropertyNameToSortOn">InsuredNameOrProjectCode</string>\n</map>#' $T/rights/shared_prefs/xm8prefs.xml
host $T/rights --tap topSection
host $T/rights --tap FAB --home --tap-text LBL_PHOTOS_TITLE --tap-text ADD_ALBUM --home --home --tap-text LBL_REPORTS_TITLE \
  --home --tap-text MORE --tap-text INSURED --home --tap-text LBL_DATES_TITLE --home --tap-text LBL_PRICING_TITLE --home \
  --tap-text ESTIMATE --tap-text OK --tap totalAmount_container --home
host $T/rights --tap FAB --menu MOBILE_COMPLETE
host $T/rights --tap FAB --home --tap-text MORE --tap-text LBL_REPORT_TEXT_TITLE --tap-text ADD_EDIT_STMT --tap-text DONE --home \
  --tap-text INSURED --tap-text +ADD_ADDRESS
host $T/rights --tap expandButton --menu MORE_INFO
host $T/rights --tap expandButton --menu DELETE --tap-text YES --tap expandButton --menu UPLOAD --tap-text YES \
  --tap expandButton --menu UPLOAD --tap-text NO --tap expandButton --menu DUPLICATE
N=$(grep -o "^dialog: DUPLICATE_PROJECT | PROFILE | [^ |]*" $T/run.log | cut -d' ' -f6)   # the name the dialog shows
host $T/rights --tap expandButton --menu DUPLICATE --tap-text $N --type "" --tap-text CREATE --type COPY-1 --tap-text CREATE
host $T/rights --menu SORT_AND_VIEW --tap-text DESCENDING
host $T/rights --menu HINT_SEARCH_PROJECTS --type TRY-1; grep -o "Custom filter chip added.*" $T/run.log
mkdir -p $T/shared; echo '<?xml version="1.0"?><ESTIMATE/>' > $T/shared/shared.xml
host $T/rights --data file://$T/shared/shared.xml --tap-text INTO_NEW_PROJECT --tap-text NEXT
host $T/rights --data file://$T/shared/shared.xml --tap-text INTO_EXISTING_PROJECT --tap-text NEXT --tap-text TRY-1
host $T/rights --home --tap-text LBL_SETTINGS --tap-text ESTIMATE_VIEW --tap-text SKETCH_VIEW
echo "stored: $(grep -o '<boolean name="\(DefaultSketchViewSelectedKey\|IsListViewDefaultKey\)"[^>]*>' $T/rights/shared_prefs/xm8prefs.xml | tr '\n' ' ')"
host $T/rights --tap FAB --home --tap-text ESTIMATE --menu DISTO --menu SKETCHES
host $T/rights --tap FAB --home --tap-text ESTIMATE --menu LBL_OPTIONS
host $T/rights --menu LBL_MAP
# 6. a second region: a fresh install, EUROPE chosen on the region page and Next -> the region stored (1), the start-up
#    initializes the region's product (Global) -> the login wizard.
host $T/europe --tap-text EUROPE --tap btn_confirm
echo "stored: $(grep -o '<int name="ApplicationRegion"[^>]*>' $T/europe/shared_prefs/xm8prefs.xml)"
