/*
 * Turns typed search text into a jump to a line item by publishing messages. Search validates the
 * text, then resolves the lin id and grouping id through the helper. It sends a GoToGroupMessage
 * carrying an action that, when invoked, marshals onto the dispatcher and sends GoToItemMessage,
 * then a shortcut or Enter-pressed message. The messenger is fetched once in the constructor.
 */
using System;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EW.Menu.Estimate;
using Ixrerio.MP.Low.Data;

namespace Ixrerio.MP.EWD.Model
{

    public class LinItemSearchUtility : ILineItemSearch
    {
        private readonly ILinItemSearchHelper _linItemSearchHelper;
        
        private GalaSoft.MvvmLight.Messaging.Messenger Messenger { get; }

        public LinItemSearchUtility(ILinItemSearchHelper searchHelper)
        {
            _linItemSearchHelper = searchHelper;
            Messenger = _linItemSearchHelper.GetMessenger();
        }



        public void Search(string searchText, bool keepFocus = true)
        {
            int parsedVal;
            if(!Validate(searchText, out parsedVal))
            {
                return;
            }

            var linId = _linItemSearchHelper.GetLinIdFromItem(parsedVal);

            // The grouping id is looked up from the lin id, not from the parsed line number
            // itself.
            SendMessage(new GoToGroupMessage(_linItemSearchHelper.GetGroupingIdForItem(linId), parsedVal,
                new Action(() =>
                {
                    _linItemSearchHelper.InvokeOnDispatcher(() =>
                    {
                        SendMessage(new GoToItemMessage(parsedVal));

                        if (keepFocus)
                        {
                            SendMessage(new GoToShortcutMessage());
                        }
                        else
                        {
                            SendMessage(new GoToEnterPressedMessage());
                        }
                    });
                })
            ));
        }

        public virtual void SendMessage<TMessage>(TMessage message)
        {
            Messenger.Send(message);
        }



        public bool Validate(string searchText, out int parsedVal)
        {
            if(!int.TryParse(searchText, out parsedVal)
               || parsedVal < 0
               || (parsedVal.ToString() != searchText)
               || (!_linItemSearchHelper.IsValidLineNumber(parsedVal)))
            {
                return false;
            }

            return true;
        }

        public GalaSoft.MvvmLight.Messaging.Messenger GetMessenger()
        {
            return Messenger;
        }

    }

}
