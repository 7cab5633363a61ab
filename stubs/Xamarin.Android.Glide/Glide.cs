// A plain stand-in of the Glide image loader (Com.Bumptech.Glide) for running the app's own code under Mono: a request
// loads its model (a file, a path, a uri or a resource id) at once, through the Android.Graphics stand-in's decoder; on
// success the target gets a BitmapDrawable (an ImageView shows it), on failure the listener hears OnLoadFailed and the
// target gets the error drawable. There is no cache.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Request.Target;
using Com.Bumptech.Glide.Request.Transition;

namespace Com.Bumptech.Glide
{
    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new RequestManager(context);
        public static RequestManager With(Android.App.Activity activity) => new RequestManager(activity);
        public static RequestManager With(Android.Views.View view) => new RequestManager(view.Context);
        /// <summary>
        /// A new object on each call, unlike Glide, which hands out one shared instance per
        /// process.
        /// </summary>
        public static Glide Get(Context context) => new Glide();
    }

    public class RequestManager : Java.Lang.Object
    {
        readonly Context context;
        internal RequestManager(Context context) { this.context = context; }
        public RequestBuilder Load(Java.IO.File file) => new RequestBuilder(context, file?.Path);
        public RequestBuilder Load(string path) => new RequestBuilder(context, path);
        public RequestBuilder Load(Android.Net.Uri uri) => new RequestBuilder(context, uri?.Path);
        public RequestBuilder Load(Java.Lang.Integer resourceId) => new RequestBuilder(context, Android.Content.Res.Resources.FileOf((int)resourceId));
        public RequestBuilder Load(int resourceId) => new RequestBuilder(context, Android.Content.Res.Resources.FileOf(resourceId));
        public RequestBuilder Load(Java.Lang.Object model) => new RequestBuilder(context, model?.ToString());
        public void Clear(Android.Views.View view) { (view as ImageView)?.SetImageDrawable(null); }
        public void Clear(ITarget target) { }
    }

    public class RequestBuilder : Java.Lang.Object
    {
        readonly Context context;
        readonly string path;
        RequestOptions options = new RequestOptions();
        IRequestListener listener;
        internal RequestBuilder(Context context, string path) { this.context = context; this.path = path; }
        public RequestBuilder Apply(BaseRequestOptions o) { if (o is RequestOptions r) options = options.Merge(r); return this; }
        public RequestBuilder Listener(IRequestListener l) { listener = l; return this; }
        /// <summary>
        /// Transitions are ignored here, and thumbnails in the method below, so the result always
        /// appears at once with no fade and no thumbnail first.
        /// </summary>
        public RequestBuilder Transition(TransitionOptions transitionOptions) => this;
        public RequestBuilder Thumbnail(float sizeMultiplier) => this;
        public RequestBuilder Load(string p) => new RequestBuilder(context, p) { options = options, listener = listener };
        public RequestBuilder Load(Java.IO.File f) => Load(f?.Path);

        /// <summary>Loads now and hands the result to the ImageView.</summary>
        public ITarget Into(ImageView view) { var t = new ImageViewTarget(view); Into(t); return t; }

        /// <summary>
        /// Loads on the calling thread and finishes before returning, unlike Glide, which loads in
        /// the background and calls the target later; no placeholder is ever shown, though Glide
        /// would show one while loading.
        /// </summary>
        public ITarget Into(ITarget target)
        {
            var bitmap = path != null && System.IO.File.Exists(path) ? BitmapFactory.DecodeFile(path) : null;
            if (bitmap == null)
            {
                var error = new GlideException("Failed to load resource " + path);
                if (path != null && !System.IO.File.Exists(path)) error.RootCauses.Add(new Java.IO.FileNotFoundException(path));
                if (listener?.OnLoadFailed(error, path == null ? null : new Java.Lang.String(path), target, true) != true)
                    target.OnLoadFailed(options.ErrorId != 0 ? context.Resources.GetDrawable(options.ErrorId) : null);
                return target;
            }
            if (options.Width > 0) bitmap = Bitmap.CreateScaledBitmap(bitmap, options.Width, options.Height, true);
            var drawable = new BitmapDrawable(context.Resources, bitmap);
            if (listener?.OnResourceReady(drawable, new Java.Lang.String(path), target, DataSource.Local, true) != true)
                target.OnResourceReady(drawable, null);
            return target;
        }

        sealed class ImageViewTarget : SimpleTarget, ITransitionViewAdapter
        {
            readonly ImageView view;
            public ImageViewTarget(ImageView view) { this.view = view; }
            public override void OnResourceReady(Java.Lang.Object resource, ITransition transition) => view.SetImageDrawable(resource as Drawable);
            public override void OnLoadFailed(Drawable errorDrawable) => view.SetImageDrawable(errorDrawable);
            public Android.Views.View View => view;
            public void SetDrawable(Drawable drawable) => view.SetImageDrawable(drawable);
        }
    }

    public abstract class TransitionOptions : Java.Lang.Object { }
    public enum Priority { Immediate, High, Normal, Low }
}

namespace Com.Bumptech.Glide.Load
{
    public sealed class DataSource : Java.Lang.Object
    {
        DataSource(string name) { this.name = name; }
        readonly string name;
        public static readonly DataSource Local = new DataSource("LOCAL"), Remote = new DataSource("REMOTE"), DataDiskCache = new DataSource("DATA_DISK_CACHE"),
            ResourceDiskCache = new DataSource("RESOURCE_DISK_CACHE"), MemoryCache = new DataSource("MEMORY_CACHE");
        public override string ToString() => name;
    }

    public interface IKey : IJavaObject { }
}

namespace Com.Bumptech.Glide.Load.Engine
{
    public sealed class DiskCacheStrategy : Java.Lang.Object
    {
        public static readonly DiskCacheStrategy All = new DiskCacheStrategy(), None = new DiskCacheStrategy(), Data = new DiskCacheStrategy(), Resource = new DiskCacheStrategy(), Automatic = new DiskCacheStrategy();
    }

    public class GlideException : Java.Lang.Exception
    {
        public GlideException(string message) : base(message) { }
        public System.Collections.Generic.IList<Java.Lang.Throwable> RootCauses { get; } = new System.Collections.Generic.List<Java.Lang.Throwable>();
    }
}

namespace Com.Bumptech.Glide.Signature
{
    public sealed class ObjectKey : Java.Lang.Object, Com.Bumptech.Glide.Load.IKey
    {
        public ObjectKey(Java.Lang.Object @object) { Object = @object; }
        public Java.Lang.Object Object { get; }
    }

    public sealed class MediaStoreSignature : Java.Lang.Object, Com.Bumptech.Glide.Load.IKey
    {
        public MediaStoreSignature(string mimeType, long dateModified, int orientation) { MimeType = mimeType; DateModified = dateModified; Orientation = orientation; }
        public string MimeType { get; }
        public long DateModified { get; }
        public int Orientation { get; }
    }
}

namespace Com.Bumptech.Glide.Request
{
    public abstract class BaseRequestOptions : Java.Lang.Object { }

    public class RequestOptions : BaseRequestOptions
    {
        internal int ErrorId, PlaceholderId, Width, Height;
        internal DiskCacheStrategy Strategy;
        RequestOptions With(Action<RequestOptions> set) { set(this); return this; }
        internal RequestOptions Merge(RequestOptions o) => new RequestOptions
        {
            ErrorId = o.ErrorId != 0 ? o.ErrorId : ErrorId, PlaceholderId = o.PlaceholderId != 0 ? o.PlaceholderId : PlaceholderId,
            Width = o.Width > 0 ? o.Width : Width, Height = o.Height > 0 ? o.Height : Height, Strategy = o.Strategy ?? Strategy,
        };
        public RequestOptions Error(int resourceId) => With(r => r.ErrorId = resourceId);
        /// <summary>
        /// The drawable is ignored, so a failed load shows nothing unless an error resource id was
        /// set, unlike Glide, which shows this drawable on failure.
        /// </summary>
        public RequestOptions Error(Drawable drawable) => this;
        public RequestOptions Placeholder(int resourceId) => With(r => r.PlaceholderId = resourceId);
        public RequestOptions Placeholder(Drawable drawable) => this;
        public RequestOptions Override(int width, int height) => With(r => { r.Width = width; r.Height = height; });
        public RequestOptions Override(int size) => Override(size, size);
        public RequestOptions InvokeDiskCacheStrategy(DiskCacheStrategy strategy) => With(r => r.Strategy = strategy);
        public RequestOptions InvokeSignature(Com.Bumptech.Glide.Load.IKey signature) => this;
        /// <summary>
        /// No transformation is applied here or in FitCenter, unlike Glide, which crops or fits the
        /// image to the view's size.
        /// </summary>
        public RequestOptions CenterCrop() => this;
        public RequestOptions FitCenter() => this;
    }

    public interface IRequestListener : IJavaObject
    {
        bool OnLoadFailed(GlideException exception, Java.Lang.Object model, ITarget target, bool isFirstResource);
        bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object model, ITarget target, Com.Bumptech.Glide.Load.DataSource dataSource, bool isFirstResource);
    }

    public interface IRequest : IJavaObject { }
}

namespace Com.Bumptech.Glide.Request.Target
{
    public interface ITarget : IJavaObject
    {
        void OnLoadFailed(Drawable errorDrawable);
        void OnResourceReady(Java.Lang.Object resource, ITransition transition);
    }

    public abstract class BaseTarget : Java.Lang.Object, ITarget
    {
        public virtual void OnLoadFailed(Drawable errorDrawable) { }
        public abstract void OnResourceReady(Java.Lang.Object resource, ITransition transition);
    }

    public abstract class SimpleTarget : BaseTarget
    {
        protected SimpleTarget() { }
        protected SimpleTarget(int width, int height) { }
    }

    public class DrawableImageViewTarget : BaseTarget
    {
        readonly ImageView view;
        public DrawableImageViewTarget(ImageView view) { this.view = view; }
        public override void OnResourceReady(Java.Lang.Object resource, ITransition transition) => view.SetImageDrawable(resource as Drawable);
        public override void OnLoadFailed(Drawable errorDrawable) => view.SetImageDrawable(errorDrawable);
    }
}

namespace Com.Bumptech.Glide.Request.Transition
{
    public interface ITransition : IJavaObject { bool Transition(Java.Lang.Object current, ITransitionViewAdapter adapter); }

    public interface ITransitionViewAdapter : IJavaObject
    {
        Android.Views.View View { get; }
        void SetDrawable(Drawable drawable);
    }

    public interface ITransitionFactory : IJavaObject { ITransition Build(Com.Bumptech.Glide.Load.DataSource dataSource, bool isFirstResource); }

    /// <summary>A cross-fade with no frames: the new drawable is set at once.</summary>
    public class DrawableCrossFadeFactory : Java.Lang.Object, ITransitionFactory
    {
        public ITransition Build(Com.Bumptech.Glide.Load.DataSource dataSource, bool isFirstResource) => new SetAtOnce();
        sealed class SetAtOnce : Java.Lang.Object, ITransition
        {
            public bool Transition(Java.Lang.Object current, ITransitionViewAdapter adapter) { adapter?.SetDrawable(current as Drawable); return adapter != null; }
        }
        public class Builder : Java.Lang.Object
        {
            public Builder() { }
            public Builder(int durationMillis) { }
            public Builder SetCrossFadeEnabled(bool enabled) => this;
            public DrawableCrossFadeFactory Build() => new DrawableCrossFadeFactory();
        }
    }
}
