using Core.MP.Model;
using Core.MP.ViewModel;
using Jalterel.Core.Report;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Print.Model;

namespace Ixrerio.MP.Print.Presenter {
    /// <summary>
    /// Defines the tabs held by the File Sharing Purchase order window
    /// </summary>
    public enum SFPurchaseOrderTab { AdminInfo, Items }

    /// <summary>
    /// One tab of the purchase order window, as defined by SFPurchaseOrderTab.
    /// </summary>
    public interface ISFPurchaseOrderTabPresenter {
        /// <summary>
        /// The tab this presenter represents
        /// </summary>
        SFPurchaseOrderTab Tab { get; }
        /// <summary>
        /// The value displayed in the header content
        /// </summary>
        string HeaderContent { get; }

        }
    }
