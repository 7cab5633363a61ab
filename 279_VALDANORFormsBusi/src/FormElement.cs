using Claims.Services.FormBuilder.Data;
using System.Collections.Generic;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.FormActions.Models;

namespace VALDANOR.Forms.Busi
{
    public abstract class FormElement
    {
        /// <summary>
        /// The parent form element; if no parent
        /// then returns null
        /// </summary>
        public abstract FormElement Parent { get; }

        /// <summary>
        /// The parent Form element; if this itself 
        /// is the form, then returns this
        /// </summary>
        public virtual Form Root { get { return Parent?.Root; } }

        /// <summary>
        /// The validation errors for the element
        /// </summary>
        public abstract List<ValidationError> ValidationErrors { get; }

        /// <summary>
        /// Convenience at the element level to see if we are read only
        /// </summary>
        public bool IsReadOnlyForm { get { return Root?.IsReadOnly ?? false; } }

        /// <summary>
        /// Convenience at the element level to see if we are completed
        /// </summary>
        public bool IsCompletedForm { get { return Root?.IsCompleted ?? false; } }

        /// <summary>
        /// Notify everyone about changes to our element
        /// </summary>
        /// <param name="event">The change event being sent out</param>
        protected virtual void NotifyFormElementChanged(FormChangeEvent @event)
        {
            // Events bubble up the Parent chain until an element overrides this, which Form does;
            // an element with no parent drops the event.
            Parent?.NotifyFormElementChanged(@event);
        }
    }
}
