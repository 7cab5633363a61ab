/*
 * Wraps a SmartListPresenter for choosing a saved tag filter. Cancel closes the dialog with
 * DialogAccepted false. OK fetches the selected row's tag filter user data asynchronously, loads
 * it into a TagFilterCollectionDoc, stores the resulting filters in the model and closes with
 * DialogAccepted true.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Print.Model;
using Core.Sys;

namespace Ixrerio.MP.Print.Presenter
{
   /// <summary>
   /// This class houses tag filter data that has been loaded from the userTable.
   /// </summary>
   public class TagFilterSLPresenter : PresenterDialog<TagFilterSLModel>
   {
      internal string Title { get; set; }
      public SmartListPresenter SLPresenter { get; set; }
      public IXm8State State { get { return _model.State; } }

      public string UserCode { get { return _model.UserCode; } }
      public IUserData TagList { get { return _model.TagList; } set { _model.TagList = value; } }

      public TagFilterCollection Filters { get { return _model.Filters; } set { _model.Filters = value; } }
      public string Code { get { return _model.Code; } }
      public string Desc { get { return _model.Desc; } }

      public TagFilterSLPresenter(Model.TagFilterSLModel model)
         : base(model)
      {
         _model = model;
         SLPresenter = new SmartListPresenter(model, false);
         SLPresenter.OkButtonClick += OkButtonClick;
         SLPresenter.CancelButtonClick += CancelButtonClick;
      }

      public override void Initialized()
      {

      }


      public TagFilterRow SelectedTag
      {
         get { return _model.SelectedRow; }
      }

      void CancelButtonClick(object sender, EventArgs e)
      {
         SLPresenter.CancelButtonClick-=CancelButtonClick;
         CloseSmartList(false);
      }

      /// <summary>
      /// DialogAccepted is set before CloseWindow so whoever handles the close reads the final
      /// result.
      /// </summary>
      private void CloseSmartList(bool result)
      {
         //This value is used to figure out if the dialog was accepted or not.
         _model.DialogAccepted = result;
         CloseWindow();
      }


      void OkButtonClick(object sender, EventArgs e)
      {
         // The handler detaches itself before the asynchronous fetch, so a second OK click does
         // not start another request.
         SLPresenter.OkButtonClick-=OkButtonClick;
         TagList.GetAsync(UserCode, UserDataType.TagFilterData,
                 _model.SelectedRow.Code,
                  OkButtonClickFinish);

      }

      private void OkButtonClickFinish([NotNull] UserDataObject userData)
      {
         // When the fetch reports failure, Filters is left unchanged and the dialog stays open.
         if (!userData.Result)
            return;

         var tagFilterCollectionDoc = new TagFilterCollectionDoc();
         tagFilterCollectionDoc.Load(userData.Doc, true);
         Filters = tagFilterCollectionDoc.TagFilters;
         CloseSmartList(true);
      }
      
   }
}
