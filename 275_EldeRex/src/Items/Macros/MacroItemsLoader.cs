/*
 * Loads the detail model for one macro off the UI thread, identified by its code and a user-macro
 * flag. Starting the loader always forces a load. The background step looks up the macro document
 * through the current project's macro list and returns null when none is found. Otherwise it
 * builds a detail model, copies the flag into it and wraps it in JavaObject, because
 * LoadInBackground must return a Java.Lang.Object.
 */
using Android.Content;
using Android.Support.V4.Content;
using System;
using EldeRex.AndroidShared.Utilities;
using Shared.Project.Macros;

namespace EldeRex.Items.Macros
{
    class MacroItemsLoader : AsyncTaskLoader
    {
        readonly string _macroCode;
        readonly bool _isUserMacro;

        public MacroItemsLoader(Context context, string macroCode, bool isUserMacro) : base(context)
        {
            _macroCode = macroCode;
            _isUserMacro = isUserMacro;
        }

        protected override void OnStartLoading()
        {
            ForceLoad();
        }

        public override Java.Lang.Object LoadInBackground()
        {
            var macroDoc = AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory.CreateMacroListModel().GetMacroDoc(_macroCode,_isUserMacro);

            if (macroDoc == null)
            {
                return null;
            }

            MacroDetailModel result = AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory.CreateMacroDetailModel(macroDoc);
            result.IsUserMacro = _isUserMacro;
            return new JavaObject<MacroDetailModel>(result);
        }
    }
}
