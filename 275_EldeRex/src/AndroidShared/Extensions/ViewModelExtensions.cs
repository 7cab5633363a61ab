using Android.Arch.Lifecycle;
using Android.Support.V4.App;
using Android.Runtime;

namespace EldeRex.AndroidShared.Extensions
{
    /// <summary>
    /// Provides helper methods for accessing ViewModels associated with a Fragment or Activity
    /// instead of having to do some very complicated generic Java wrapping
    /// </summary>
    public static class ViewModelExtensions
    {
        /// <summary>
        /// Gets a ViewModel of the specified type from the Fragment, or creates one if necessary
        /// </summary>
        /// <typeparam name="ViewModelType">Type of ViewModel to retrieve</typeparam>
        /// <param name="fragment">Fragment that hosts the ViewModel</param>
        /// <returns>ViewModel of specified type</returns>
        public static ViewModelType GetViewModel<ViewModelType>(this Fragment fragment)
            where ViewModelType : ViewModel
        {
            // The provider scopes the instance to the fragment, so it survives configuration
            // changes and the same instance is returned for the same type.
            return ViewModelProviders.Of(fragment).Get(Java.Lang.Class.FromType(typeof(ViewModelType))) as ViewModelType;
        }

        /// <summary>
        /// Gets a ViewModel of the specified type from the Activity, or creates one if necessary
        /// </summary>
        /// <typeparam name="ViewModelType">Type of ViewModel to retrieve</typeparam>
        /// <param name="activity">Activity that hosts the ViewModel</param>
        /// <returns>ViewModel of specified type</returns>
        public static ViewModelType GetViewModel<ViewModelType>(this FragmentActivity activity)
            where ViewModelType : ViewModel
        {
            // Activity-scoped instances are shared by every fragment that asks the activity for
            // the same type.
            return ViewModelProviders.Of(activity).Get(Java.Lang.Class.FromType(typeof(ViewModelType))) as ViewModelType;
        }

        /// <summary>
        /// Gets a ViewModel of the specified type from the Fragment using the supplied factory, or creates one if necessary
        /// </summary>
        /// <typeparam name="ViewModelType">Type of ViewModel to retrieve</typeparam>
        /// <param name="fragment">Fragment that hosts the ViewModel</param>
        /// <param name="factory">Factory to use for creating the ViewModel</param>
        /// <returns>ViewModel of specified type</returns>
        public static ViewModelType GetViewModel<ViewModelType>(this Fragment fragment, ViewModelProvider.IFactory factory)
            where ViewModelType : ViewModel
        {
            // The factory is used only when no instance of this type exists yet in the fragment's
            // store.
            return ViewModelProviders.Of(fragment, factory).Get(Java.Lang.Class.FromType(typeof(ViewModelType))) as ViewModelType;
        }

        /// <summary>
        /// Gets a ViewModel of the specified type from the Activity using the supplied factory, or creates one if necessary
        /// </summary>
        /// <typeparam name="ViewModelType">Type of ViewModel to retrieve</typeparam>
        /// <param name="activity">Activity that hosts the ViewModel</param>
        /// <param name="factory">Factory to use for creating the ViewModel</param>
        /// <returns>ViewModel of specified type</returns>
        public static ViewModelType GetViewModel<ViewModelType>(this FragmentActivity activity, ViewModelProvider.IFactory factory)
            where ViewModelType : ViewModel
        {
            // As with the fragment overload, the factory runs only on first creation for the
            // activity.
            return ViewModelProviders.Of(activity, factory).Get(Java.Lang.Class.FromType(typeof(ViewModelType))) as ViewModelType;
        }
    }
}
