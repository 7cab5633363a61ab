// A plain stand-in of the Android API (Mono.Android's Java.Interop layer) for running the app's own code under Mono.
// There is no Java VM here: peer member lookups and invocations answer with null references, zeros and false,
// so a binding's Java object never exists and calls into it do nothing, but where a stand-in plays a library's Java side
// (JavaStandIns).
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
        public bool IsValid => Handle != IntPtr.Zero;
    }

    /// <summary>One JNI call argument (an unmanaged value, as stackalloc needs); no VM ever reads it.</summary>
    public struct JniArgumentValue
    {
        readonly long bits;
        public JniArgumentValue(bool value) { bits = value ? 1 : 0; }
        public JniArgumentValue(sbyte value) { bits = value; }
        public JniArgumentValue(char value) { bits = value; }
        public JniArgumentValue(short value) { bits = value; }
        public JniArgumentValue(int value) { bits = value; }
        public JniArgumentValue(long value) { bits = value; }
        public JniArgumentValue(float value) { bits = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(double value) { bits = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(IntPtr value) { bits = value.ToInt64(); }
        public JniArgumentValue(JniObjectReference value) { bits = value.Handle.ToInt64(); }
        public JniArgumentValue(IJavaPeerable value) { bits = value == null ? 0 : value.PeerReference.Handle.ToInt64(); }
    }

    public class JniType
    {
        public JniType(string name) { Name = name; }
        public string Name { get; }
        // No Java class exists: its reference is null.
        public JniObjectReference PeerReference => default(JniObjectReference);
    }

    /// <summary>Java peer members of one Java class: with no VM, every call answers with the type's default.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface = false)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods();
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields();
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        public unsafe sealed class JniInstanceMethods
        {
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default(JniObjectReference);
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default(JniObjectReference);
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default(JniObjectReference);
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public short InvokeVirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        }

        public unsafe sealed class JniStaticMethods
        {
            /// <summary>
            /// No Java method is called here. The handle is the member's place in JavaStandIns plus
            /// one. An unregistered member gets index -1 and so handle 0, a null reference. The
            /// third registered member gets handle 3, which JavaStandIns.Peer maps back to entry 2.
            /// </summary>
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => new JniObjectReference(JavaStandIns.Reference(encodedMember));
            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
            public short InvokeInt16Method(string encodedMember, JniArgumentValue* parameters) => 0;
        }

        public sealed class JniInstanceFields
        {
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => default(JniObjectReference);
            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => false;
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => 0;
            public double GetDoubleValue(string encodedMember, IJavaPeerable self) => 0;
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, int value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, long value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, float value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, double value) { }
        }

        public sealed class JniStaticFields
        {
            public JniObjectReference GetObjectValue(string encodedMember) => default(JniObjectReference);
            public bool GetBooleanValue(string encodedMember) => false;
            public int GetInt32Value(string encodedMember) => 0;
            public double GetDoubleValue(string encodedMember) => 0;
            public void SetValue(string encodedMember, JniObjectReference value) { }
            public void SetValue(string encodedMember, bool value) { }
            public void SetValue(string encodedMember, int value) { }
            public void SetValue(string encodedMember, long value) { }
            public void SetValue(string encodedMember, float value) { }
            public void SetValue(string encodedMember, double value) { }
        }
    }

    /// <summary>
    /// The Java side of a bound library, where a stand-in plays it (stubs/): the objects its static methods and fields
    /// answer, by JNI member and signature ("getInstance.(Landroid/content/Context;)Lch/alrinor/sdk/Devices/DeviceManager;",
    /// "scanConfig.Lch/alrinor/sdk/Devices/ScanConfig;"). A Java reference to one is its place among them, plus one
    /// (Java.Lang.Object.GetObject answers the object); other members still answer null.
    /// </summary>
    public static class JavaStandIns
    {
        static readonly List<KeyValuePair<string, IJavaPeerable>> statics = new List<KeyValuePair<string, IJavaPeerable>>();

        public static void Add(string member, IJavaPeerable value)
        {
            lock (statics) statics.Add(new KeyValuePair<string, IJavaPeerable>(member, value));
        }

        internal static IntPtr Reference(string member)
        {
            lock (statics) return (IntPtr)(statics.FindIndex(s => s.Key == member) + 1);
        }

        internal static T Peer<T>(IntPtr reference) where T : class
        {
            lock (statics) return reference == IntPtr.Zero ? null : statics[(int)reference - 1].Value as T;
        }
    }

    /// <summary>Maps Java package names to managed types; with no Java VM nothing ever asks, but the tables are kept.</summary>
    public static class TypeManager
    {
        static readonly List<KeyValuePair<string, Converter<string, Type>>> packages = new List<KeyValuePair<string, Converter<string, Type>>>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (TypeManager.packages)
                for (int i = 0; i < packages.Length; i++)
                    TypeManager.packages.Add(new KeyValuePair<string, Converter<string, Type>>(packages[i], lookups[i]));
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
            {
                int colon = m.IndexOf(':');
                if (colon > 0 && m.Substring(0, colon) == javaType)
                    return m.Substring(colon + 1);
            }
            return null;
        }
    }

    /// <summary>Installs one listener implementor on first subscription and clears it when the last handler leaves.</summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator,
            Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = null;
            if (implementor == null || (impl = implementor.Target as TImplementor) == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty,
            Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null)
                return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(impl);
                implementor = null;
            }
        }
    }
}
