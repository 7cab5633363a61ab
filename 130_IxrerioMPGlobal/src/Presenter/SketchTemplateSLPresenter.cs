/*
 * Lists sketch templates in a smart list and loads the chosen template's document when OK is
 * pressed. The constructor adds the columns, hooks OK and starts an asynchronous load whose
 * callback fills the rows. When FilterSystem is set, system templates are left out.
 */
namespace Ixrerio.MP.Global.Presenter
{
   using System;
   using Core.MP.Model;
   using Core.MP.Presenter;
   using Core.Sys;
   using Core.Sys.ScaledXML;
   using Ixrerio.Data.SmartListRows;
   using Ixrerio.Interface.ITables;
   using Ixrerio.MP.Global.Model;
   using Ixrerio.Data.Res;

   public class SketchTemplateSLPresenter : Presenter<SketchTemplateSLModel>, IDataSelectionProvider
   {
      [NotNull]
      public SmartListPresenter SLPresenter { get; set; }

      [NotNull]
      private IXm8State Xm8State { get { return _model.Xm8State; } }

      public bool FilterSystem 
      {
         get { return _model.FilterSystem; }
      }

      public string SketchTemplateCode
      {
         set
         {
            _model.SketchTemplateCode = value;
         }

         get { return _model.SketchTemplateCode; }
      }

      public Document SKetchTemplateDoc
      {
         set
         {
            _model.SKetchTemplateDoc = value;
         }

         get { return _model.SKetchTemplateDoc; }
      }

      public SketchTemplateSLPresenter([NotNull] SketchTemplateSLModel model)
         : base(model)
      {
         SLPresenter = new SmartListPresenter(model, false);
         InitializeSmartList();
      }

      public override void Initialized()
      {
      }

      public void InitializeSmartList()
      {
         SLPresenter.ColumnsList.Add(new SmartListColumn("Name", RS.GLOBAL_SKETCH_TEMPLATE, typeof(String), false, false, false, true, true, false));
         SLPresenter.ColumnsList.Add(new SmartListColumn("System", RS.GLOBAL_SYSTEM, typeof(Boolean), false, false, false, false, false, true));

         SLPresenter.OkButtonClick += OKButtonClick;

         LoadSLData();
      }


      public void LoadSLData()
      {
         // LoadSLDataCont runs as the callback once the selection items arrive.
         Xm8State.Xm8Tables.SketchTemplate.GetSelectionItemsAsync((items) => { LoadSLDataCont(items); });
      }

      public void LoadSLDataCont(System.Collections.Generic.List<Ixrerio.Interface.ITables.SketchTemplateSelectionItem> items)
      {
         // Old rows are cleared first; a null item list leaves the list empty and WaitingForData
         // unchanged.
         SLPresenter.ListData.Clear();
         if (items == null)
         {
            return;
         }

         foreach (var item in items)
         {
            if (FilterSystem && item.IsSystem)
            {
               continue;
            }
            var row = new SketchTemplateSLRow(item.Name, item.IsSystem);
            SLPresenter.ListData.Add(row);
         }
         // Cleared only after all rows have been added.
         _model.WaitingForData = false;
      }

      /// <summary>
      /// Detaches the OK handler that InitializeSmartList attached.
      /// </summary>
      public void CleanUp()
      {
         SLPresenter.OkButtonClick -= OKButtonClick;
      }

      private void OKButtonClick(object sender, EventArgs e)
      {
         // The first value of the first selected key is used as the template name. With no
         // selection, the code and document are reset to empty.
         if (SLPresenter.SelectedKeys.Count > 0)
         {
            var keyValues = SLPresenter.SelectedKeys[0];
            var name = keyValues[0].ToString();
            bool objFound;
            Core.Sys.XactDoc xDoc;
            // This is a synchronous fetch; OKButtonCont checks only whether a document came back.
            Xm8State.Xm8Tables.SketchTemplate.Get(name, out objFound, out xDoc);

            OKButtonCont(name, xDoc);
            return;
         }

         SketchTemplateCode = "";
         SKetchTemplateDoc = new Document();
      }

      private void OKButtonCont(string name, XactDoc xDoc)
      {
         // A missing document resets the code to "" and the document to a new empty Document.
         if (xDoc != null)
         {
            SKetchTemplateDoc = xDoc.GetDOM();
            SketchTemplateCode = name;
            return;
         }
         SketchTemplateCode = "";
         SKetchTemplateDoc = new Document();
      }

      public System.Collections.Generic.IEnumerable<object> GetSelectedItems()
      {
         var selectedRows = new System.Collections.Generic.List<object>();
         if (_model.GetSelectedRows != null)
         {
            // The model's row delegate is called only when it is set; otherwise an empty array is
            // returned.
            selectedRows.AddRange(_model.GetSelectedRows());
         }
         return selectedRows.ToArray();
      }
   }
}
