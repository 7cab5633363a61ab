/*
 * Registers one TinyMessengerHub as the IoC singleton for ITinyMessengerHub when none resolves
 * yet, so later calls keep the first hub.
 */
using Shared.IoC;
using TinyMessenger;

namespace Shared.Util {
    public static class TinyMessengerUtil {
        public static void RegisterTinyMessengerIfNeeded() {
            if ( IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>() == null ) {
                IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>( new TinyMessengerHub() );
            }
        }
    }
}
