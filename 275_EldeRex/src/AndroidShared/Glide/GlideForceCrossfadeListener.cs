/*
 * A Glide request listener that makes a loaded image cross-fade in. OnLoadFailed returns false, so
 * Glide handles failures in its usual way.
 */
using Android.Graphics;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Request.Target;
using Com.Bumptech.Glide.Request.Transition;

namespace EldeRex.AndroidShared.Glide
{
    public class GlideForceCrossfadeListener : Java.Lang.Object, IRequestListener
    {
        public bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
        {
            return false;
        }

        public bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object p1, ITarget target, Com.Bumptech.Glide.Load.DataSource dataSource, bool isFirstResource)
        {
            var factory = new DrawableCrossFadeFactory.Builder()
                .SetCrossFadeEnabled(true)
                .Build();

            // A true result means the transition has already put the image on the target, so Glide
            // does not set it again. The cast requires the target to be an ITransitionViewAdapter.
            return factory.Build(Com.Bumptech.Glide.Load.DataSource.Local, false).Transition(resource, (ITransitionViewAdapter) target);
        }
    }
}
