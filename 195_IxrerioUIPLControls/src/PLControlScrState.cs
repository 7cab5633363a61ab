/*
 * Plain state records with public fields; the derived class adds selected items and a focused
 * item.
 */
namespace Ixrerio.UI.PLControls {
    public class PLScrState {
        public bool RedoPrimary = true;
        public string FocusCtl = null;
        public string RedoKey = null;

        /// <summary>
        /// The copy is shallow, so a clone shares the same SelItms array.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }
    }

    class AllItemsScrState : PLScrState {
        public string[] SelItms = null;
        public string FocusItm = null;

    }
}
