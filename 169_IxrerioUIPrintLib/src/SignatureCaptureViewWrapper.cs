using Ixrerio.MP.Print.Presenter;
using Core.UI;
using Ixrerio.MP.Print.Model;
namespace Ixrerio.UI.PrintLib {
    /// <summary>
    /// Xaml C# Wrapper
    /// </summary>
    public class SignatureCaptureViewWrapper:WindowBase<InsuredSignatureCaptureDialogPresenter, InsuredSignatureCaptureModel> {
        /// <summary>
        /// Constructor
        /// </summary>
        public SignatureCaptureViewWrapper() {
            
        }
    }
}
