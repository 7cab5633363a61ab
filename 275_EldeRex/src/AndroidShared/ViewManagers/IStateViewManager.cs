/*
 * Describes a manager for one screen section that owns a list of states, handles their field
 * events, saves them, clears errors, and reacts to broadcasts and activity results;
 * ViewManagerType names the sections.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewManagers
{
    public enum ViewManagerType
    {
        Insured,
        Dates,
        Personnel,
        Loss,
        Coverage,
        Pricing,
        AddOns,
        TypeOfEstimate,
        CDM,
        Required
    }

    public interface IStateViewManager : IFieldStateEventListener
    {
        void Init();
        void SetContextProvider(IContextProvider contextProvider);
        bool ManagesField(string id);
        IList<IState> States { get; }
        /// <summary>
        /// Both are settable Action callbacks: UpdateState takes a string, and UpdateStates takes
        /// nothing.
        /// </summary>
        Action UpdateStates { get; set; }
        Action<string> UpdateState { get; set; }
        void Save();
        bool HandleBroadcastReceived(Intent intent);
        /// <summary>
        /// Like the broadcast handler, this returns a bool to its caller.
        /// </summary>
        bool HandleActivityResult(int requestCode, int resultCode, Intent data);
        void ClearErrors();
    }
}
