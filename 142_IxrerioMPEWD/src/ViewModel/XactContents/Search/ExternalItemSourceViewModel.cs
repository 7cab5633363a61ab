/*
 * Tracks a browsing position as a current Uri plus back and forward stacks, and publishes it
 * through bindable properties and an optional SetBrowserSource callback. Typed addresses, clicked
 * result links, the commands and AddUriToHistory all lead into the private NavigateTo or the
 * back/forward handlers, which then call SetBrowserPage to refresh WebPageUrl, IsHomeVisible and
 * the button flags. A null current Uri stands for the home view. Loading search results fills
 * SearchResults with notifications suppressed, then returns to home and clears history on the
 * dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Core.Data.Search;
using Core.Sys;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;

namespace Ixrerio.MP.EWD.ViewModel.XactContents.Search
{
    public class ExternalItemSourceViewModel : ViewModelBase
    {
        private readonly string PARAM_NAME_WEB_PAGE_URL = "WebPageUrl";
        private const string PROPERTY_NAME_IS_HOME_VISIBLE = "IsHomeVisible";
        private readonly string PARAM_NAME_IS_BACK_ENABLED = "IsBackEnabled";
        private readonly string PARAM_NAME_IS_FORWARD_ENABLED = "IsForwardEnabled";

        /// <summary>
        /// Null means the home view; null can also sit in either history stack as a home entry.
        /// </summary>
        private Uri _currentUri;
        /// <summary>
        /// The top holds the most recently left page; the first navigation away from home pushes
        /// null here.
        /// </summary>
        private readonly Stack<Uri> _historyBack;
        private readonly Stack<Uri> _historyForward;
        private readonly Dispatcher _currentDispatcher;


        private string _webPageUrl;
        private bool _isBackEnabled;
        private bool _isForwardEnabled;
        private bool _isHomeVisible = true;

        public ExternalItemSourceViewModel([NotNull] ExternalItemSourceModel model, Dispatcher currentDispatcher)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model", @"ExternalItemSourceModel cannot be null.");
            }

            Model = model;
            _currentDispatcher = currentDispatcher;
            SearchResults = new BatchObservableCollection<Link>();
            _currentUri = null;
            _historyBack = new Stack<Uri>();
            _historyForward = new Stack<Uri>();
            _isBackEnabled = false;
            _isForwardEnabled = false;

            GoCommand = new Core.Sys.RelayCommand<String>(NavigateTo);
            BackCommand = new RelayCommand(ExecuteBackCommand);
            ForwardCommand = new RelayCommand(ExecuteForwardCommand);
            HomeCommand = new RelayCommand(ExecuteHomeCommand);
        }

        [NotNull]
        public System.Windows.Input.ICommand GoCommand { get; private set; }

        [NotNull]
        public System.Windows.Input.ICommand BackCommand { get; private set; }

        [NotNull]
        public System.Windows.Input.ICommand ForwardCommand { get; private set; }

        [NotNull]
        public System.Windows.Input.ICommand HomeCommand { get; private set; }

        [CanBeNull]
        public Action<Uri> SetBrowserSource { get; set; }

        [NotNull]
        public ExternalItemSourceModel Model { get; private set; }

        [NotNull]
        public BatchObservableCollection<Link> SearchResults { get; private set; }

        [CanBeNull]
        public string WebPageUrl
        {
            get { return _webPageUrl; }
            set
            {
                // The comparison ignores case, so an address differing only in letter case neither
                // replaces the stored text nor raises a notification.
                if (!String.Equals(_webPageUrl, value, StringComparison.OrdinalIgnoreCase))
                {
                    _webPageUrl = value;
                    RaisePropertyChanged(PARAM_NAME_WEB_PAGE_URL);
                }
            }
        }

        public bool IsBackEnabled
        {
            get { return _isBackEnabled; }
            set
            {
                if (_isBackEnabled != value)
                {
                    _isBackEnabled = value;
                    RaisePropertyChanged(PARAM_NAME_IS_BACK_ENABLED);
                }
            }
        }

        public bool IsForwardEnabled
        {
            get { return _isForwardEnabled; }
            set
            {
                if (_isForwardEnabled != value)
                {
                    _isForwardEnabled = value;
                    RaisePropertyChanged(PARAM_NAME_IS_FORWARD_ENABLED);
                }
            }
        }

        public bool IsHomeVisible
        {
            get { return _isHomeVisible; }
            set
            {
                // Unlike the other flags, this raises a notification on every set, even when the
                // value is unchanged.
                _isHomeVisible = value;
                RaisePropertyChanged(PROPERTY_NAME_IS_HOME_VISIBLE);
            }
        }

        /// <summary>
        /// Used for typed addresses and clicked links; null, empty or unparseable text yields a
        /// null Uri and so navigates home, and the browser callback is invoked.
        /// </summary>
        public void NavigateTo([CanBeNull] string url)
        {
            NavigateTo(BuildUri(url), true);
        }

        /// <summary>
        /// Records a page the browser reached by itself: history and properties update, but
        /// SetBrowserSource is not called, so the browser is not sent back to the same address.
        /// </summary>
        public void AddUriToHistory([NotNull] Uri uri)
        {
            NavigateTo(uri, false);
        }

        public void SetSearchResults([NotNull] SearchResultsSetSubGroup urlSubGroup)
        {
            Model.SearchResults = urlSubGroup;

            // Each link is wired to OnLinkClicked, so clicking a result navigates to the address
            // in its Tag; a null list leaves everything else unchanged.
            IList<Link> links = Model.GetLinksFromSearchResults(OnLinkClicked);
            if (links != null)
            {
                // Items are added with notifications suppressed, under the same lock that the
                // later resume step takes.
                lock (SearchResults)
                {
                    SearchResults.SuppressNotifications();
                    SearchResults.AddRange(links, true);
                }

                // Resuming notifications and resetting to home with empty history change state
                // that raises property notifications, so this runs through ThreadSafeInvoke on the
                // dispatcher thread.
                Action action = () =>
                {
                    lock (SearchResults)
                    {
                        SearchResults.StopSuppressingNotifications();
                    }

                    _currentUri = null;
                    IsHomeVisible = true;
                    WebPageUrl = null;
                    ClearHistory();
                };

                ThreadSafeInvoke(action);
            }
        }


        /// <summary>
        /// On the dispatcher thread the action runs at once; on any other thread it is queued with
        /// BeginInvoke, so the caller can return before it has run.
        /// </summary>
        private void ThreadSafeInvoke(Action action)
        {
            if (_currentDispatcher.CheckAccess())
            {
                action.Invoke();
            }
            else
            {
                _currentDispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Does nothing when the target equals the current Uri. Otherwise the current Uri goes onto
        /// the back stack unless it already equals the top, the forward stack is emptied, and the
        /// target becomes current. Example: from home, going to A gives back [null]; going to B
        /// gives back [null, A]; Back then makes A current with forward [B]; going to C pushes A
        /// again and empties forward.
        /// </summary>
        private void NavigateTo([CanBeNull] Uri uri, bool updateBrowserControl)
        {
            Uri startUri = _currentUri;

            if(IsUriDifferent(startUri, uri))
            {
                if (_historyBack.Count > 0)
                {
                    var currentUri = _historyBack.Peek();

                    if (IsUriDifferent(startUri, currentUri))
                    {
                        _historyBack.Push(startUri);
                    }
                }
                else
                {
                    _historyBack.Push(startUri);
                }

                _currentUri = uri;

                _historyForward.Clear();

                SetBrowserPage(updateBrowserControl);
            }
        }

        /// <summary>
        /// Saves the current Uri on the forward stack, skipping the save when it equals the forward
        /// top, then pops the back stack into current; does nothing when the back stack is empty.
        /// </summary>
        private void ExecuteBackCommand()
        {
            if (_historyBack.Count > 0)
            {
                Uri startUri = _currentUri;

                if (_historyForward.Count > 0)
                {
                    var currentUri = _historyForward.Peek();

                    if (IsUriDifferent(startUri, currentUri))
                    {
                        _historyForward.Push(startUri);
                    }
                }
                else
                {
                    _historyForward.Push(startUri);
                }

                _currentUri = _historyBack.Pop();

                SetBrowserPage(true);
            }
        }

        /// <summary>
        /// Mirror of the back command: saves the current Uri on the back stack unless it equals the
        /// top, then pops the forward stack into current.
        /// </summary>
        private void ExecuteForwardCommand()
        {
            if (_historyForward.Count > 0)
            {
                Uri startUri = _currentUri;

                if (_historyBack.Count > 0)
                {
                    var currentUri = _historyBack.Peek();

                    if (IsUriDifferent(startUri, currentUri))
                    {
                        _historyBack.Push(startUri);
                    }
                }
                else
                {
                    _historyBack.Push(startUri);
                }

                _currentUri = _historyForward.Pop();

                SetBrowserPage(true);
            }
        }

        static private bool IsUriDifferent(Uri uri, Uri compareToUri)
        {
            return (Uri.Compare(uri, compareToUri, UriComponents.AbsoluteUri, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0);
        }

        /// <summary>
        /// Going home is an ordinary navigation to a null Uri, so the page left is kept in back
        /// history.
        /// </summary>
        private void ExecuteHomeCommand()
        {
            NavigateTo((String)null);
        }

        [CanBeNull]
        private Uri BuildUri([CanBeNull] string url)
        {
            Uri uri = null;

            if (!String.IsNullOrEmpty(url))
            {
                if (!UrlHelper.HasScheme(url))
                {
                    url = "http://" + url;
                }

                Uri.TryCreate(url, UriKind.Absolute, out uri);
            }

            return uri;
        }

        private void SetBrowserPage(bool updateBrowserControl)
        {
            if (_currentUri != null)
            {
                WebPageUrl = _currentUri.AbsoluteUri;
                IsHomeVisible = false;
            }
            else
            {
                WebPageUrl = null;
                IsHomeVisible = true;
            }

            // The callback is read once into a local and invoked only when requested; it receives
            // null when the view is at home.
            Action<Uri> action = SetBrowserSource;
            if (action != null)
            {
                if (updateBrowserControl)
                {
                    SysAction.RunAction(action, _currentUri);
                }
            }

            IsBackEnabled = (_historyBack.Count > 0);
            IsForwardEnabled = (_historyForward.Count > 0);
        }

        private void OnLinkClicked(Link link)
        {
            // Only a non-empty string Tag navigates; links with other tag types are ignored.
            if (link != null && link.Tag != null)
            {
                var url = link.Tag as String;
                if (!string.IsNullOrEmpty(url))
                {
                    NavigateTo(url);
                }
            }
        }

        /// <summary>
        /// Empties both stacks and disables both buttons directly, leaving the current Uri
        /// untouched.
        /// </summary>
        private void ClearHistory()
        {
            _historyBack.Clear();
            _historyForward.Clear();
            IsBackEnabled = false;
            IsForwardEnabled = false;
        }

    }
}
