/*
 * Records one undoable edit as a pair of document views and keeps recent edits in a fixed-size
 * ring buffer. An UndoAction stores the view before and after a change at a data path. Which of
 * the two views is null decides whether the edit reads as an add, modify, delete or unknown, and
 * that in turn drives the text, data type and key it reports. LimitedStack holds UndoAction items
 * in an array of fixed capacity, tracking the oldest slot and the top slot. Once the array is
 * full, each push overwrites the oldest item instead of growing; Pop and Peek read the top, and
 * ToArray lists items from oldest to newest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.Busi.PLData
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class UndoAction
    {
        // actions possible
        public enum Actions
        {
            Add = 0,
            Modify = 1,
            Delete = 2,
            Unknown = 3
        }

        [NotNull]
        public PL_DataPath _dataPath;
        /// <summary>
        /// _afterView starts null in the constructor, and while it stays null the action reads as a
        /// Delete, or as Unknown if _beforeView is also null.
        /// </summary>
        internal DocView _beforeView;
        internal DocView _afterView;
        /// <summary>
        /// Field names that ToString and BriefDescription list, in order, only for a Modify action.
        /// </summary>
        public List<string> _changedFields = new List<string>();
        readonly object _extraData;
        readonly long _group;


        internal UndoAction([NotNull]PL_DataPath dataPath, DocView beforeView, object extraData, long group)
        {
            _dataPath = dataPath;
            _beforeView = beforeView;
            _afterView = null;
            _extraData = extraData;
            _group = group;
        }

        /// <summary>
        /// Returns null when there is no before view; otherwise the view is written to an XML byte
        /// buffer and parsed into a new Document.
        /// </summary>
        public Document BeforeXml()
        {
            Document result = null;
            if (_beforeView != null)
            {
                result = new Document();
                byte[] xmlBuffer;
                _beforeView.XmlString(out xmlBuffer);
                result.ReadFromBuffer(xmlBuffer);
            }

            return result;
        }

        /// <summary>
        /// Same round trip as BeforeXml, applied to the after view; null when there is none.
        /// </summary>
        public Document AfterXml()
        {
            Document result = null;
            if (_afterView != null)
            {
                result = new Document();
                byte[] xmlBuffer;
                _afterView.XmlString(out xmlBuffer);
                result.ReadFromBuffer(xmlBuffer);
            }

            return result;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder(64);
            text.Append(_dataPath + " ");
            // Action ensures the view read in each case is non-null: Add implies an after view,
            // while Modify and Delete imply a before view.
            switch (Action)
            {
                case Actions.Add:
                    text.Append(RS.PLD_UNDO_ADD(_afterView.DeepCopy ? RS.PLD_DEEP : RS.PLD_SHALLOW, DataType));
                    break;
                case Actions.Modify:
                    text.Append(RS.PLD_UNDO_MOD(_beforeView.DeepCopy ? RS.PLD_DEEP : RS.PLD_SHALLOW));
                    text.AppendFormat(" ");
                    // Joins the changed fields with bare commas, so fields Name and Qty append
                    // "Name,Qty", followed by the closing parenthesis.
                    for (int i = 0; i < _changedFields.Count; i++)
                    {
                        text.AppendFormat("{0}", _changedFields[i]);
                        if (i < _changedFields.Count - 1)
                            text.AppendFormat(",");
                    }
                    text.AppendFormat(")");
                    break;
                case Actions.Delete:
                    text.Append(RS.PLD_UNDO_DEL(_beforeView.DeepCopy ? RS.PLD_DEEP : RS.PLD_SHALLOW));
                    break;
                case Actions.Unknown:
                    text.Append("(???)");
                    break;
            }

            return text.ToString();
        }

        public string BriefDescription()
        {
            StringBuilder text = new StringBuilder(64);
            switch (Action)
            {
                case Actions.Add:
                    text.Append(RS.PLD_DESC_ADD(DataType, Key));
                    break;
                case Actions.Modify:
                    text.Append(RS.PLD_DESC_MOD(DataType, Key));
                    text.AppendFormat(" ");
                    // Here fields are separated by a comma and a space, as in "Name, Qty", and no
                    // closing parenthesis follows.
                    for (int i = 0; i < _changedFields.Count; i++)
                    {
                        text.AppendFormat("{0}", _changedFields[i]);
                        if (i < _changedFields.Count - 1)
                            text.AppendFormat(", ");
                    }
                    break;
                case Actions.Delete:
                    text.Append(RS.PLD_DESC_DEL(DataType, Key));
                    break;
                case Actions.Unknown:
                    text.Append("???");
                    break;
            }

            return text.ToString();
        }

        public object ExtraData
        {
            get { return _extraData; }
        }

        public long Group
        {
            get { return _group; }
        }

        public Actions Action
        {
            get
            {
                // Decided only by which views are null: before only is Delete, after only is Add,
                // both is Modify, and neither is Unknown.
                if (_beforeView == null)
                    return _afterView == null ? Actions.Unknown : Actions.Add;
                else
                    return _afterView == null ? Actions.Delete : Actions.Modify;
            }
        }

        public PLDataType DataType
        {
            get
            {
                // The before view wins when both exist, and Unknown is returned when neither does.
                PLDataType result = PLDataType.Unknown;
                if (_beforeView != null)
                    result = _beforeView.Type;
                else if (_afterView != null)
                    result = _afterView.Type;

                return result;
            }
        }

        public string Key
        {
            get
            {
                // Empty string when neither view exists; otherwise the before view's key takes
                // precedence.
                string result = "";
                if (_beforeView != null)
                    result = _beforeView.Key();
                else if (_afterView != null)
                    result = _afterView.Key();

                return result;
            }
        }

        public DocView BeforeView
        {
            get { return _beforeView; }
        }

        public DocView AfterView
        {
            get { return _afterView; }
        }

        public PL_DataPath DataPath
        {
            get { return _dataPath; }
        }
    }

    /// <summary>
    /// Fixed-capacity stack kept as a ring buffer: _firstIndex is the oldest slot and _currentIndex
    /// the top, and both are -1 when empty.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    internal class LimitedStack
    {
        readonly int _maxItems;
        readonly UndoAction[] _array;

        int _firstIndex = -1;
        int _currentIndex = -1;

        /// <summary>
        /// maxItems must be at least one, since Push writes to slot zero of an array of that size.
        /// </summary>
        internal LimitedStack(int maxItems)
        {
            _maxItems = maxItems;
            _array = new UndoAction[maxItems];
        }

        void IncrementFirstIndex()
        {
            _firstIndex += 1;
            if (_firstIndex >= _maxItems)
                _firstIndex = 0;
        }

        internal void Push(UndoAction item)
        {
            // if stack was empty reset
            if (_firstIndex == -1)
            {
                _firstIndex = 0;
            }
            // otherwise, if the wrapped stack is full,
            // the bottom item is dropped
            else if (_currentIndex == _firstIndex - 1)
            {
                IncrementFirstIndex();
            }

            // With maxItems 3 holding A, B, C (first 0, current 2), pushing D wraps current to 0,
            // meets first and moves first to 1, so A is overwritten. Pushing E then hits the
            // earlier check, because current 0 equals first minus one, and first moves to 2 before
            // slot 1 is written.
            _currentIndex += 1;

            if (_currentIndex >= _maxItems)
            {
                _currentIndex = 0;

                // if we already are full, we loose the true bottom of the stack
                if (_currentIndex == _firstIndex)
                    IncrementFirstIndex();
            }

            _array[_currentIndex] = item;
        }

        internal UndoAction Pop()
        {
            if (_currentIndex < 0)
                return null;

            UndoAction result = _array[_currentIndex];
            // Clearing the slot drops the array's reference to the popped action.
            _array[_currentIndex] = null;

            // Popping the last remaining item resets both indexes to -1 through Clear; otherwise
            // the top moves down, wrapping from slot 0 to the last slot.
            if (_currentIndex == _firstIndex)
               Clear();
            else
            {
                _currentIndex -= 1;
                if (_currentIndex < 0)
                    _currentIndex = _maxItems - 1;
            }

            return result;
        }

        /// <summary>
        /// Returns the top without removing it, or null when the stack is empty.
        /// </summary>
        internal object Peek()
        {
            if (_currentIndex < 0)
                return null;
            else
                return _array[_currentIndex];
        }

        internal object[] ToArray()
        {
            // The two loops read from _firstIndex to the array end, then from slot 0, and stop at
            // count. With first 2, current 0 and capacity 3, this yields slots 2 then 0.
            int count = Count;

            object[] resultArray = new object[count];
            int resultArrayIndex = 0;

            // we copy item by item cognizing possible overflow
            // from oldest (bottom-most) to newest (top-most)
            if (count > 0)
            {
                // copy the first occurrence to the last
                for (int i = _firstIndex; i < _maxItems; i++)
                {
                    if (resultArrayIndex >= count)
                        break;

                    resultArray[resultArrayIndex++] = _array[i];
                }

                // then the second occurrence to the _firstIndex
                for (int i = 0; i < _firstIndex; i++)
                {
                    if (resultArrayIndex >= count)
                        break;

                    resultArray[resultArrayIndex++] = _array[i];
                }
            }

            return resultArray;
        }

        internal void Clear()
        {
            _currentIndex = -1;
            _firstIndex = -1;

            // Nulls every slot, not only the occupied ones, so no old action stays referenced.
            for (int i = 0; i < _maxItems; i++)
                _array[i] = null;
        }

        // count all stack items from a give index, including holes
        int CountSince(int index)
        {
            int result = 0;

            if (_currentIndex != -1)
            {
                // Distance from index up to the top, inclusive, wrapping at most once. With
                // capacity 3, index 2 and top 1, this gives 3 - 2 + 2 = 3.
                if (_currentIndex >= index)
                    result = _currentIndex - index + 1;
                else
                    result = _maxItems - index + (_currentIndex + 1);
            }

            return result;
        }

        internal int Count
        {
            // Zero when empty, because CountSince returns 0 while _currentIndex is -1.
            get { return CountSince(_firstIndex); }
        }

    }
}
