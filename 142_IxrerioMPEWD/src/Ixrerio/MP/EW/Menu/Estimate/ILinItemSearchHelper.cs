/*
 * Supplies line-number lookups, validation, dispatcher invocation and the messenger that
 * LinItemSearchUtility uses for its searches.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

namespace Ixrerio.MP.EW.Menu.Estimate
{
    public interface ILinItemSearchHelper
    {
        int GetGroupingIdForItem(int lineNumber);

        int GetLinIdFromItem(int lineNumber);

        bool IsValidLineNumber(int lineNumber);

        void InvokeOnDispatcher(Action actionToInvoke);

        Messenger GetMessenger();

    }

}
