/*
 * Wraps a collection with undo and redo. Add, Remove, AddRange and ClearAll change the collection,
 * push a record onto the undo stack and clear the redo history. Undo reverses the top record and
 * moves it to the redo stack, and Redo reapplies the record and moves it back. Changes made
 * directly through CurrentDataCollection are not recorded.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi
{
    public class ListUndoManager<T>
    {
        //included for people using this to add max number of undo/redos (probably pros/cons to doing so)
        public const int MAX_UNDOS = 10;
        public const int MAX_REDOS = 10;

        public ICollection<T> CurrentDataCollection { get; set; }

        /// <summary>
        /// These counts move in step with the two stacks, and CanUndo and CanRedo read them.
        /// </summary>
        private int _undoCount = 0;
        private int _redoCount = 0;      

        private Stack<UndoInstance> _undoStack = new Stack<UndoInstance>();
        private Stack<UndoInstance> _redoStack = new Stack<UndoInstance>();

        private enum UndoOperation
        {
            Add,
            Remove,
            ClearCollection,
            AddCollection
        }

        /// <summary>
        /// One recorded operation. Single-item operations use Data, and collection operations use
        /// DataCollection with Data left at default(T).
        /// </summary>
        private class UndoInstance
        {
            public UndoInstance(UndoOperation operation, T data)
            {
                Operation = operation;
                Data = data;
                DataCollection = null;
            }

            public UndoInstance(UndoOperation operation, [NotNull]IEnumerable<T> dataCollection)
            {
                Operation = operation;
                Data = default(T);
                // Takes a copy so the record survives later changes to the source. ClearAll relies
                // on this, because the collection it snapshots is emptied right after the snapshot
                // is taken.
                DataCollection = new List<T>(dataCollection);
            }

            public UndoOperation Operation { get; private set; }
            public T Data { get; private set; }
            public IList<T> DataCollection { get; private set; }
        }

        public ListUndoManager([NotNull]ICollection<T> collection)
        {
            CurrentDataCollection = collection;
        }

        /// <summary>
        /// Returns the undone record's Data. That is default(T) for collection operations and also
        /// when there is nothing to undo.
        /// </summary>
        public T Undo()
        {
            if (!CanUndo)
                return default(T);

            var undoInstance = _undoStack.Peek();

            switch (undoInstance.Operation)
            {
                case UndoOperation.Add:
                    CurrentDataCollection.Remove(undoInstance.Data);
                    break;
                case UndoOperation.Remove:
                    CurrentDataCollection.Add(undoInstance.Data);
                    break;
                // Restores the cleared items in snapshot order. For example, undoing a clear of
                // [a, b] into an empty collection gives [a, b].
                case UndoOperation.ClearCollection:
                    foreach (var item in undoInstance.DataCollection)
                        CurrentDataCollection.Add(item);
                    break;
                case UndoOperation.AddCollection:
                    // Undoing an AddCollection removes just the added range.
                    foreach (var item in undoInstance.DataCollection)
                        CurrentDataCollection.Remove(item);
                    break;                   
            }

            // The record is popped only after it has been applied, then moved onto the redo stack.
            _undoStack.Pop();
            _undoCount--;
            _redoStack.Push(undoInstance);
            _redoCount++;
            return undoInstance.Data;
        }

        public void Redo()
        {
            if (!CanRedo)
                return;

            var redoInstance = _redoStack.Peek();

            switch (redoInstance.Operation)
            {
                case UndoOperation.Add:
                    CurrentDataCollection.Add(redoInstance.Data);
                    break;
                case UndoOperation.Remove:
                    CurrentDataCollection.Remove(redoInstance.Data);
                    break;
                case UndoOperation.ClearCollection:
                    // Redoing a clear empties the whole current collection, not only the items in
                    // the snapshot.
                    CurrentDataCollection.Clear();
                    break;
                case UndoOperation.AddCollection:
                    foreach (var item in redoInstance.DataCollection)
                        CurrentDataCollection.Add(item);
                    break;
                default:
                    return;
            }

            _redoStack.Pop();
            _redoCount--;
            _undoStack.Push(redoInstance);
            _undoCount++;
        }

        public void ClearAll()
        {
            // The record is taken before Clear so that its copy still holds the contents.
            AddNewOperation(UndoOperation.ClearCollection, CurrentDataCollection);
            CurrentDataCollection.Clear();
        }

        public void AddRange([NotNull]ICollection<T> range)
        {
            AddNewOperation(UndoOperation.AddCollection, range);
            
            foreach (var item in range)
                CurrentDataCollection.Add(item);
        }

        public void Add(T data)
        {
             // Remove records the operation whether or not data was present, so undoing it always
             // adds data back.
             CurrentDataCollection.Add(data);
             AddNewOperation(UndoOperation.Add, data);
        }

        public void Remove(T data)
        {
            CurrentDataCollection.Remove(data);
            AddNewOperation(UndoOperation.Remove, data);
        }

        public bool CanUndo
        {
            get { return (_undoCount > 0);}
        }

        public bool CanRedo
        {
            get { return (_redoCount > 0); }
        }

        /// <summary>
        /// Any new operation discards the redo history, so Redo is only possible right after an
        /// Undo.
        /// </summary>
        private void AddNewOperation(UndoOperation operation, T data)
        {
            _redoStack.Clear();
            _redoCount = 0;
            _undoStack.Push(new UndoInstance(operation,data));
            _undoCount++;
        }

        private void AddNewOperation(UndoOperation operation, [NotNull]ICollection<T> data)
        {
            _redoStack.Clear();
            _redoCount = 0;
            _undoStack.Push(new UndoInstance(operation, data));
            _undoCount++;
        }
    }
}
