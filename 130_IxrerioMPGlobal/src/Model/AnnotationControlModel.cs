/*
 * Keeps the list of currently drawn annotation strokes plus undo and redo stacks of the same
 * stroke objects. Undo and Redo both toggle: they take the top stroke of one stack, remove it if
 * IsDrawn is true or re-add it otherwise, and push it onto the other stack. Because of this, a
 * removal recorded by RemoveAt is undone by re-adding the stroke. Each change to the visible list
 * raises AnnotationAdded or AnnotationRemoved through SysAction.RunAction so a view can mirror it.
 * UndoRedoChanged fires only when CanUndo or CanRedo may have flipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi;

namespace Ixrerio.MP.Global.Model
{
    public class AnnotationControlModel : IModel
    {
        /// <summary>
        /// Visible strokes; outside code reads them only through the read-only Strokes wrapper.
        /// </summary>
        private List<DrawStrokeModel> _strokes = new List<DrawStrokeModel>();
        private List<DrawStrokeModel> _redoStack = new List<DrawStrokeModel>();
        private List<DrawStrokeModel> _undoStack = new List<DrawStrokeModel>();
        
        internal event Action<DrawStrokeModel> AnnotationAdded;
        internal event Action<DrawStrokeModel> AnnotationRemoved;
        internal event Action UndoRedoChanged;
        
        private static void RunOneArgAction<T>(Action<T> action, T arg)
        {
            if (action != null)
            {
                action(arg);
            }
        }
        
        internal IList<DrawStrokeModel> Strokes
        {
            get { return _strokes.AsReadOnly(); }
        }
        
        /// <summary>
        /// Empty redo stack is a no-op. UndoRedoChanged fires when the undo stack just got its
        /// first entry or the redo stack just emptied. With 2 redo entries and 0 undo entries, the
        /// first Redo notifies because the undo count becomes 1, and the second notifies because
        /// the redo count becomes 0.
        /// </summary>
        internal void Redo()
        {
            int redoCount = _redoStack.Count;

            if (redoCount < 1)
            {
                return;
            }

            DrawStrokeModel redoStroke = _redoStack[redoCount - 1];
            _redoStack.RemoveAt(redoCount - 1);

            if (redoStroke.IsDrawn)
            {
                _strokes.Remove(redoStroke);
                redoStroke.IsDrawn = false;

                SysAction.RunAction(AnnotationRemoved, redoStroke);
            }
            else
            {
                _strokes.Add(redoStroke);
                redoStroke.IsDrawn = true;

                SysAction.RunAction(AnnotationAdded, redoStroke);
            }
            _undoStack.Add(redoStroke);

            if (_undoStack.Count == 1 || _redoStack.Count < 1)
            {
                OnUndoRedoChanged();
            }
        }
         
        /// <summary>
        /// The redo count is captured before the push so the notification fires when CanRedo turns
        /// true (it was 0) or when CanUndo turns false.
        /// </summary>
        internal void Undo()
        { 
            int undoCount = _undoStack.Count;
            int orgRedoCount = _redoStack.Count;

            if (undoCount < 1)
            {
                return;
            }

            DrawStrokeModel undoStroke = _undoStack[_undoStack.Count - 1];
            _undoStack.Remove(undoStroke);

            if (undoStroke.IsDrawn)
            {
                _strokes.Remove(undoStroke);
                undoStroke.IsDrawn = false;

                SysAction.RunAction(AnnotationRemoved, undoStroke);
            }
            else
            {
                _strokes.Add(undoStroke);
                undoStroke.IsDrawn = true;

                SysAction.RunAction(AnnotationAdded, undoStroke);
            }

            _redoStack.Add(undoStroke);

            if (orgRedoCount == 0 || _undoStack.Count < 1)
            {
                OnUndoRedoChanged();
            }
        }
        
        internal void Add(DrawStrokeModel stroke)
        {
            Add(stroke, true);
        }
         
        /// <summary>
        /// A stroke whose Annotation object is already shown is ignored. The public Add passes
        /// clearRedo true, so any new stroke discards redo history. Notification happens when the
        /// undo stack first gets an entry or a non-empty redo stack was just cleared.
        /// </summary>
        private void Add(DrawStrokeModel stroke, bool clearRedo)
        {
            if (ContainsAnnotation(stroke))
            {
                return;
            }

            int orgRedoCount = _redoStack.Count;
            stroke.IsDrawn = true;
            _strokes.Add(stroke);

            if (clearRedo)
                _redoStack.Clear();

            _undoStack.Add(stroke);


            SysAction.RunAction(AnnotationAdded, stroke);
            
            if (_undoStack.Count == 1 || ((clearRedo) && orgRedoCount > 0))
            {
                OnUndoRedoChanged();
            }
        }
        
        /// <summary>
        /// An index at or past the end is ignored. The removal is pushed onto the undo stack with
        /// IsDrawn false, so Undo re-adds it. Redo is not cleared and UndoRedoChanged is not raised
        /// here.
        /// </summary>
        internal void RemoveAt(int index)
        {
            if (_strokes.Count > index)
            {
                DrawStrokeModel undoStroke = _strokes[index];
                _strokes.RemoveAt(index);
                undoStroke.IsDrawn = false;
                _undoStack.Add(undoStroke);

                SysAction.RunAction(AnnotationRemoved, undoStroke);
            }
        }
        
        /// <summary>
        /// Finds the first stroke holding this exact Annotation object (reference comparison on
        /// object) and removes it through RemoveAt, so the removal becomes undoable. Does nothing
        /// when no stroke matches.
        /// </summary>
        internal void RemoveStrokeContent(object strokeContent)
        {
            DrawStrokeModel stroke = null;

            foreach (DrawStrokeModel s in _strokes)
            {
                if (s.Annotation == strokeContent)
                {
                    stroke = s;
                    break;
                }
            }

            if (stroke != null)
            {
                RemoveAt(_strokes.IndexOf(stroke));
            }
        }
        
        public bool CanUndo
        {
            get
            {
                return _undoStack.Count > 0;
            }
        }
        
        public bool CanRedo
        {
            get { return _redoStack.Count > 0; }
        }
       
        private void OnUndoRedoChanged()
        {
            if (UndoRedoChanged != null)
            {
                UndoRedoChanged();
            }
        }
        
        private Boolean ContainsAnnotation(DrawStrokeModel stroke)
        {
            foreach (DrawStrokeModel s in _strokes)
            {
                if (stroke.Annotation == s.Annotation)
                {
                    return true;
                }
            }
            return false;
        }

    }
    
    /// <summary>
    /// Annotation defaults to a fresh object, so two strokes created without setting it never match
    /// in ContainsAnnotation. IsDrawn starts true.
    /// </summary>
    class DrawStrokeModel
    {
        public AnnotationDrawType AnnotationType;
        public object Annotation = new object();
        public bool IsDrawn = true;
    }
}
