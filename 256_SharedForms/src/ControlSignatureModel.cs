/*
 * Stores a signature's bytes as a Base64 string on the field.
 */
using System;
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlSignatureModel : ControlBaseModel, IFormControlSignatureModel
    {
        private SignatureField _signatureControl;

        public ControlSignatureModel([NotNull] SignatureField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData)
        {
            _signatureControl = control;
        }

        public byte[] Answer
        {
            // An empty field reads as null rather than an empty array.
            get { return _signatureControl.HasValue ? Convert.FromBase64String(_signatureControl.Value) : null; }
            // Assigning null is ignored, so an existing signature cannot be cleared through this
            // setter.
            set { if (value != null) _signatureControl.Value = Convert.ToBase64String(value); }
        }
    }
}
