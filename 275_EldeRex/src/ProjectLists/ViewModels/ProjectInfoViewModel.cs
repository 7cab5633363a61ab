/*
 * Loads project details for the UI in the background and publishes them through live data:
 * metadata from the project API, notes from the database or cloud, and coordinates geocoded from
 * an address. Each public Get method starts its request on a thread-pool task and returns at once,
 * so callers receive results, errors and the progress flag only by observing the exposed
 * properties. The metadata and notes requests show progress first and hide it afterwards, after
 * success or after a caught failure, and they pass failures to HandleException. Geocoding saves
 * found coordinates into the estimate table and otherwise posts an error.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.Arch.Lifecycle;
using Android.Gms.Maps.Model;
using Shared.Data;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.Res;
using Shared.Xm8Operations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Ixdalor.Helpers;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Maps;

namespace EldeRex.ProjectLists.ViewModels
{
    public class ProjectInfoViewModel : ViewModel
    {
        private readonly MutableLiveData<ProjectMetadata> _projectMetadata = new MutableLiveData<ProjectMetadata>();
        private readonly MutableLiveData<string> _notes = new MutableLiveData<string>();
        private readonly MutableLiveData<LatLng> _latLng = new MutableLiveData<LatLng>();
        private readonly MutableLiveData<string> _error = new MutableLiveData<string>();
        private readonly MutableLiveData<bool> _showProgress = new MutableLiveData<bool>();

        /// <summary>
        /// Exposed only as ILiveData, so values can be posted only from inside this class.
        /// </summary>
        public ILiveData<ProjectMetadata> ProjectMetadata => _projectMetadata;

        public ILiveData<string> Notes => _notes;

        public ILiveData<LatLng> LatLng => _latLng;

        public ILiveData<string> Error => _error;

        public ILiveData<bool> ShowProgress => _showProgress;

        public void GetProjectMetadata( EstimatePrimaryKey estKey )
        {
            // The task is not awaited or kept; callers observe ProjectMetadata, Error and
            // ShowProgress instead.
            Task.Run( () => RequestProjectMetadata( estKey ) );
        }

        public void GetProjectNotes( EstimatePrimaryKey estKey )
        {
            Task.Run( () => RequestProjectNotes( estKey ) );
        }

        public void GetLatLng( string address, EstimatePrimaryKey estKey )
        {
            Task.Run( () => RequestLatLng( address, estKey ) );
        }

        private async Task RequestProjectMetadata( EstimatePrimaryKey estKey )
        {
            _showProgress.PostValue( true );

            var bridge = NetworkApi.Resolve<IProjectApi>( null, null );

            try
            {
                // The key is cast to EstimateProjIDKey to get the project ID. A key of another
                // type throws InvalidCastException here, and that is reported as the generic
                // unknown error.
                var response = await bridge.Execute<ProjectMetadataResponse>(
                    api => api.GetMetadata( ( ( EstimateProjIDKey ) estKey ).ProjectID ) );

                response.Address.FullyFormatted( true, Core.Data.Country.GetName( response.Address.Country ) );
                _projectMetadata.PostValue( new ProjectMetadata( response ) );
            }
            catch ( Exception ex )
            {
                HandleException( ex );
            }

            // Reached after success and after a caught exception, so the progress indicator is
            // hidden on both paths.
            _showProgress.PostValue( false );
        }

        private async Task RequestProjectNotes( EstimatePrimaryKey estKey )
        {
            _showProgress.PostValue( true );

            var dbNotesGetter = new DBProjectNotesGetter(
                new Xm8EstimateOperations( GlobalXm8StateWrapper.Xm8State ), estKey );

            IProjectNotesGetter projectNotesGetter;
            // With a key, notes come from the database-or-cloud getter, which wraps the database
            // getter. With a null key only the database getter is used.
            if ( !( estKey is null ) )
            {
                projectNotesGetter = new DBOrCloudProjectNotesGetter( dbNotesGetter, estKey );
            }
            else
            {
                projectNotesGetter = dbNotesGetter;
            }

            try
            {
                // Runs the synchronous getter on its own task and awaits it, so the result is
                // posted only after it returns.
                string notes = await Task.Run( () => projectNotesGetter.GetProjectNotes() );
                _notes.PostValue( notes );
            }
            catch ( Exception ex )
            {
                HandleException( ex );
            }

            _showProgress.PostValue( false );
        }

        private async Task RequestLatLng( string address, EstimatePrimaryKey estKey )
        {
            // A null result means no location was found for the address.
            LatLng latLng = await Task.Run( () => GeocoderWrapper.GetLatLng( address ) );

            if ( latLng != null )
            {
                // Invariant culture keeps the coordinate formatting independent of the device
                // locale when the values are saved.
                IMapHelper mapHelper = new MapHelper( null );
                IEstimate estimateTable = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
                mapHelper.SaveLatLonToTable( latLng.Latitude, latLng.Longitude, estKey, estimateTable,
                    CultureInfo.InvariantCulture );
            }
            else
            {
                // With a network available the map service is blamed; without one the no-network
                // message is shown.
                string error = NetworkConnectionState.Instance.IsNetworkAvailable
                    ? RS.MAP_SERVICE_FAILED_TO_RETURN_ADDRESS
                    : RS.ERROR_NO_NETWORK;
                _error.PostValue( error );
            }

            // Posted on both paths, so observers also get null after a failed lookup and can stop
            // waiting.
            _latLng.PostValue( latLng );
        }

        /// <summary>
        /// An unauthorized network error sends the authentication broadcast and posts nothing to
        /// Error. Other network errors get their message from GetMessageForNetworkError with -1 as
        /// the second argument. Any other exception posts the generic unknown-error text.
        /// </summary>
        private void HandleException( Exception exception )
        {
            if ( exception is NetworkTaskException networkException )
            {
                if ( networkException.Error == NetworkTaskException.ErrorType.Unauthorized )
                {
                    BroadcastUtil.SendAuthenticationErrorBroadcast();
                    return;
                }

                _error.PostValue( NetworkTaskException.GetMessageForNetworkError( networkException.Error, -1 ) );
                return;
            }

            _error.PostValue( RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR );
        }
    }
}
