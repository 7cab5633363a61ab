// The two members of the wsdl-generated EastToWestConnectorService (WebservicesFramework.cs) that its constructor
// and Url setter use and the tree lacks, as the generator writes them: a service on this machine (localhost, a port
// from 1024) gets the default credentials unless they were set explicitly.
public partial class EastToWestConnectorService
{
    private bool useDefaultCredentialsSetExplicitly;

    private bool IsLocalFileSystemWebService(string url)
    {
        if (string.IsNullOrEmpty(url))
            return false;
        System.Uri wsUri = new System.Uri(url);
        return wsUri.Port >= 1024 && string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0;
    }
}
