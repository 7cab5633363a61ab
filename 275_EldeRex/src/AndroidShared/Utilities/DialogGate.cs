/*
 * Throttles repeated dialogs by message text through one shared instance. A message must be
 * registered first; each OKToDisplay call then uses up its ticket, returning true once and false
 * until a three-second background delay restores it. Null, empty or unregistered messages are
 * never allowed. Example: after RegisterDialogMessage("Offline"), OKToDisplay("Offline") returns
 * true, a second call one second later returns false, and a call after the delay returns true
 * again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Java.Lang;

namespace EldeRex.AndroidShared.Utilities
{
    public class DialogGate : Java.Lang.Object
    {
        private const int MILLISECONDS_BETWEEN_DUPLICATE_DIALOGS = 3000;
        /// <summary>
        /// Maps each registered message to whether it holds a ticket; true means the next
        /// OKToDisplay may show it.
        /// </summary>
        private Dictionary<string, bool> _ticketData = new Dictionary<string, bool>();
        private object _padlock = new object();

        private DialogGate() { }

        /// <summary>
        /// Adding is idempotent: a message already present keeps its current ticket state.
        /// </summary>
        public void RegisterDialogMessage(string message)
        {
            if (message != null && message.Length > 0)
            {
                lock (_registrationLock)
                {
                    if (!_ticketData.ContainsKey(message))
                    {
                        _ticketData.Add(message, true);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the message in the map but gives back its ticket at once, so it may show again
        /// without waiting for the delay; unknown messages are ignored.
        /// </summary>
        public void UnregisterDialogMessage(string message)
        {
            if (message != null && message.Length > 0)
            {
                lock (_registrationLock)
                {
                    if (_ticketData.ContainsKey(message))
                    {
                        _ticketData[message] = true;
                    }
                }
            }
        }

        public bool OKToDisplay(string message)
        {
            bool ok = false;

            if (string.IsNullOrEmpty(message))
            {
                return ok;
            }

            ok = MessageTicketAcquired(message);

            return ok;
        }

        private bool MessageTicketAcquired(string message)
        {
            bool ok = false;

            lock (_padlock)
            {
                bool hasTicket;
                _ticketData.TryGetValue(message, out hasTicket);

                if (hasTicket)
                {
                    //return that the message is ok to display
                    ok = true;

                    //message no longer has a ticket to display, so return false next time the method is called
                    _ticketData[message] = false;

                    //start ticket timer until message ticket should no longer be defined
                    SpawnTicketTimer(message);
                }
            }

            return ok;
        }

        /// <summary>
        /// The caller does not wait for this; after the delay, the message's ticket is set back to
        /// true.
        /// </summary>
        private async void SpawnTicketTimer(string msg)
        {
            string message = msg;
            await Task.Delay(MILLISECONDS_BETWEEN_DUPLICATE_DIALOGS);
            _ticketData[message] = true;
        }

        private static object _registrationLock = new object();

        private static DialogGate _instance;
        public static DialogGate Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DialogGate();
                }

                return _instance;
            }
        }
    }

}
