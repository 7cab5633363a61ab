/*
 * Runs a scripter runtime for editing the user defaults of one script type. It either shares the
 * compiled scripter of an existing ValbenixItemsScripter or compiles its own from the current
 * document's script. Construction always ends by starting a new runtime loaded with a
 * profile-defaults object, when one can be found, and a selected user-defaults object restored
 * from the host. The UI subscribes to ChangeEvent to receive display updates and forwards action
 * changes and filter collapse changes into the runtime. Save writes the user-defaults object back
 * to the host, and CleanUp detaches the handlers from the runtime.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public class ValbenixItemsUserDefaultsScripter : ValbenixItemsScripterBase
    {
        /// <summary>
        /// Null when no items scripter was passed in; runtime setup checks this to decide where the
        /// profile-defaults object comes from.
        /// </summary>
        ValbenixItemsScripter _valbenixItemsScripter;
        ScripterRuntime _scripterRunTime;

        #region Miscellaneous
        /*********************************************************************
*          Miscellaneous
**********************************************************************/
        /// <summary>
        /// This event should be set to a NotifyUIOfChangeEvent method within the UI, so that the scripter can send update messages
        /// </summary>
        public NotifyUIOfChangeEvent ChangeEvent;


        /// <summary>
        /// Recomputed on every read from whatever is selected in the current runtime, which is the
        /// user-defaults object.
        /// </summary>
        public ScripterDisplay DisplayForSelectedObjs => _scripterRunTime.GetDisplayForSelectedObjects();
        #endregion
        /*********************************************************************
*          Scripter Set Up
**********************************************************************/
        public ValbenixItemsUserDefaultsScripter(AppDocument appDoc, ScriptType scriptType, ValbenixItemsScripter valbenixItemsScripter, SktID curLevelId) :
            base(appDoc, scriptType, valbenixItemsScripter?.GetScripter(), false, curLevelId)
        {
            // Null selects the path that compiles its own scripter; otherwise its compiled
            // scripter was already handed to the base constructor.
            _valbenixItemsScripter = valbenixItemsScripter;

            // if have ValbenixItemsScripter, can use some of its set up, otherwise do set up here
            if (valbenixItemsScripter == null)
            {
                // compiles data template and sets up full scripter
                SetupScripter();
            }
            else
            {
                // use similar values to valbenix items scripter
                this.HighestIndentLevel = valbenixItemsScripter.HighestIndentLevel;
                // On this path nothing is compiled here, so these layout measures are copied from
                // the shared scripter.
                this.LongestQuestion = valbenixItemsScripter.LongestQuestion;
                this.LongestDropdown = valbenixItemsScripter.LongestDropdown;
            }

            // Runs on both paths, after the scripter is compiled or shared.
            SetupScripterRunTime();
        }

        #region Scripter Set Up
        /*********************************************************************
*          Scripter Set Up
**********************************************************************/
        public void Save()
        {
            ScripterRuntimeObject val;
            // Serializes only the user-defaults object; if the runtime does not hold it, nothing
            // is written to the host.
            if (_scripterRunTime.TryGetObjectInternal(9223372036854775805L, out val))
            {
                // save "Value" to sketch 
                Host.SetValbenixItemsUserDefaults(_scriptType, val.Serialize());
            }
        }

        public void CleanUp()
        {
            // Removes the change handler here, because the runtime cleanup removes only EvalVar.
            _scripterRunTime.ChangeEvent -= ScripterChangeFunc;
            CleanScripterRuntime();
        }

        private void CleanScripterRuntime()
        {
            if (_scripterRunTime != null)
            {
                _scripterRunTime.EvalVar -= EvalVar;
            }
        }

        private void SetupScripter()
        {
            // Must be set before the object types and template are added and the script is
            // compiled.
            _scripter.CurrentEngineVersion = 10;

            AddMasterObjectTypesToScripter();
            AddMasterDataTemplate();

            // Ties the profile-defaults object id to its definition association in the scripter.
            _scripter.SetMasterAssociation(9223372036854775806L, SCRIPT_ASSOC_PROFILE_DEF);

            int version;
            string script = _appDoc.GetValbenixItemsScriptOnCurrDoc(10, _scriptType, out version);
            CompileFromCompressedScript(script);
        }

        private void SetupScripterRunTime()
        {
            // The first attempt restores the user defaults stored on the host.
            var err = SetupScripterRunTimeInternal(false);
            if (err.ErrorType != ScripterErrorType.None)
            {
                // if there is an error, try again but this time reset
                err = SetupScripterRunTimeInternal(true);
                if (err.ErrorType != ScripterErrorType.None)
                {
                    ScriptError(err, "SmartScope (User Defaults) failed to start");
                }
            }
        }

        private ScripterError SetupScripterRunTimeInternal(bool resetUserDefaults = false)
        {
            // Detaches EvalVar from any runtime left by an earlier attempt before it is replaced.
            CleanScripterRuntime();

            // A fresh runtime is built on each attempt, so a failed attempt leaves no loaded
            // objects behind.
            _scripterRunTime = new ScripterRuntime(_scripter, 50);
            _scripterRunTime.EvalVar += EvalVar;
            _scripterRunTime.ChangeEvent += ScripterChangeFunc;
            _scripterRunTime.SetFiltersToAutoUncollapse(0);

            _scripterRunTime.ExternalGlobalVars.Reset();

            ScripterRuntimeObject rtObj;
            // Without a shared runtime, the profile defaults come from the host; if the host has
            // none, an empty object is still loaded.
            if (_valbenixItemsScripter == null || _valbenixItemsScripter.ScripterRuntime == null)
            {
                rtObj = new ScripterRuntimeObject(9223372036854775806L, SCRIPT_MT_PROFILE_DEFAULTS);
                rtObj.NoReset = true;

                // load in defaults from host (if they exist)
                string defaults = Host.GetValbenixItemsProfileDefaults(_scriptType, false);
                if (!string.IsNullOrEmpty(defaults))
                {
                    // Profile defaults from the host are stored compressed, while the user
                    // defaults below are deserialized as they are.
                    defaults = DecompressToString(defaults);
                    rtObj.Deserialize(defaults);
                }
                _scripterRunTime.LoadObject(rtObj);
            }
            else
            {
                // If the shared runtime lacks this object, no profile-defaults object is loaded at
                // all.
                if (_valbenixItemsScripter.ScripterRuntime.TryGetObjectInternal(9223372036854775806L, out rtObj))
                {
                    // A serialize and deserialize round trip gives this runtime its own copy, so
                    // edits here do not change the shared runtime's object.
                    string serializedVersion = rtObj.Serialize();
                    rtObj = new ScripterRuntimeObject(9223372036854775806L, SCRIPT_MT_PROFILE_DEFAULTS);
                    rtObj.NoReset = true;
                    rtObj.Deserialize(serializedVersion);

                    _scripterRunTime.LoadObject(rtObj);
                }
            }

            rtObj = new ScripterRuntimeObject(9223372036854775805L, SCRIPT_MT_USER_DEFAULTS);
            rtObj.NoReset = true;
            // Selected so that the display for selected objects shows the user defaults.
            rtObj.Selected = true;

            if (!resetUserDefaults)
            {
                string userDefaultVal = Host.GetValbenixItemsUserDefaults(_scriptType);
                if (!string.IsNullOrEmpty(userDefaultVal))
                {
                    rtObj.Deserialize(userDefaultVal);
                }
            }

            _scripterRunTime.LoadObject(rtObj);

            // Returns the start error to the caller, which decides whether to retry.
            var err = _scripterRunTime.Start(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            return err;
        }
        #endregion

        #region Miscellaneous
        private void SendChangeInfo(ValbenixItemsScripterMessage msg, List<object> data = null)
        {
            ChangeEvent?.Invoke(msg, data);
        }

        private void ScripterChangeFunc(ScripterChangeAction action)
        {
            // Only reset events are acted on; any other change type is ignored.
            switch (action.TypeOfChange)
            {
                case ScripterChangeAction.ChangeType.ResetEvent:
                    {
                        // The list holds the display, false and 0, in the order the UI reads them.
                        SendChangeInfo(ValbenixItemsScripterMessage.ActionDisplayChange, new List<object>() { DisplayForSelectedObjs, false, 0 }); // is false because scripter reset
                        // don't need to prompt for conflict resolution yet, nothing has been selected
                        break;
                    }
            }
        }


        public ScripterRuntimeObject GetUserDefRunTimeObj()
        {
            ScripterRuntimeObject userDefaultObj;
            // Returns null when the runtime holds no user-defaults object.
            if (_scripterRunTime.TryGetObjectInternal(9223372036854775805L, out userDefaultObj))
            {
                return userDefaultObj;
            }
            return null;
        }
        #endregion

        #region Event Handling
        /*********************************************************************
*          Event Handling
**********************************************************************/
        public void HandleValbenixItemsActionChangedEvent(List<object> data)
        {
            // Handled in the base class against this runtime.
            ValbenixItemsActionChangedProcessor(_scripterRunTime, data);
        }

        public void ChangeFilterCollapsed(string filterName, bool collapsed)
        {
            _scripterRunTime.ChangeCollapseForFilter(filterName, collapsed);
        }

        #endregion
    }
}
