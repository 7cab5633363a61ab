/*
 * Chains keyboard text fields inside a view group so the input method's Next action moves focus to
 * the following field and the last field of each run shows Done. A depth-first walk over visible,
 * enabled children registers this object as editor-action listener on each keyboard field. It also
 * records a map from each field's id to the next field's id. On every layout change of the parent,
 * old registrations are removed and the map is rebuilt, so fields that appear or become enabled
 * join the chain. Every editor action is then passed to the optional outer listener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using EldeRex.AndroidShared.Controls;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.Utilities
{
    public class TextEditorActionHelper : Object,
        VelroFenEditTextEditorActionListener,
        View.IOnLayoutChangeListener
    {
        private ViewGroup _parentViewGroup;
        /// <summary>
        /// Keyed by view id, so fields must have distinct ids; a repeated id keeps only the last
        /// mapping written.
        /// </summary>
        private Dictionary<int, int> _nextMap;
        /// <summary>
        /// Kept so ClearListeners can unregister exactly the fields that were registered.
        /// </summary>
        private List<VelroFenEditText> _listeningEditTexts;
        private readonly VelroFenEditTextEditorActionListener _listener;

        public TextEditorActionHelper(ViewGroup parentViewGroup, VelroFenEditTextEditorActionListener listener = null)
        {
            _parentViewGroup = parentViewGroup;
            // This registration keeps the chain current after layout changes; Dispose removes it.
            _parentViewGroup.AddOnLayoutChangeListener(this);
            _listener = listener;

            _nextMap = new Dictionary<int, int>();
            _listeningEditTexts = new List<VelroFenEditText>();

            BuildMapAndSetListeners();
        }

        private void BuildMapAndSetListeners()
        {
            var newNextMap = new Dictionary<int, int>();
            var newEditTexts = new List<VelroFenEditText>();
            VelroFenEditText previousEditText = null;

            // previousEditText is passed by ref through nested groups, so a field in one sub-group
            // can chain to the next field in a sibling group.
            ProcessViewGroupChildren(_parentViewGroup, newNextMap, newEditTexts, ref previousEditText);

            // The last keyboard field found gets Done.
            previousEditText?.SetImeOptions(ImeAction.Done);

            // The collections are swapped in only after a complete walk.
            _nextMap = newNextMap;
            _listeningEditTexts = newEditTexts;
        }

        private void ProcessViewGroupChildren(ViewGroup parent, Dictionary<int,int> map, List<VelroFenEditText> listeningEditTexts, ref VelroFenEditText previousEditText)
        {
            int childCount = parent.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                var child = parent.GetChildAt(i);
                // Hidden or disabled views and everything under them are skipped without ending
                // the run. For example, with fields A, hidden B and C, Next on A goes to C.
                if (child.IsShown && child.Enabled)
                {
                    var control = child as IDataEntryType;
                    if (control != null)
                    {
                        if (control.DataEntryType == DataEntryType.Keyboard)
                        {
                            (control as VelroFenEditText)?.AddOnEditorActionListener(this);
                            // A keyboard-type control that is not a VelroFenEditText is added as
                            // null and ends the run, since previousEditText becomes null.
                            listeningEditTexts.Add(control as VelroFenEditText);
                            if (previousEditText != null)
                            {
                                previousEditText.SetImeOptions(ImeAction.Next);
                                // A field that is not an VelroFenEditText maps to id 0.
                                map[previousEditText.GetId()] = (control as VelroFenEditText)?.GetId()??0;
                            }
                            previousEditText = control as VelroFenEditText;
                        }
                        else if (control.DataEntryType == DataEntryType.Compound && child is ViewGroup)
                        {
                            ProcessViewGroupChildren(child as ViewGroup, map, listeningEditTexts, ref previousEditText);
                        }
                        else
                        {
                            // Any other data-entry type ends the run: the preceding field gets
                            // Done, and the next keyboard field starts a new chain.
                            previousEditText?.SetImeOptions(ImeAction.Done);
                            previousEditText = null;
                        }
                    }
                    else if (child is ViewGroup)
                    {
                         ProcessViewGroupChildren(child as ViewGroup, map, listeningEditTexts, ref previousEditText);
                    }
                }
            }
        }

        public void ClearListeners()
        {
            foreach (var editText in _listeningEditTexts)
            {
                editText?.RemoveOnEditorActionListener(this);
            }
        }

        #region VelroFenEditTextEditorActionListener
        public void OnEditorAction(VelroFenEditText sender, ImeAction actionId)
        {
            if (actionId == ImeAction.Next)
            {
                // A sender with no entry, such as the last field of a run, gets no focus move
                // here.
                if (_nextMap.TryGetValue(sender.GetId(), out int nextId))
                {
                    _parentViewGroup.FindViewById(nextId)?.RequestFocus();
                }
            }
            else if (actionId == ImeAction.Done)
            {
                // The keyboard is hidden here only when the sender is an XactEditText.
                var senderAsXactEditText = sender as XactEditText;            
                if (senderAsXactEditText?.Context?.GetSystemService(Context.InputMethodService) is InputMethodManager inputManager)
                {
                    inputManager.HideSoftInputFromWindow(senderAsXactEditText.WindowToken, HideSoftInputFlags.None);
                }
            }

            // The outer listener sees every action, after the handling above.
            _listener?.OnEditorAction(sender, actionId);
        }
        #endregion

        #region IOnLayoutChangeListener
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            // Registrations from the previous pass are removed first, so no field keeps one from a
            // layout that has since changed.
            ClearListeners();
            BuildMapAndSetListeners();        
        }
        #endregion

        /// <summary>
        /// This method hides the base Dispose with new, so only calls made through a
        /// TextEditorActionHelper reference run this cleanup.
        /// </summary>
        public new void Dispose()
        {
            ClearListeners();
            _parentViewGroup.RemoveOnLayoutChangeListener(this);
            _parentViewGroup = null;
            base.Dispose();
        }
    }
}
