// A plain stand-in of the Android API (Mono.Android's Android.Runtime namespace) for running the app's own code under
// Mono. There is no Java VM: JNIEnv hands out null handles, reads answer with null/zero/false, writes and calls do nothing,
// and strings and arrays are never Java-side, so a binding's Java object never exists (but where a stand-in plays it:
// Java.Interop.JavaStandIns).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>One JNI call argument (an unmanaged value, as stackalloc needs); no VM ever reads it.</summary>
    public struct JValue
    {
        readonly long bits;
        public static JValue Zero = default(JValue);
        public JValue(bool value) { bits = value ? 1 : 0; }
        public JValue(sbyte value) { bits = value; }
        public JValue(char value) { bits = value; }
        public JValue(short value) { bits = value; }
        public JValue(int value) { bits = value; }
        public JValue(long value) { bits = value; }
        /// <summary>
        /// This stub stores a float as the 64 bits of its double value, where Mono.Android's JValue
        /// keeps it as a 32-bit float in the shared union.
        /// </summary>
        public JValue(float value) { bits = BitConverter.DoubleToInt64Bits(value); }
        public JValue(double value) { bits = BitConverter.DoubleToInt64Bits(value); }
        public JValue(IntPtr value) { bits = value.ToInt64(); }
        public JValue(IJavaObject value) { bits = value == null ? 0 : value.Handle.ToInt64(); }
    }

    /// <summary>The JNI calls the bindings make; with no Java VM every handle is null and every call a no-op.</summary>
    public static unsafe class JNIEnv
    {
        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;
        public static IntPtr NewGlobalRef(IntPtr jobject) => IntPtr.Zero;
        public static void DeleteGlobalRef(IntPtr jobject) { }
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;
        public static string GetClassNameFromInstance(IntPtr jobject) => null;
        public static string GetJniName(Type type)
        {
            var reg = (RegisterAttribute)Attribute.GetCustomAttribute(type, typeof(RegisterAttribute), false);
            return reg?.Name ?? type.FullName.Replace('.', '/');
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        // A static field that a stand-in plays (Java.Interop.JavaStandIns) has its value's reference as its ID.
        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => Java.Interop.JavaStandIns.Reference(name + "." + signature);

        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => IntPtr.Zero;
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) { }
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { }
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) { }
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod) { }
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) { }
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) { }
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod) => false;
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => false;
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => false;

        public static bool GetStaticBooleanField(IntPtr jclass, IntPtr jfieldID) => false;
        public static int GetStaticIntField(IntPtr jclass, IntPtr jfieldID) => 0;
        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => jfieldID;
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, bool val) { }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, int val) { }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, long val) { }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, float val) { }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, double val) { }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, IntPtr val) { }

        public static IntPtr NewString(string text) => IntPtr.Zero;
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => null;
        /// <summary>
        /// Returns the object's own handle here, where Mono.Android makes a new local reference to
        /// it.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        public static IntPtr NewArray<T>(T[] array) => IntPtr.Zero;
        public static IntPtr NewArray(Array array, Type elementType) => IntPtr.Zero;
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;
        public static T[] GetArray<T>(IntPtr array_ptr) => null;
        public static void CopyArray<T>(IntPtr src, T[] dest) { }
        public static void CopyArray<T>(T[] src, IntPtr dest) { }
        public static void CopyArray(IntPtr src, Array dest, Type elementType) { }
        public static void CopyArray(Array src, Type elementType, IntPtr dest) { }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged here, unlike Mono.Android, which wraps it so that an
        /// exception thrown in managed code goes to the runtime's unhandled-exception handling
        /// instead of crossing into Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>Peer members of a Java class bound by Xamarin.Android.</summary>
    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType, isInterface) { }
    }

    /// <summary>A java.util.ArrayList seen as a managed list; here it is a plain managed list.</summary>
    public class JavaList : Java.Lang.Object, IList
    {
        protected readonly List<object> items = new List<object>();
        public JavaList() { }
        public JavaList(IEnumerable items) { foreach (var i in items) this.items.Add(i); }
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public bool IsFixedSize => false;
        public bool IsSynchronized => false;
        public object SyncRoot => items;
        object IList.this[int index] { get => items[index]; set => items[index] = value; }
        public int Add(object value) { items.Add(value); return items.Count - 1; }
        public void Clear() => items.Clear();
        public bool Contains(object value) => items.Contains(value);
        public int IndexOf(object value) => items.IndexOf(value);
        public void Insert(int index, object value) => items.Insert(index, value);
        public void Remove(object value) => items.Remove(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        /// <summary>
        /// A non-zero handle gives a new empty list here, where Mono.Android wraps the Java list
        /// the handle refers to; a zero handle gives null in both.
        /// </summary>
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList();
        /// <summary>
        /// Always gives a zero handle here, where Mono.Android copies the list into a new Java
        /// ArrayList.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IList list) => IntPtr.Zero;
    }

    /// <summary>A java.util.Set seen as a managed collection; here it is a plain managed set.</summary>
    public class JavaSet : Java.Lang.Object, ICollection
    {
        protected readonly HashSet<object> items = new HashSet<object>();
        public JavaSet() { }
        public JavaSet(IEnumerable items) { foreach (var i in items) this.items.Add(i); }
        public int Count => items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => items;
        public void Add(object item) => items.Add(item);
        public bool Contains(object item) => items.Contains(item);
        public void CopyTo(Array array, int index) { foreach (var i in items) array.SetValue(i, index++); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class JavaList<T> : JavaList, IList<T>
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
        public T this[int index] { get => (T)items[index]; set => items[index] = value; }
        public void Add(T item) => items.Add(item);
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => items.Cast<T>().ToList().CopyTo(array, arrayIndex);
        public int IndexOf(T item) => items.IndexOf(item);
        public void Insert(int index, T item) => items.Insert(index, item);
        public bool Remove(T item) => items.Remove(item);
        IEnumerator<T> IEnumerable<T>.GetEnumerator() => items.Cast<T>().GetEnumerator();

        /// <summary>
        /// As with the non-generic FromJniHandle, a non-zero handle gives an empty list here, and
        /// so does JavaArray below, instead of the Java collection's elements.
        /// </summary>
        public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList<T>();
        public static IntPtr ToLocalJniHandle(IList<T> list) => IntPtr.Zero;
    }

    /// <summary>A Java array seen as a managed list; here it is a plain managed list.</summary>
    public class JavaArray<T> : JavaList<T>
    {
        public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaArray<T>();
        public static new IntPtr ToLocalJniHandle(IList<T> list) => IntPtr.Zero;
    }
}
