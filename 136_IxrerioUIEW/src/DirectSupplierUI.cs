/*
 * Builds a small window that submits the estimate's components to a supplier address and shows
 * what came back. The constructor fills the window with a status line, a scrolling message area, a
 * hidden resend button and two links, and it wires the resend command. Nothing is sent until
 * CreateAndSendRequest is called. The response arrives on a background callback and is passed
 * through the window's dispatcher, so OnWebResponseReceived updates the shared text blocks on the
 * UI thread.
 */
using System;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Core.Busi;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using static Core.Sys.FunctionalExtensions;
using static Core.Sys.HttpUtils;
using static Core.Sys.Result<Core.Sys.Windows.RelayCommand>;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.UI.EW
{
	public class DirectSupplierUI
	{
		/// <summary>
		/// The url and the encoded payload are read again each time a request is sent, including on
		/// resend.
		/// </summary>
		private UrlWithData _submitUrlWithData;
		private string _loginUrl;
		private string _aboutUrl;

		/// <summary>
		/// Handed to the request builder as a function, so the JSON is not produced here.
		/// </summary>
		private readonly Func<string> _getComponentsJSON;
		private readonly System.Windows.Threading.Dispatcher _dispatcher;

		private TextBlock _statusBlock = new TextBlock { Text = RS.DIRECT_SUPPLIER_WAIT };
		private TextBlock _messageBlock = new TextBlock { TextWrapping = TextWrapping.Wrap };
		/// <summary>
		/// Long messages scroll vertically inside a 48-high area, and horizontal overflow is hidden
		/// because the message block wraps.
		/// </summary>
		private ScrollViewer _messageBlockScroller = new ScrollViewer
		{
			MaxWidth = 500,
			MaxHeight = 48,
			VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
			HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden
		};
		private TextBlock _fluffBlock = new TextBlock { Text = RS.DIRECT_SUPPLIER_VALUE_PROP };
		/// <summary>
		/// Only made visible after a response that is not an HTTP 200.
		/// </summary>
		private Button _resendButton = new Button { Content = RS.XC_UI_MSG_SL_RESEND, Visibility = Visibility.Collapsed, Margin = new Thickness(5, 0, 0, 0) };

		private UIWindowBase _theWindow;

		public DirectSupplierUI(UIWindowBase window, Func<string> getComponentsJSON, string loginUrl, UrlWithData submitUrlWithData, string aboutUrl)
		{
			// Only this argument is checked here; a null window throws on the next line when its
			// Dispatcher is read.
			if (getComponentsJSON == null)
				throw new ArgumentNullException();
			_getComponentsJSON = getComponentsJSON;
			_dispatcher = window.Dispatcher;
			_theWindow = window;
			_theWindow.MinHeight = 175;

			this._loginUrl = loginUrl;
			this._submitUrlWithData = submitUrlWithData;
			this._aboutUrl = aboutUrl;

			_theWindow.Content = MakeContent();

			// With MaxWidth 500 this gives a width of 490, so wrapped text fits inside the
			// scroller.
			_messageBlock.Width = _messageBlockScroller.MaxWidth - 10;
			ConfigureResendCommand();
		}

		private void ConfigureResendCommand()
		{
			// The wait text is restored and the old message is cleared before resending, so a
			// stale result does not stay on screen.
			_resendButton.Command = new RelayCommand(() =>
			{
				this._statusBlock.Text = RS.DIRECT_SUPPLIER_WAIT;
				this._messageBlock.Text = "";
				CreateAndSendRequest();
			});
		}

		private StackPanel MakeContent()
		{
			// The window shows, from top to bottom: the status row, the login link, the value text
			// and the learn-more link.
			return new StackPanel { Margin = new Thickness(10) }
			       .Tee(AddRequestStatusContent)
			       .Tee(AddLoginLink)
			       .Tee(panel => panel.Children.Add(_fluffBlock))
			       .Tee(AddLearnMoreLink);
		}

		private void AddRequestStatusContent(StackPanel panel)
		{
			_messageBlockScroller.Content = _messageBlock;
			new StackPanel { Orientation = Orientation.Horizontal }
				.Tee(childPanel => childPanel.Children.Add(_statusBlock))
				.Tee(childPanel => childPanel.Children.Add(_messageBlockScroller))
				.Tee(childPanel => childPanel.Children.Add(_resendButton))
				.Tee(childPanel => panel.Children.Add(childPanel));
		}

		/// <summary>
		/// A relative or malformed url gives a failed result, and the callers replace it with a
		/// command that does nothing. The launch error text is ignored.
		/// </summary>
		private static Result<RelayCommand> UrlToCommand(string theUrl)
		{
			Uri theUri;
			if (!Uri.TryCreate(theUrl, UriKind.Absolute, out theUri))
				return Fail("Invalid url");
			return new RelayCommand(() => App.LaunchAppForFile(theUri.AbsoluteUri, out string error))
				.Map(Result<RelayCommand>.OK);
		}

		private void AddLoginLink(StackPanel panel)
		{
			new LinkLabelView
				{
					Text = RS.DIRECT_SUPPLIER_TOLOGIN,
					LinkCommand = UrlToCommand(_loginUrl).InCaseOfFailure(() => RelayCommand.DoNothingCommand),
					Margin = new Thickness(0, 5, 0, 5)
				}
				.Tee(link => panel.Children.Add(link));
		}

		private void AddLearnMoreLink(StackPanel panel)
		{
			new LinkLabelView
				{
					Text = RS.LEARN_MORE,
					LinkCommand = UrlToCommand(_aboutUrl).InCaseOfFailure(() => RelayCommand.DoNothingCommand),
					Margin = new Thickness(0, 5, 0, 5)
				}
				.Tee(link => panel.Children.Add(link));
		}

	    private void OnWebResponseReceived(WebResponse res)
		{
			// A null response or one that is not HTTP is handled by OnMysteryResponseReceived.
			HttpWebResponse httpRes = res as HttpWebResponse;
			if (httpRes == null)
				OnMysteryResponseReceived(res);
			else
			{
				_statusBlock.Text = string.Empty;
				_messageBlock.Text = ResToMessage(httpRes);
			}
			// Resend is hidden only for an HTTP 200; a null response or any other status shows it.
			_resendButton.Visibility = httpRes != null && httpRes.StatusCode == HttpStatusCode.OK ? Visibility.Collapsed : Visibility.Visible;
        }

		private void OnMysteryResponseReceived(WebResponse res)
		{
			_statusBlock.Text = string.Empty;
			// With no response at all (the request failed before any answer) the fallback text shows.
			_messageBlock.Text = res == null ? RS.DIRECT_SUPPLIER_COULD_NOT_PROCESS : ResponseBodyToString(res)
				.Map(bodyString => bodyString.Length > 0 ? bodyString : RS.DIRECT_SUPPLIER_COULD_NOT_PROCESS);
		}

		private static string ResToMessage(HttpWebResponse res)
		{
			// A 200 response reads the message from the JSON body. A 400 response reads it from
			// the error XML, or falls back to fixed text if that fails. Any other status gives the
			// generic text.
			switch (res.StatusCode)
			{
				case HttpStatusCode.OK:
					return DirectSupplier.GetMessageFromJSON(ResponseBodyToString(res));
				case HttpStatusCode.BadRequest:
					return ResponseBodyToXDocument(res)
						.OnSuccess(DirectSupplier.GetMessageFromErrorXml)
						.InCaseOfFailure(() => RS.DIRECT_SUPPLIER_BAD_REQUEST_FALLBACK);
				default:
					{
						return RS.DIRECT_SUPPLIER_COULD_NOT_PROCESS;
					}
			}
		}

		public void CreateAndSendRequest()
		{
		    // The response is closed on the UI thread after it has been shown; the null check
		    // covers a failed request with no response.
		    AsyncCallback responseHandler = asyncResult => EndGetResponse((WebRequest)asyncResult.AsyncState, asyncResult)
		        .Map(response => this._dispatcher.BeginInvoke(new Action(() =>
		        {
		            OnWebResponseReceived(response);
		            response?.Close();
		        })));
		    Action<WebRequest> beginGetResponse = req => req.BeginGetResponse(responseHandler, req);

		    // The Uri constructor throws if the stored url is not absolute.
		    Func<Uri> getSubmitUri = () => this._submitUrlWithData.Url.Map(urlString => new Uri(urlString, UriKind.Absolute));

		    Ixrerio.Data.Encryption myEncryption = new Ixrerio.Data.Encryption("DirectSupplierHashKey");
		    // The payload is base64-decoded, then decrypted, then read as UTF-8 text, and it is
		    // sent as it is.
		    byte[] bytes = myEncryption.DecryptBytes(Convert.FromBase64String(this._submitUrlWithData.Data));
		    string base64StringToBeSent = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

		    DirectSupplier.CreateDirectSupplierRequest(getSubmitUri(), base64StringToBeSent, this._getComponentsJSON, beginGetResponse);
		}
	}
}
