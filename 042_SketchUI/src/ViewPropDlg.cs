/*
 * Property dialog for one view, reached through an ID path whose last entry names the view.
 * Initialize resolves that object first, because the pages it creates next read it back through
 * GetObj and GetDocument. A view always gets the General page and, unless it is a camera view, the
 * Legend page as well; both go into _propPages in that order. Validation and exit are passed to
 * the pages in that same order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Sketch.Busi;
using Sketch.Interface;

using Telerik.Windows.Controls;
using Sketch.Data.Res;
using Sketch.Sys;
namespace Sketch.UI
{
    public class ViewPropDlg : BasePropDlg
    {
        Document _pDoc;
        ViewGenPage _pageGen;
        ViewLegendPage _pageLegend;
        bool _useMetric;

        //property page object
        List<Object> _propPages;
        /// <summary>
        /// Path of IDs to the edited object; only its last ID is used for the lookup.
        /// </summary>
        IDs _pObjPath;
        Base _pObject;
        RadTabItem _tpLegend;
        RadTabItem _tpGeneral; 

        public ViewPropDlg()
        {
            InitializeComponent();
            this.Width = 460;

        }

        /// <summary>
        /// dialog initializer
        /// </summary>
        public void Initialize(IDs path, Document doc, bool hideRoofAnnotations, bool outsidbrimeRel)
        {

            _pDoc = doc;
            _pObject = null;
            _pObjPath = path;

            _propPages = new List<object>();
            _tpLegend = new RadTabItem();
            _tpLegend.Header = RC.GetStr("LEGEND");
            _tpGeneral = new RadTabItem(); 
            _tpGeneral.Header = RC.GetStr("GENERAL");
            _tabControl.Items.Add(_tpGeneral);
            _tabControl.Items.Add(_tpLegend);
            _tabControl.Width = 430;
            // Read once here and handed to the General page.
            _useMetric = doc.Host.HasFeature(ClientFeature.Metric);


            // will init obj pointers
            UpdateObjRefs();

            // preload the first page
            Base pObj = GetObj();

            // If the path does not lead to a view, no pages are made and both tabs stay empty;
            // this also needs GetByID to have found an object.
            if (!pObj.IsA(TypeID.SView))
            {
                return;
            }

            _pageGen = new ViewGenPage();
            // The two flags from the caller go only to the General page.
            _pageGen.Initialize(this, hideRoofAnnotations, _useMetric, outsidbrimeRel);
            _pageGen.Margin = new Thickness(8, 10, 0, 0);
            _tpGeneral.Content = (BasePropPage)_pageGen;
            _pageGen.VerticalAlignment = VerticalAlignment.Top;
            
            _propPages.Add(_pageGen);
            _tabControl.SelectedItem = _tpGeneral;

            // Camera views get no Legend page and lose its tab, so _propPages then holds only the
            // General page.
            _pageLegend = null;
            if (((View)pObj).Type != View.ViewType.Camera)
            {
                _pageLegend = new ViewLegendPage();
                _pageLegend.Initialize(this);
                _pageLegend.Margin = new Thickness(8, 10, 0, 0);
                _pageLegend.VerticalAlignment = VerticalAlignment.Top;
                _tpLegend.Content = (BasePropPage)_pageLegend;
                _propPages.Add(_pageLegend);
            }
            else
            {
                _tabControl.Items.Remove(_tpLegend);
            }

            this.Title = RC.GetStr("VIEW_PROPERTIES");

            Thickness margins = _okBtn.Margin;
            _okBtn.Margin = margins;

            margins = _cancelBtn.Margin;
            _cancelBtn.Margin = margins;

        }

        //obj access funcs
        public Document GetDocument()
        {
            return _pDoc;
        }

        public Base GetObj()
        {
            return _pObject;
        }

        //force update pointers of all display objects owned by this dialog
        private void UpdateObjRefs()
        {
            // the view object pointer
            // The path ends with the view's own ID (Document.GetByID finds an object by its ID).
            _pObject = _pObjPath.Count > 0 ? GetDocument().GetByID<Base>((SktID)_pObjPath[_pObjPath.Count - 1]) : null;
        }

        /// <summary>
        /// Stops at the first page that fails, so later pages are not checked; complain is passed
        /// through unchanged.
        /// </summary>
        protected override bool FormValidate(bool complain)
        {

            for (int i = 0; i < _propPages.Count; i++)
            {
                if (!((BasePropPage)_propPages[i]).FormValidate(complain))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Every page gets the same commit flag; on false the Legend page puts the compass rotation
        /// back.
        /// </summary>
        protected override void FormExit(bool commit)
        {

            for (int i = 0; i < _propPages.Count; i++)
            {
                ((BasePropPage)_propPages[i]).FormExit(commit);
            }

        }


        /// <summary>
        /// Opening the Legend tab redraws the compass from the document's current rotation.
        /// </summary>
        protected override void _tabControl_SelectionChanged(object sender, RoutedEventArgs e)
        {

            if (_tabControl.SelectedItem.Equals(_tpGeneral))
            {
                _pageGen.SetFocusToFirstField();
            }
            else if (_tabControl.SelectedItem.Equals(_tpLegend))
            {
                _pageLegend.UpdateImage();
            }
        }
    }
}
