// A plain stand-in of the Android API (Mono.Android's Java.Lang.Reflect, Java.Lang.Annotation, Java.Nio.FileNio,
// Java.Util.Zip, Java.Util.Logging, Javax.Net.Ssl, Javax.Microedition.Khronos, Android.Opengl, Android.App.Job
// namespaces, and the binding attributes of Android.Runtime and Java.Interop) for running the app's own code under Mono:
// only what the app names; OpenGL surfaces have no GL context here and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    /// <summary>A java.util.HashMap seen as a managed dictionary; here a plain managed dictionary.</summary>
    public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
    {
        readonly Dictionary<K, V> map = new Dictionary<K, V>();
        public JavaDictionary() { }
        public JavaDictionary(IDictionary<K, V> items) { foreach (var kv in items) map[kv.Key] = kv.Value; }
        public V this[K key] { get => map.TryGetValue(key, out var v) ? v : default(V); set => map[key] = value; }
        public ICollection<K> Keys => map.Keys;
        public ICollection<V> Values => map.Values;
        public int Count => map.Count;
        public bool IsReadOnly => false;
        public void Add(K key, V value) => map.Add(key, value);
        public void Add(KeyValuePair<K, V> item) => map.Add(item.Key, item.Value);
        public void Clear() => map.Clear();
        public bool Contains(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)map).Contains(item);
        public bool ContainsKey(K key) => map.ContainsKey(key);
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((ICollection<KeyValuePair<K, V>>)map).CopyTo(array, arrayIndex);
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => map.GetEnumerator();
        public bool Remove(K key) => map.Remove(key);
        public bool Remove(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)map).Remove(item);
        public bool TryGetValue(K key, out V value) => map.TryGetValue(key, out value);
        IEnumerator IEnumerable.GetEnumerator() => map.GetEnumerator();
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
        public Type[] Throws { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Java.Lang.Reflect
{
    /// <summary>A field of a managed type looked up by name (through .NET reflection).</summary>
    public sealed class Field : Java.Lang.Object
    {
        readonly global::System.Reflection.FieldInfo info;
        public Field(global::System.Reflection.FieldInfo info) { this.info = info; }
        public string Name => info.Name;
        public bool Accessible { get; set; }
        /// <summary>The value, a primitive boxed as Java boxes it (a float as Java.Lang.Float).</summary>
        public Java.Lang.Object Get(Java.Lang.Object obj) { var v = info.GetValue(obj); return v is float f ? new Java.Lang.Float(f) : v as Java.Lang.Object; }
        public bool GetBoolean(Java.Lang.Object obj) => (bool)info.GetValue(obj);
        public void Set(Java.Lang.Object obj, Java.Lang.Object value) => info.SetValue(obj, value);
    }
}

namespace Java.Lang.Annotation
{
    public interface IAnnotation : IJavaObject { }
}

namespace Java.Nio.FileNio
{
    public enum StandardCopyOption { ReplaceExisting, CopyAttributes, AtomicMove }
}

namespace Java.Util.Zip
{
    public class Adler32 : Java.Lang.Object { }
}

namespace Java.Util.Logging
{
    public class LogRecord : Java.Lang.Object { }
}

namespace Javax.Net.Ssl
{

    public class SSLException : Java.IO.IOException
    {
        public SSLException(string reason) : base(reason) { }
    }
}

namespace Javax.Microedition.Khronos.Egl
{
    public interface EGLConfig : IJavaObject { }
}

namespace Javax.Microedition.Khronos.Opengles
{
    public interface IGL : IJavaObject { }
    public interface IGL10 : IGL { }
}

namespace Android.Opengl
{
    /// <summary>A GL surface with no GL context: it draws nothing.</summary>
    public class GLSurfaceView : Android.Views.SurfaceView
    {
        public GLSurfaceView(Context context) : base(context) { }
        public GLSurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// OnPause and OnResume do nothing in this stub, unlike Android, where they pause and
        /// resume the render thread.
        /// </summary>
        public virtual void OnPause() { }
        public virtual void OnResume() { }
        public interface IRenderer : IJavaObject
        {
            void OnDrawFrame(Javax.Microedition.Khronos.Opengles.IGL10 gl);
            void OnSurfaceChanged(Javax.Microedition.Khronos.Opengles.IGL10 gl, int width, int height);
            void OnSurfaceCreated(Javax.Microedition.Khronos.Opengles.IGL10 gl, Javax.Microedition.Khronos.Egl.EGLConfig config);
        }
    }

    public static class GLUtils
    {
        /// <summary>
        /// Uploads nothing in this stub, unlike Android, which loads the bitmap into the bound
        /// texture.
        /// </summary>
        public static void TexImage2D(int target, int level, Android.Graphics.Bitmap bitmap, int border) { }
    }
}

namespace Android.App.Job
{
    public class JobInfo : Java.Lang.Object
    {
        public int Id { get; private set; }
        public class Builder : Java.Lang.Object
        {
            readonly int id;
            /// <summary>
            /// The service is ignored here, and Build sets only the id.
            /// </summary>
            public Builder(int jobId, ComponentName jobService) { id = jobId; }
            public JobInfo Build() => new JobInfo { Id = id };
        }
    }
}
