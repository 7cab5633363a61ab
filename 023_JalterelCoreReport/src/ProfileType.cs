namespace Jalterel.Core.Report
{
    public static class ProfileType
    {
        public const string CODE_ALL = "All";
        public const string CODE_EXCLUDE_ALL = "!All";

        //Boolean logic value table for
        // CODE_EXCLUDE_ALL !All   FALSE
        // CODE_ALL All             TRUE
        // include H   H            TRUE
        // exclude H   !H           TRUE
        // include H  !H            FALSE
        // exclude H   H            FALSE
        // 
        // Summary table of results for  CODE_EXCLUDE_ALL !All           FALSE
        //                               CODE_ALL All                    TRUE
        //                               include H/"H"                   IN
        //                               exclude H/"!H"                  IN
        //                               include H/"!H"/exclude H/"H"    OUT
        // 
        // NOTE 1: filterStrings will either be empty ("")
        //      OR contain one ("H"), some combo of 
        //         ("H C R CTX CTV...")
        //      OR QQouted (one "!H" OR combo of "!H !C !R...")
        // 
        // NOTE 2: for complex filterStrings is should have at least "All" or "!All" 
        //         ("All H C R CTX...", "!All !H !C !R !CTX..."
        // Control lines in the XMT are composed of a filter code and a set/profile name.  
        // The filtering code determines which lines will or will not be included from a 
        // printing point of view.
        // Each set has a keep line as part of the set definition.
        // The keep line determines if a set is selected to be put
        // into a project.
        // The filter code determines whether all, none, or a set/profile category
        // of lines are included when printing (as it was in the pre-UF code) 
        // or, when filtering data, it determines which lines to exclude from the 
        // data.  All lines are now imported into a project so that a change in 
        // the filtering does not need a re-import of the XMT.

        public static bool IsProfileIncluded(string profileCode, string profileFilterStr)
        {
            //empty profile code should be included 
            //Compatibility with non-XMT XXXXX scenerio
            //(should never happen, but will not hurt)
            if (profileCode.Length == 0)
            {
                return true;
            }

            //empty string should be taken to mean "All"
            //This can happen in an XMT file...its output report will produce blank "cChar"   
            if (profileFilterStr.Length == 0)
            {
                return true;
            }

            //Shortcut out early for "All" and "!All"
            if (profileFilterStr == CODE_ALL)
            {
                return true;
            }
            if (profileFilterStr == CODE_EXCLUDE_ALL)
            {
                return false;
            }

            // Only the first character decides negation, so "!All !H" counts as an exclude list
            // and "H !C" as an include list.
            bool logicalNot = (profileFilterStr[0] == '!');
            //given that we are using a string class,  we have to mess around with substrings
            // The filter string is split at commas and spaces into whole codes, each compared
            // without its leading '!'
            bool found = System.Array.Exists(profileFilterStr.Split(',', ' '), t => t.TrimStart('!') == profileCode);

            //The boolean truth table is not that complex.
            //If logicalNot is true: and found is fasle: include (return true)
            // ...:  If logicalNot is true  and found is true: exclude  (return false) 
            // ...:  If logicalNot is false and found is true: include
            // ...:  If logicalNot is false and found is false: exclude 
            if (
                (logicalNot && !found)
                || (!logicalNot && found)

            )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
