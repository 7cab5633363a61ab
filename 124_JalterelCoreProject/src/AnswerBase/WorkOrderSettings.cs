/*
 * Holds four work-order print options: category notes, room notes, hiding prices and showing the
 * client. Each is false until set. Nothing here ties the options together or checks them against
 * each other.
 */
namespace Jalterel.Core.Project.AnswerBase
{
    internal class WorkOrderSettings
    {
        private bool _printCatNotes;
        private bool _printRoomNotes;
        private bool _noPrices;
        private bool _showClient;
        
        public bool PrintCatNotes
        {
            get{ return _printCatNotes;}
            set{ _printCatNotes = value;}
        }

        public bool PrintRoomNotes
        {
            get{ return _printRoomNotes;}
            set{ _printRoomNotes = value;}
        }

        public bool NoPrices
        {
            get{ return _noPrices;}
            set{ _noPrices = value;}
        }

        public bool ShowClient
        {
            get{ return _showClient;}
            set{ _showClient = value;}
        }
    }
}
