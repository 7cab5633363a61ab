using System.Collections.Generic;
using System.Text;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    /// <summary>
    /// An undo manager that does nothing (No OPeration). Instead of storing undos, it just stores document instances.
    /// </summary>
    class NoOpUndos
    {
        #region Data

        /// <summary>
        /// Top of the stack is the most recent snapshot; it holds at most MAX_UNDOS entries.
        /// </summary>
        private Stack<ISketchXMLDocument> _undos;
        private const int MAX_UNDOS = 5;

        #endregion


        #region Construction

        /// <summary>
        /// Initializes all internal variables to their default values.
        /// </summary>
        public NoOpUndos()
        {
            _undos = new Stack<ISketchXMLDocument>(MAX_UNDOS);
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Adds an undo.
        /// </summary>
        /// <param name="newDoc">The newly changed document to be added as an undo so it can later be restored.</param>
        public void AddUndo(ISketchXMLDocument newDoc)
        {
            // When full, the oldest snapshot is dropped so the newest can be pushed; e.g. with 5
            // held, the 4 newest are kept and the bottom one is discarded.
            if (_undos.Count == MAX_UNDOS)
            {
                // remove bottom element
                var docs = new ISketchXMLDocument[MAX_UNDOS - 1];
                // Filling from the back keeps the newest at the end of the array, and the Stack
                // constructor pushes in array order, so it ends up on top again.
                for (int i = docs.Length - 1; i >= 0; --i)
                    docs[i] = _undos.Pop();

                // This final pop removes the oldest snapshot, which is left alone at the bottom.
                _undos.Pop();
                _undos = new Stack<ISketchXMLDocument>(docs);
            }

            _undos.Push(newDoc);
        }

        /// <summary>
        /// Gets the next available document instance.
        /// </summary>
        /// <returns>The next available document instance as a byte[].</returns>
        public byte[] GetUndoInstance()
        {
            byte[] result = null;
            if (IsUndoAvailable())
            {
                // Peek leaves the snapshot in place; PopUndo removes it separately.
                ISketchXMLDocument doc = _undos.Peek();
                // Returns null when empty; otherwise the document's XML encoded as UTF-8 bytes.
                result = Encoding.UTF8.GetBytes(doc.OuterXml);
            }

            return result;
        }

        /// <summary>
        /// Clears all undos from the undo manager.
        /// </summary>
        public void ClearUndos()
        {
            _undos.Clear();
        }

        /// <summary>
        /// Checks to see if the undo manager has an undo.
        /// </summary>
        /// <returns>True if an undo is available; false otherwise.</returns>
        public bool IsUndoAvailable()
        {
            return _undos.Count > 0;
        }

        /// <summary>
        /// If an undo is available, undo the last change.
        /// </summary>
        /// <returns>True if an undo was available to pop and was popped; false otherwise.</returns>
        public bool PopUndo()
        {
            bool undone = IsUndoAvailable();
            if (undone) _undos.Pop();

            return undone;
        }

        #endregion
    }
}
