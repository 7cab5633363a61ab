using Shared.Data;

namespace Ixdalor.Helpers.SketchHelpers
{
    /// <summary>
    /// Provides Sketch Group (Sketch item description 'super items') methods to clients,
    /// such as deleting and duplicating a group.
    /// </summary>
    public interface ISketchGroupHelper
    {
        /// <summary>
        /// Deletes the given group from the sketch.
        /// 
        /// Do not use this method to delete imported groups, it will throw an exception.
        /// Instead, you should delete imported groups from Item Details.
        /// </summary>
        /// <param name="group"></param>
        void DeleteGroup(ItemsGroup group);
        /// <summary>
        /// This method duplicates a sketch group.
        ///  --You need to do load,action,save manually (e.g. enclose in a transaction)
        ///  --Do not call generalize lists, that will be called automatically by the methods this calls
        ///  
        ///  Do not use this method to duplicate imported groups, it will throw an exception.
        ///  Instead, you should duplicate the item(s) in the imported group from Item Details.
        /// </summary>
        /// <param name="group"></param>
        void DuplicateGroup(ItemsGroup group);
    }
}
