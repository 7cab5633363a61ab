/*
 * Fills the category list for the notes page from the work order's estimate attributes, turning
 * each category's code and description into display text with the connected estimate's translator.
 * The other properties carry the selected category and the notes editor's RTF text and enabled
 * state.
 */
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;

namespace Ixrerio.MP.WorkOrder.Model
{
public class NotesModel : WorkOrderDataModel
{
  public NotesModel (WorkOrderData data)
    : base (data)
  {
    CategoryList = new ObservableCollection<CategoryItem>();
    LoadCatData();
  }


  private void LoadCatData ()
  {
    CategoryList.Clear();
    WorkOrderCatsDoc catsDoc;
    // With AllGrouping off, only the categories matching the marked grouping are kept, via
    // GetFilteredCategories; otherwise every category in the estimate attributes is listed.
    if (!Data.WorkOrderInfo.EstAttributes.AllGrouping)
      catsDoc = Data.GetFilteredCategories (
        new GroupMarks (Data.WorkOrderInfo.EstAttributes.MarkedGrouping));
    else
      catsDoc = Data.WorkOrderInfo.EstAttributes.Categories;
    Translator translator = Data.ConnectedEDPL.Translator;
    foreach (WorkOrderCatDoc catDoc in catsDoc) {
      CategoryItem item = new CategoryItem {
        Code = translator.CatCodeToDisplay (catDoc.Code),
        Description = translator.CatDescToDisplay (catDoc.Code, catDoc.Desc)
      };
      CategoryList.Add (item);
    }
  }


#region Properties

  public ObservableCollection<CategoryItem> CategoryList { get; set; }
  public CategoryItem SelectedCategory { get; set; }
  public WorkOrderCatDoc CurrentCatDoc { get; set; }
  public string RtfCategoryContent { get; set; }
  public string RtfRoomNotesContent { get; set; }
  public bool RtfEditorEnabled { get; set; }

#endregion
}

}
