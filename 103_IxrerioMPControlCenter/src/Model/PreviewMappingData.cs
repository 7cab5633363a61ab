/*
 * Loads a map image and a street-level image for the selected project rows. For a single project
 * it first reads a MapTable record and uses the cached image only when the stored address still
 * matches; otherwise it requests an image from the Google Maps static map or Street View service
 * and caches it. The Init methods do their work on the calling thread but post each property
 * change through the application dispatcher. The two visibility flags are kept opposite to each
 * other, and the message flags are derived from the image bytes, the loading flag, whether any row
 * has an address and the preferred connection.
 */
namespace Ixrerio.MP.ControlCenter.Model;

using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.Interface;
using Google.Maps;
using Google.Maps.StaticMaps;
using Google.Maps.StreetView;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Db.Windows.Records;
using Ixrerio.Db.Windows.Tables;
using RelayCommand = Core.Sys.Windows.RelayCommand;

public class PreviewMappingData : NotifyingData
{
    private readonly List<ProjectGridRow> _projects;
    private bool _isMapViewVisible;
    private bool _isStreetViewVisible;
    private bool _loadedMapView;
    private bool _loadedStreetView;
    private byte[] _streetViewBytes;
    private byte[] _mapViewBytes;
    private bool _loadingMapBytes;
    private bool _loadingStreetBytes;

    private static Encryption Encryptor => new(Convert.FromBase64String("AAAAAAAAAAA="), Convert.FromBase64String("AAAAAAAAAAA="));

    public System.Windows.Input.ICommand ShowStreetViewCommand { get; set; }

    public System.Windows.Input.ICommand ShowMapViewCommand { get; set; }


    /// <summary>
    /// True only when loading has finished, neither image is present, no row yields an address and
    /// a preferred connection exists. ShouldShowOfflineMessage below covers the case where
    /// addresses exist but there is no connection.
    /// </summary>
    public bool ShouldShowAddressMissing => StreetViewBytes is null && MapViewBytes is null && !IsLoading && !TryGetAddresses(out _) && InternetConnection.Current.HasPreferredConnection;

    public bool ShouldShowOfflineMessage => StreetViewBytes is null && MapViewBytes is null && !IsLoading && TryGetAddresses(out _) && !InternetConnection.Current.HasPreferredConnection;

    public byte[] StreetViewBytes
    {
        get => _streetViewBytes;

        set
        {
            _streetViewBytes = value;

            // A non-null image switches to street view, and through IsStreetViewVisible this also
            // hides the map view.
            if (value is not null)
            {
                IsStreetViewVisible = true;
            }
            
            // The computed properties that depend on the image are raised too, so bindings re-read
            // them.
            OnChange(nameof(StreetViewBytes));
            OnChange(nameof(ShouldShowOfflineMessage));
            OnChange(nameof(StreetViewButtonVisible));
            OnChange(nameof(ShouldShowAddressMissing));
        }
    }

    public bool StreetViewButtonVisible => StreetViewBytes is not null;

    public byte[] MapViewBytes
    {
        get => _mapViewBytes;

        set
        {
            _mapViewBytes = value;
            OnChange(nameof(MapViewBytes));
            OnChange(nameof(ShouldShowOfflineMessage));
            OnChange(nameof(MapViewButtonVisible));
        }
    }

    public bool MapViewButtonVisible => MapViewBytes is not null;

    private static readonly string _key = "ENCRYPTEDSIGNINGKEYPLACEHOLD";
    private static readonly string _clientId = "ENCRYPTEDCLIENTIDPLACEHOLDER";
    private static readonly string _channelId = "CHANNEL_PLACEHOLDER";
    private static readonly string _referralUrl = "http://www.referrer.example";

    /// <summary>
    /// Starts true, so neither message shows before the first load runs.
    /// </summary>
    private bool _isLoading = true;

    /// <summary>
    /// Setting either visibility flag sets the other to its opposite, so setting this to false
    /// shows the map view.
    /// </summary>
    public bool IsStreetViewVisible
    {
        get => _isStreetViewVisible;

        set
        {
            _isStreetViewVisible = value;
            _isMapViewVisible = !value;
            OnChange(nameof(IsMapViewVisible));
            OnChange(nameof(IsStreetViewVisible));
        }
    }

    public bool IsLoading
    {
        get => _isLoading;

        set
        {
            _isLoading = value;
            OnChange(nameof(IsLoading));
            OnChange(nameof(ShouldShowOfflineMessage));
            OnChange(nameof(ShouldShowAddressMissing));
            OnChange(nameof(IsMapViewVisible));
            OnChange(nameof(IsStreetViewVisible));
        }
    }

    public bool IsMapViewVisible
    {
        get => _isMapViewVisible;

        set
        {
            _isMapViewVisible = value;
            _isStreetViewVisible = !value;
            OnChange(nameof(IsMapViewVisible));
            OnChange(nameof(IsStreetViewVisible));
        }
    }

    public PreviewMappingData(List<ProjectGridRow> selectedProjects)
    {
        _projects = selectedProjects;

        // Signing is set up before any request can be made.
        InitGmapsKey();

        ShowMapViewCommand = new RelayCommand(() => IsMapViewVisible = true);

        ShowStreetViewCommand = new RelayCommand(() => IsStreetViewVisible = true);

        // Drops a cached record whose stored address no longer matches the project's current
        // address.
        ClearCachedImagesIfNecessary();
    }

    private static void InitGmapsKey()
    {
        // Signing is assigned once per process; later instances reuse the existing signing
        // instance.
        if (GoogleSigned.SigningInstance is null)
        {
            GoogleSigned.AssignAllServices(new GoogleSigned(Encryptor.Decrypt(Convert.FromBase64String(_clientId)), Encryptor.Decrypt(Convert.FromBase64String(_key)), _channelId, _referralUrl));
        }
    }

    private void ClearCachedImagesIfNecessary()
    {
        MapTable table = new((IFileInterface)null);

        // The record is deleted only when exactly one project is selected, it has an address, a
        // record exists for its Guid and that record's address differs. If any of these fails, the
        // table is left untouched.
        if (_projects is null || _projects.Count != 1 || !TryGetAddress(_projects[0], out var address) || !table.TryGetRecord(_projects[0].Guid, out Map map) || map.Address == address)
        {
            return;
        }

        table.TryDeleteRecord(_projects[0].Guid);
    }

    public void InitStreetView()
    {
        // Each view loads at most once per instance, and the loading flag turns away a second call
        // while one is running.
        if (_loadingStreetBytes || _loadedStreetView)
        {
            return;
        }

        System.Windows.Application.Current.Dispatcher.BeginInvoke(() => IsLoading = true);

        _loadingStreetBytes = true;

        // Street view is fetched only for a single selected project; with several, loading just
        // finishes with no image.
        if (_projects.Count == 1)
        {
            MapTable table = new((IFileInterface)null);

            var guid = _projects[0].Guid;

            // A cache hit needs the stored address to equal the current one and an image to be
            // present; otherwise a request is made only for a non-empty address.
            if (TryGetAddress(_projects[0], out var address) && table.TryGetRecord(guid, out Map map) && map.Address == address && table.TryGetStreetViewImage(guid, out var bytes))
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(() => StreetViewBytes = bytes);
            }
            else if (!string.IsNullOrEmpty(address))
            {
                MakeAndSaveStreetViewRequest(guid, address);
            }
        }

        _loadingStreetBytes = false;

        _loadedStreetView = true;

        System.Windows.Application.Current.Dispatcher.BeginInvoke(() => IsLoading = false);
    }

    private void MakeAndSaveStreetViewRequest(string projectGuid, string address)
    {
        // Without a preferred connection no request is made and StreetViewBytes stays null, so
        // ShouldShowOfflineMessage can become true once loading ends.
        if (!InternetConnection.Current.HasPreferredConnection)
        {
            return;
        }

        var type = GMapsImageFormats.PNG32;

        StreetViewRequest request = new()
        {
            Format = type,

            Location = new Location(address),

            Size = new Google.Maps.MapSize(640, 320),

            FieldOfView = 80
        };

        try
        {
            MapTable table = new((IFileInterface)null);

            var streetBytes = new StreetViewService().GetImage(request);
            // The image is stored with the address used, so a later address change is caught by
            // the address comparisons in the Init methods and the constructor.
            table.TryAddStreetViewImage(projectGuid, address, streetBytes);

            System.Windows.Application.Current.Dispatcher.BeginInvoke(() => StreetViewBytes = streetBytes);
        }
        catch (Exception)
        {
        }
    }

    public void InitMapView()
    {
        if (_loadingMapBytes || _loadedMapView)
        {
            return;
        }

        System.Windows.Application.Current.Dispatcher.BeginInvoke(() => IsLoading = true);

        _loadingMapBytes = true;

        if (_projects.Count == 1)
        {
            MapTable table = new((IFileInterface)null);
            
            var guid = _projects[0].Guid;

            // Same cache rule as street view: the stored address must match and a map image must
            // be present.
            if (TryGetAddress(_projects[0], out var address) && table.TryGetRecord(guid, out Map map) && map.Address == address && table.TryGetMapImage(guid, out var bytes))
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    MapViewBytes = bytes;
                    IsMapViewVisible = true;
                });
            }
            else
            {
                // On a miss, the single project's address becomes the marker set, and the image is
                // cached under that address only when the request returned bytes.
                if (TryGetAddresses(out var collection) && TryMakeStaticMapRequest(collection, out var mapBytes))
                {
                    table.TryAddMapImage(guid, address, mapBytes);
                }
            }
        }
        else
        {
            // Several projects give one map with a marker for each row that has an address; this
            // combined image is not cached.
            if (TryGetAddresses(out var collection))
            {
                TryMakeStaticMapRequest(collection, out _);
            }
        }

        _loadingMapBytes = false;

        _loadedMapView = true;

        System.Windows.Application.Current.Dispatcher.BeginInvoke(() => IsLoading = false);
    }

    private bool TryMakeStaticMapRequest(MapMarkersCollection collection, out byte[] bytes)
    {
        bytes = null;

        if (!InternetConnection.Current.HasPreferredConnection)
        {
            return false;
        }

        StaticMapRequest request = new()
        {
            Format = GMapsImageFormats.PNG32,

            Size = new Google.Maps.MapSize(360, 200),

            Markers = collection,

            Scale = 2
        };

        try
        {
            var mapBytes = new StaticMapService().GetImage(request);
            
            bytes = mapBytes;

            // The image is shown from here, so callers use the returned bytes only for caching.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(() =>
            {
                MapViewBytes = mapBytes;
                IsMapViewVisible = true;
            });

            return true;
        }
        catch (Exception)
        {
        }

        // On any exception the method falls through to here, with bytes still null.
        return false;
    }

    private bool TryGetAddresses(out MapMarkersCollection collection)
    {
        collection = [];

        foreach (var projectGridRow in _projects)
        {
            if (TryGetAddress(projectGridRow, out var address))
            {
                collection.Add(new Location(address));
            }
        }

        // Rows with no address are skipped; the result is true when at least one marker was added.
        return collection.Count > 0;
    }

    private static bool TryGetAddress(ProjectGridRow row, out string address)
    {
        // Starts empty, so a null row still gives a non-null string.
        address = string.Empty;

        if (row is null)
        {
            return false;
        }

        // Lines are joined with CRLF. The same string is used as the request location and as the
        // cached address compared later, so changing its format makes existing cache records
        // mismatch.
        address = row.CloudEstimate.EstimateItem.PrimaryAddress.StreetCityStatePostal("\r\n", "\r\n");

        return !string.IsNullOrEmpty(address);
    }
}
