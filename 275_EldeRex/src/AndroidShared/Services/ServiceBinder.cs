/*
 * Binder that carries the service instance itself, so a client in the same process can read
 * Service after binding.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
namespace EldeRex.AndroidShared.Services
{
    public class ServiceBinder<T> : Binder where T : Service
    {
        public ServiceBinder(T service)
        {
            Service = service;
        }

        public T Service { get; private set; }
    }
}
