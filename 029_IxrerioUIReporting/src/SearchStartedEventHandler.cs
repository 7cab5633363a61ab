/*
 * Handler signature for a search starting, typed to receive the SearchResults control itself
 * rather than a plain object sender.
 */
using System;

namespace Ixrerio.UI.Reporting
{
    public delegate void SearchStartedEventHandler(SearchResults searchControl, EventArgs e);
}
