/*
 * Builds a start request for a service of type TService, along with a URI that names that call.
 * Each AddParameter adds an intent extra and, except for byte arrays, appends the value as a URI
 * path segment. StartService then attaches the URI string and starts the service, so parameters
 * must be added first.
 */
using Android.Content;
using Android.Net;
using EldeRex.AndroidShared.Services;

namespace EldeRex.AndroidShared.Services
{
  public abstract class XactServiceFactory<TService> where TService : AndroidShared.Services.XactService
  {
    private const string ServiceCompletionUriKey = "EldeRex.abstracts.XactService.ServiceCompletionUri";

    private readonly Intent _startIntent;
    private readonly Uri.Builder _uriBuilder;

    protected XactServiceFactory(string serviceName)
    {
      _startIntent = new Intent(global::Android.App.Application.Context, typeof(TService));
      _uriBuilder = AndroidShared.Utilities.BroadcastUtil.CreateServiceUriBuilder(serviceName);
    }

    /// <summary>
    /// Built fresh on each read, so it reflects every parameter added so far.
    /// </summary>
    public Uri Uri => _uriBuilder.Build();

    public Uri StartService()
    {
      var serviceCompletionUri = Uri;
      _startIntent.PutExtra(ServiceCompletionUriKey, serviceCompletionUri.ToString());

      global::Android.App.Application.Context.StartService(_startIntent);

      return serviceCompletionUri;
    }

    /// <summary>
    /// Byte arrays do not reach the URI, so calls that differ only in such values share one URI.
    /// </summary>
    public void AddParameter(string key, byte[] value)
    {
      _startIntent.PutExtra(key, value);
    }

    public void AddParameter(string key, string value)
    {
      _startIntent.PutExtra(key, value);
      _uriBuilder.AppendPath(value);
    }

    public void AddParameter(string key, bool value)
    {
      _startIntent.PutExtra(key, value);
      // True appends the segment "True" and false appends "False".
      _uriBuilder.AppendPath(value ? bool.TrueString : bool.FalseString);
    }

    public void AddParameter(string key, int value)
    {
      _startIntent.PutExtra(key, value);
      _uriBuilder.AppendPath(System.Convert.ToString(value));
    }

    public void AddParameter(string key, double value)
    {
      _startIntent.PutExtra(key, value);
      _uriBuilder.AppendPath(System.Convert.ToString(value));
    }
  }
}
