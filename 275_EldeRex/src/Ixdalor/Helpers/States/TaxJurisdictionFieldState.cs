using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
    /// <summary>
    /// Represents the appearance and value of an Tax Jurisdiction field.
    /// </summary>
    public class TaxJurisdictionFieldState : BaseFieldState<string>
    {
        /// <summary>
        /// Initializes an instance of the <see cref="TaxJurisdictionFieldState" /> class.
        /// </summary>
        /// <param name="id">Id of the field.</param>
        /// <param name="requiredField">Required field flag of the field.</param>
        public TaxJurisdictionFieldState (string id, RequiredField requiredField = RequiredField.NOT_REQUIRED) : base (id, StateType.TaxJurisdiction, requiredField)
        {
        }
    }
}
