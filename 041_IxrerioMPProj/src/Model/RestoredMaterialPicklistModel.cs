namespace Ixrerio.MP.Proj.Model
{
    using System.Collections.Generic;
    using Core.Sys;
    using Ixrerio.MP.Proj.Presenter;

    /// <summary>
    /// Restored Material Picklist Model.
    /// </summary>
    public class RestoredMaterialPicklistModel : IModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RestoredMaterialPicklistModel"/> class.
        /// </summary>
        /// <param name="amtQty">The amt qty.</param>
        public RestoredMaterialPicklistModel(double amtQty)
        {
            // The item model must exist before InitializeParentItem runs, because the parent
            // presenter is built from it.
            this.InitSubModels(amtQty);
            this.ItemPresenterList = new List<RestoredMaterialPicklistItemPresenter>();
            this.InitializeParentItem();
        }

        /// <summary>
        /// Gets the item model.
        /// </summary>
        /// <value>The item model.</value>
        public RestoredMaterialPicklistItemModel ItemModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the parent item presenter.
        /// </summary>
        /// <value>The parent item presenter.</value>
        internal RestoredMaterialPicklistItemPresenter ParentItemPresenter { get; private set; }

        /// <summary>
        /// Gets the item presenter list.
        /// </summary>
        /// <value>The item presenter list.</value>
        internal List<RestoredMaterialPicklistItemPresenter> ItemPresenterList { get; private set; }

        /// <summary>
        /// Initializes the parent item.
        /// </summary>
        private void InitializeParentItem()
        {
            this.ParentItemPresenter = new RestoredMaterialPicklistItemPresenter(this.ItemModel);

            // The parent presenter is the first entry in the list and is the same object as
            // ParentItemPresenter.
            this.ItemPresenterList.Add(this.ParentItemPresenter);
        }

        /// <summary>
        /// Initializes the sub models.
        /// </summary>
        /// <param name="amtQty">The amt qty.</param>
        private void InitSubModels(double amtQty)
        {
            this.ItemModel = new RestoredMaterialPicklistItemModel(amtQty);
        }
    }
}
