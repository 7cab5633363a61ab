/*
 * Dialog window for a vendor request presenter. Initialization hooks the presenter's save-failure
 * event, and in vendor test mode also its request-location query, and closing the window unhooks
 * them. While saving or creating requests, the content is swapped for a centered status text sized
 * to the original request content. A failed save shows an error and swaps the request content
 * back. Test mode uses a small Windows Forms prompt to ask for the import and export file paths.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.VendorExport;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using static Ixrerio.Busi.VendorExchange.VendorImport;
using Core.Data;
using Ixrerio.Busi;
using System.Windows.Forms;

namespace Ixrerio.UI.Proj.VendorExport
{
    public partial class VendorRequestView : VendorRequestViewWrapper
    {
        #region -- Construction --

        public VendorRequestView()
        {
            InitializeComponent();

            // Keeps the original content, the element named Wanda, so SwapContent can restore it
            // after a status text has been shown.
            _requestContent = Wanda;
        }
        #endregion -- Construction --

        #region -- public Methods --

        protected override void OnInitialize( VendorRequestPresenter presenter )
        {
            base.OnInitialize( presenter );

            // The location handler is hooked only in test mode, and GetRequestLocation checks the
            // same flag again.
            if( DebugMode.ShowVendorTestOptions )
            {
                _presenter.GetRequestLocation += GetRequestLocation;
            }

            _presenter.SaveFailed += OnSaveFailed;

            // The window registers this handler itself, so OnWindowClosed can detach the presenter
            // handlers and then itself.
            Closed += OnWindowClosed;
        }
        #endregion -- public Methods --

        #region -- Private Methods --

        void OnWindowClosed( object sender , System.EventArgs e )
        {
            if( _presenter != null )
            {
                // Removing a handler that test mode never added has no effect.
                _presenter.GetRequestLocation -= GetRequestLocation;
            }

            _presenter.SaveFailed -= OnSaveFailed;

            Closed -= OnWindowClosed;
        }
        private void OnCancelClick( object sender , RoutedEventArgs e )
        {
            Close();
        }

        /// <summary>
        /// After the error, the request content replaces any saving status text that is still
        /// showing.
        /// </summary>
        private void OnSaveFailed()
        {
            MessageBoxNew.Show( MessageType.Error , RS.REQUEST_NOT_SENT_BECAUSE_SAVE_FAILED , new MessageBoxInfo()
            {
                Owner = this
            } );

            SwapContent( _requestContent );
        }

        /// <summary>
        /// Only the saving and creating-requests states change the content; any other state leaves
        /// the current content in place.
        /// </summary>
        private void OnStateChanged( string state )
        {
            if( state == RS.SAVING )
            {
                _stateContent = new TextBlock()
                {
                    Text = state ,
                    TextAlignment = TextAlignment.Center ,
                    FontSize = 14 ,
                    Margin = new Thickness( 0 , 30 , 0 , 0 )
                };
                SwapContent( _stateContent );
            }
            else if( state == RS.CREATING_REQUESTS )
            {
                _stateContent = new TextBlock()
                {
                    Text = state ,
                    TextAlignment = TextAlignment.Center ,
                    FontSize = 14 ,
                    Margin = new Thickness( 0 , 30 , 0 , 0 )
                };
                SwapContent( _stateContent );
            }
        }

        /// <summary>
        /// The request content's laid-out size is captured once, on the first swap made while it is
        /// still showing. Replacement content gets that width, and that height minus its vertical
        /// margins: with a height of 300 and a status text's top margin of 30, the text is set to
        /// 270.
        /// </summary>
        private void SwapContent( FrameworkElement content )
        {
            if( _requestContentWidth == 0 && Content == _requestContent )
            {
                _requestContentWidth = _requestContent.ActualWidth;
                _requestContentHeight = _requestContent.ActualHeight;
            }

            if( content != _requestContent )
            {
                content.Width = _requestContentWidth;
                content.Height = _requestContentHeight - content.Margin.Top - content.Margin.Bottom;
            }

            Content = content;
        }

        /// <summary>
        /// Test import: builds an EDPL from the estimate data, opening a PriceList only when the
        /// estimate names one, then imports an XML file whose path the user confirms.
        /// </summary>
        private void OnTestClick( object sender , RoutedEventArgs e )
        {
            var data = _presenter.EstData;

            string plPath = data.EstimateDoc.Prm.PriceList;
            Ixrerio.Busi.PL.PriceList priceListBase = null;
            if( !string.IsNullOrEmpty( plPath ) )
            {
                priceListBase = new PriceList( Ixrerio.Busi.EDPL.EDPL.OpenPL( data , false ) );
            }

            EDPL pl = new EDPL( data , priceListBase );

            string path = @"C:\vendor-xml-files\Test Files\RequestSchema_example.xml";
            path = ShowPrompt( "Please enter the location of the xml file." , "XML Import" , path );

            // The status starts with a missing-file error and is replaced only when the file
            // exists and loads, so a bad path or a failed load reports that error.
            ImportVendorStatus status = new ImportVendorStatus();
            status.Errors.Add( "File Doesn't Exist" );
            if( File.Exists( path ) )
            {
                var disNotify = new VendorExchangeDoc();
                if( disNotify.Load( path , false ) )
                {
                    status = DiscountableImporter.ImportXml( new Busi.VendorExchangeData( pl , disNotify , path , new string[] {
                        path
                    } ) );
                }
            }

            // Errors and warnings are shown only when the status is not None, and ImportFinished
            // is called in either case.
            if( status.Status != ImportVendorErrorStatus.None )
            {
                ShowStatus( status );
            }

            _presenter.ImportFinished();
        }

        /// <summary>
        /// Returns an empty string outside test mode; in test mode it proposes a file in a fixed
        /// folder, named after the request and ending in _Request.xml.
        /// </summary>
        private string GetRequestLocation( string name )
        {
            if( DebugMode.ShowVendorTestOptions )
            {
                string file = @"C:\VendorRequests\" + name + "_Request.xml";
                return ShowPrompt( "Please enter the location you want to export the results to." , "XML Export" , file );
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a modal Windows Forms dialog with a label, a text box prefilled with sDefault and
        /// an Ok button that also acts as the accept button, so Enter closes it. The text box
        /// contents are returned however the dialog is closed, so callers never get a cancel
        /// signal.
        /// </summary>
        private string ShowPrompt( string text , string caption , string sDefault )
        {
            Form prompt = new Form()
            {
                Width = 500 ,
                Height = 150 ,
                Text = caption ,
                StartPosition = FormStartPosition.CenterScreen
            };
            System.Windows.Forms.Label textLabel = new System.Windows.Forms.Label()
            {
                Left = 50 ,
                Top = 20 ,
                Width = 400 ,
                Text = text
            };
            System.Windows.Forms.TextBox input = new System.Windows.Forms.TextBox()
            {
                Left = 50 ,
                Top = 50 ,
                Width = 400 ,
                Text = sDefault
            };
            System.Windows.Forms.Button confirmation = new System.Windows.Forms.Button()
            {
                Text = "Ok" ,
                Left = 350 ,
                Width = 100 ,
                Top = 70
            };

            // It is declared as null first, so the lambda can refer to itself and unsubscribe
            // after closing the form.
            EventHandler ehExitOnClick = null;
            ehExitOnClick += ( sender , e ) =>
            {
                prompt.Close();
                confirmation.Click -= ehExitOnClick;
            };

            confirmation.Click += ehExitOnClick;

            prompt.Controls.Add( input );
            prompt.Controls.Add( confirmation );
            prompt.Controls.Add( textLabel );
            prompt.AcceptButton = confirmation;

            prompt.ShowDialog();
            return input.Text;
        }

        /// <summary>
        /// Lists the errors and then the warnings, each under its own heading; when both lists are
        /// empty the text is empty and no message box appears.
        /// </summary>
        private static void ShowStatus( ImportVendorStatus status )
        {
            StringBuilder str = new StringBuilder();
            if( status.Errors.Count > 0 )
            {
                str.AppendLine( "Errors:" );
                AddStrings( status.Errors , str );
            }

            if( status.Warnings.Count > 0 )
            {
                str.AppendLine( "Warnings:" );
                AddStrings( status.Warnings , str );
            }

            string s = str.ToString();
            if( !string.IsNullOrEmpty( s ) )
            {
                MessageBoxNew.Show( Core.Sys.Windows.MessageType.Error , s );
            }
        }

        private static void AddStrings( System.Collections.Generic.IEnumerable<string> strings , StringBuilder str )
        {
            foreach( string s in strings )
            {
                str.AppendLine( s );
            }
        }

        #endregion -- Private Methods --

        #region -- Implementation --

        /// <summary>
        /// The width and height stay 0 until SwapContent first records the request content's size.
        /// </summary>
        private FrameworkElement _requestContent;
        private double _requestContentWidth = 0;
        private double _requestContentHeight = 0;

        private FrameworkElement _stateContent = null;

        #endregion -- Implementation --
    }

    /// <summary>
    /// Non-generic base that closes WindowBase over the request presenter and model types, so the
    /// partial VendorRequestView has a concrete base class.
    /// </summary>
    public class VendorRequestViewWrapper : WindowBase<VendorRequestPresenter , Ixrerio.MP.Proj.Model.VendorExport.VendorRequestModel>
    {
        #region -- Construction --

        public VendorRequestViewWrapper()
        {

        }
        #endregion -- Construction --
    }
}
