/*
 * Loads map pins for the filtered project list as an Android AsyncTaskLoader. LoadInBackground
 * turns each project into pin data and geocodes the pins that MapHelper says need a lookup. It
 * saves any coordinates it finds to the estimate table and keeps only pins that have a position.
 * The list is cached in _result, so restarting the loader redelivers it at once and reloads only
 * when content changed or nothing is cached.
 */
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Runtime;
using Android.Support.V4.Content;
using Shared.IoC;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Interface.ITables;
using Ixdalor.Helpers;
using EldeRex.AndroidShared.Utilities;
using IEstimate = Ixrerio.Interface.ITables.IEstimate;

namespace EldeRex.Maps
{
    public class MapPinLoader : AsyncTaskLoader
    {
        /// <summary>
        /// Pin list from the last delivery; cleared by OnReset.
        /// </summary>
        List<MapPinData> _result;
        /// <summary>
        /// Constructor the Xamarin runtime uses when wrapping an existing Java object.
        /// </summary>
        public MapPinLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MapPinLoader(Context context) : base(context)
        {
        }

        public override Java.Lang.Object LoadInBackground()
        {
            // The status is converted through int into the ProjectStatus type that GeocoderWrapper
            // expects.
            IMapHelper mapHelper = new MapHelper(status => GeocoderWrapper.ProjectStatusToColorFloat((Ixrerio.Data.ProjDoc.ProjectStatus)(int)status));
            var mapList = LocalProjectListModel.FilteredEstimateSelectionItems
                .Select(project => mapHelper.MapPinDataFromEstimateSelectionItem(project)).ToList();

            foreach (var pinData in mapList)
            {
                if (mapHelper.ShouldLookupLatLon(pinData))
                {
                    // Geocoding runs synchronously here, since LoadInBackground already runs off
                    // the UI thread.
                    var latLng = GeocoderWrapper.GetLatLng(pinData.Address);
                    if (latLng != null)
                    {
                        pinData.Latitude = latLng.Latitude;
                        pinData.Longitude = latLng.Longitude;

                        IEstimate estimate = Shared.Data.GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
                        mapHelper.SaveLatLonToTable(latLng.Latitude, latLng.Longitude, pinData.EstKey, estimate, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }

            // Pins whose lookup failed are dropped, so the map only receives pins it can place.
            mapList = mapList.Where(pinData => mapHelper.HasLatLon(pinData)).ToList();

            // Wrapped in JavaObject because the loader passes its result as a Java object.
            return new JavaObject<List<MapPinData>>(mapList);
        }

        public override void DeliverResult(Java.Lang.Object data)
        {
            // A reset loader discards late results instead of caching them.
            if (IsReset)
                return;

            // Cached even while stopped, so OnStartLoading can redeliver it later.
            _result = (data as JavaObject<List<MapPinData>>)?.Value;

            if (IsStarted)
                base.DeliverResult(data);
        }

        protected override void OnStartLoading()
        {
            if (_result != null)
            {
                DeliverResult(new JavaObject<List<MapPinData>>(_result));
            }

            // TakeContentChanged also clears the changed flag, so one change triggers one reload.
            if (TakeContentChanged() || _result == null)
                ForceLoad();
        }

        protected override void OnStopLoading()
        {
            CancelLoad();
        }

        protected override void OnReset()
        {
            // Cancels any running load before the cache is dropped.
            OnStopLoading();

            _result = null;
        }
    }
}
