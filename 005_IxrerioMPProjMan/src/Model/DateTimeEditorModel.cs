namespace Ixrerio.MP.ProjMan.Model
{
    using System;

    using Core.Sys;
    using Interface.ITables;
    using Presenter;

    /// <summary>
    ///     Container class for data used by DateTimeEditorModel.
    /// </summary>
    public class DateTimeEditorModel : ResourcesBaseModel
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DateTimeEditorModel"/> class.
        /// </summary>
        /// <param name="xm8State">
        ///     The Ixrerio state.
        /// </param>
        /// <param name="timeSpan">
        ///     The time span.
        /// </param>
        /// <param name="mode">
        ///     The mode.
        /// </param>
        /// <param name="start">
        ///     The start.
        /// </param>
        /// <param name="other">
        ///     The other.
        /// </param>
        /// <param name="current">
        ///     The current.
        /// </param>
        /// <param name="isReadOnly">
        /// The is read only.
        /// </param>
        public DateTimeEditorModel(
            [NotNull] IXm8State xm8State,
            TimeSpan timeSpan,
            DateTimeMode mode,
            [NotNull] XWDateTime start,
            [NotNull] XWDateTime other,
            [NotNull] XWDateTime current,
            bool isReadOnly)
        {
            // DateEditorDate and DateEditorTime are not set here; they keep their defaults until
            // the editor assigns them.
            this.Xm8State = xm8State;
            this.EditorTimeSpan = timeSpan;
            this.EditorDateTimeMode = mode;
            this.StartDateTime = start;
            this.OtherDateTime = other;
            this.CurrentDateTime = current;
            // ReadOnly is inherited from ResourcesBaseModel and keeps the editor from changing the
            // values.
            this.ReadOnly = isReadOnly;
        }

        private DateTime _dateEditorDate;
        [NotNull] private XWDateTime _dateEditorTime;

        /// <summary>
        ///     Gets or sets the date editor date.
        /// </summary>
        public DateTime DateEditorDate
        {
            get
            {
                return this._dateEditorDate;
            }

            set
            {
                this._dateEditorDate = value;
            }
        }

        /// <summary>
        ///     Gets or sets the date editor time.
        /// </summary>
        public XWDateTime DateEditorTime
        {
            get
            {
                return this._dateEditorTime;
            }

            set
            {
                this._dateEditorTime = value;
            }
        }

        /// <summary>
        /// Start and Other bound an interval, and Current is the value being edited within it.
        /// </summary>
        [NotNull] private XWDateTime _startDateTime;
        [NotNull] private XWDateTime _otherDateTime;
        [NotNull] private XWDateTime _currentDateTime;

        /// <summary>
        ///     The XWDateTime that is part of an interval, other/current being the other part.
        /// </summary>
        public XWDateTime StartDateTime
        {
            get
            {
                return this._startDateTime;
            }

            set
            {
                this._startDateTime = value;
            }
        }
        
        /// <summary>
        ///     The XWDateTime that is part of an interval, other/current being the other part.
        /// </summary>
        public XWDateTime OtherDateTime
        {
            get
            {
                return this._otherDateTime;
            }

            set
            {
                this._otherDateTime = value;
            }
        }
            
        /// <summary>
        ///     The currently selected XWDateTime.
        /// </summary>
        public XWDateTime CurrentDateTime
        {
            get
            {
                return this._currentDateTime;
            }

            set
            {
                this._currentDateTime = value;
            }
        }
        
        /// <summary>
        ///     The time span used by the editor.
        /// </summary>
        private TimeSpan _editorTimeSpan;
        public TimeSpan EditorTimeSpan
        {
            get
            {
                return this._editorTimeSpan;
            }

            set
            {
                this._editorTimeSpan = value;
            }
        }
        
        /// <summary>
        ///     A mode that tells the editor code what type of operation is desired.
        /// </summary>
        private DateTimeMode _editorDateTimeMode;
        /// <summary>
        /// Determines which kind of date or time edit the editor performs.
        /// </summary>
        public DateTimeMode EditorDateTimeMode
        {
            get
            {
                return this._editorDateTimeMode;
            }

            set
            {
                this._editorDateTimeMode = value;
            }
        }

    }
}
