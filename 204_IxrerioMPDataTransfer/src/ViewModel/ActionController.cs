/*
 * A radio-button choice that pairs its label text with the transfer action it stands for.
 */
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public class ActionController : RadioButtonController
    {
        public ActionController(string text, XfrAction xfrAction) : base(text)
        {
            XfrAction = xfrAction;
        }

        public XfrAction XfrAction { get; private set; }
    }
}
