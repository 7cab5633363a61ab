/*
 * Holds the values for adding a schedule template: the session state fixed at construction, a
 * template name and description that are never read back as null, and a result flag. Its only
 * logic is that the two text getters replace null with an empty string.
 */
namespace Ixrerio.MP.ProjMan.Model
{
    using Core.Interface.ITables;
    using Core.Sys;

    using Ixrerio.Interface.ITables;

    public class AddScheduleTemplateModel : IModel
    {
        //
        //// Backing Members
        //
        [NotNull] private IXm8State _xm8State;
        [NotNull] private string _templateName;
        [NotNull] private string _templateDescription;
        private bool _dialogResult;

        /// <summary>
        /// The state is the only constructor input. The name and description start unset and are
        /// filled in through their setters.
        /// </summary>
        public AddScheduleTemplateModel(
            [NotNull] IXm8State xm8State)
        {
            this.Xm8State = xm8State;
        }

        /// <summary>
        ///     Gets or sets the Ixrerio state.
        /// </summary>
        [NotNull]
        public IXm8State Xm8State
        {
            get
            {
                return this._xm8State;
            }

            // The setter is private, so the state cannot change after construction.
            private set
            {
                this._xm8State = value;
            }
        }

        /// <summary>
        ///     Gets or sets the template name.
        /// </summary>
        [NotNull]
        public string TemplateName
        {
            get
            {
                // A null name, whether never set or assigned null, is stored as an empty string on
                // first read. So setting TemplateName to null and then reading it returns "".
                if (this._templateName == null)
                {
                    this._templateName = "";
                }

                return this._templateName;
            }

            set
            {
                this._templateName = value;
            }
        }

        /// <summary>
        ///     Gets or sets the template description.
        /// </summary>
        [NotNull]
        public string TemplateDescription
        {
            get
            {
                // This uses the same lazy default as TemplateName.
                if (this._templateDescription == null)
                {
                    this._templateDescription = string.Empty;
                }

                return this._templateDescription;
            }

            set
            {
                this._templateDescription = value;
            }
        }

        /// <summary>
        /// The flag is false until something sets it.
        /// </summary>
        public bool DialogResult
        {
            get
            {
                return this._dialogResult;
            }

            set
            {
                this._dialogResult = value;
            }
        }
    }
}
