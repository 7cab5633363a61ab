// A plain stand-in of the Android API (Mono.Android's Java.Lang namespace) for running the app's own code under Mono.
// Java.Lang.Object is a plain managed object here: with no Java VM its Handle stays null, and a Java reference handed
// back by the (absent) VM is null, so GetObject answers null, but for an object a stand-in plays (Java.Interop.JavaStandIns).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => JavaStandIns.Peer<T>(handle);
        /// <summary>
        /// Always null in this stub, unlike Xamarin, which wraps the Java object behind the handle.
        /// </summary>
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public T JavaCast<T>() where T : class, IJavaObject => this as T;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        public virtual new int GetHashCode() => base.GetHashCode();
        public virtual bool Equals(Object obj) => base.Equals(obj);
        public override string ToString() => base.ToString();

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(double value) => new Double(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
        public static explicit operator int(Object value) => ((Integer)value).IntValue();

        System.Collections.IList arrayItems;
        /// <summary>A Java array of the given values (Xamarin's JavaArray wrapper); ToArray gives them back.</summary>
        public static Object FromArray<T>(T[] value) => value == null ? null : new Object { arrayItems = (T[])value.Clone() };
        public T[] ToArray<T>()
        {
            if (arrayItems == null) throw new InvalidCastException("Not a Java array.");
            var result = new T[arrayItems.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)arrayItems[i];
            return result;
        }
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object, IComparable
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Every enum compares equal, has ordinal 0 and has a null name in this stub, unlike Java,
        /// where these come from the constant's declaration.
        /// </summary>
        public int CompareTo(object obj) => 0;
        public int Ordinal() => 0;
        public string Name() => null;
    }

    public interface ICharSequence : IJavaObject, System.Collections.Generic.IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public override string ToString() => value;
        public char CharAt(int index) => value[index];
        public int Length() => value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(value.Substring(start, end - start));
        public System.Collections.Generic.IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => value.GetEnumerator();
        public override bool Equals(object obj) => obj is String s ? s.value == value : false;
        public override int GetHashCode() => value.GetHashCode();
        /// <summary>Java's String.format for the specifiers resources use (%s, %d, %1$s, %.2f, %%).</summary>
        public static string Format(string format, params Object[] args)
        {
            if (format == null) return null;
            int next = 0;
            // Flags other than '-' only pad with spaces, and x and X print the argument's ToString
            // rather than hexadecimal, unlike Java. For example, %05d of 42 gives "   42" rather
            // than "00042".
            return System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sdfxXc%n])", m =>
            {
                char conv = m.Groups[5].Value[0];
                if (conv == '%') return "%";
                if (conv == 'n') return "\n";
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                object arg = args != null && index < args.Length ? args[index] : null;
                string text = arg?.ToString() ?? "null";
                if (conv == 'f' && double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d))
                    text = d.ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), System.Globalization.CultureInfo.InvariantCulture);
                int width = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
                return m.Groups[2].Value.Contains("-") ? text.PadRight(width) : text.PadLeft(width);
            });
        }
    }

    /// <summary>Xamarin's string helpers over a char sequence.</summary>
    public static class ICharSequenceExtensions
    {
        public static string SubSequence(this ICharSequence self, int start, int end) => self?.SubSequenceFormatted(start, end)?.ToString();
    }

    /// <summary>java.lang.Character's tests of a char.</summary>
    public static class Character
    {
        public static bool IsDigit(char ch) => char.IsDigit(ch);
        public static bool IsLetterOrDigit(char ch) => char.IsLetterOrDigit(ch);
    }

    /// <summary>java.lang.Math: rounding (half up, as Java's), Min and Max.</summary>
    public static class Math
    {
        public static float Min(float a, float b) => System.Math.Min(a, b);
        public static float Max(float a, float b) => System.Math.Max(a, b);
        public static int Min(int a, int b) => System.Math.Min(a, b);
        public static int Max(int a, int b) => System.Math.Max(a, b);
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5d);
    }

    public sealed class Class : Object
    {
        public Class(System.Type type) { Type = type; }
        public System.Type Type { get; }
        public string Name => Type.FullName;
        public ClassLoader ClassLoader => new ClassLoader();
        public static Class FromType(System.Type type) => new Class(type);
        public Java.Lang.Reflect.Field GetDeclaredField(string name) => new Java.Lang.Reflect.Field(Type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) ?? throw new NoSuchFieldException(name));
    }

    public class ClassLoader : Object { }

    public class Thread : Object, IRunnable
    {
        readonly Action run;
        public Thread() { }
        public Thread(Action runHandler) { run = runHandler; }
        public Thread(IRunnable runnable) { run = runnable.Run; }
        protected Thread(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Name { get; set; }
        public virtual void Run() => run?.Invoke();
        /// <summary>
        /// Start runs Run on a background .NET thread, so the process can exit before it finishes,
        /// unlike a Java thread, which is non-daemon by default and keeps the VM alive.
        /// </summary>
        public void Start() { var t = new System.Threading.Thread(Run) { IsBackground = true }; t.Start(); }
        /// <summary>
        /// Each call gives a new, unnamed Thread with nothing to run, unlike Java, which returns
        /// the object of the thread that is running.
        /// </summary>
        public static Thread CurrentThread() => new Thread();
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }

    public static class JavaSystem
    {
        /// <summary>
        /// Every key gives null in this stub, unlike Java, which answers standard properties such
        /// as the line separator.
        /// </summary>
        public static string GetProperty(string key) => null;
    }

    public sealed class Boolean : Object
    {
        readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public Boolean(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public bool BooleanValue() => value;
        public override string ToString() => value ? "true" : "false";
        public static explicit operator bool(Boolean value) => value.value;
    }

    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public override string ToString() => value.ToString();
        public static explicit operator int(Integer value) => value.value;
    }

    public sealed class Float : Object
    {
        readonly float value;
        public Float(float value) { this.value = value; }
        public float FloatValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public static explicit operator float(Float value) => value.value;
    }

    public sealed class Long : Object
    {
        readonly long value;
        public Long(long value) { this.value = value; }
        public override string ToString() => value.ToString();
    }

    public abstract class Number : Object
    {
        public abstract double DoubleValue();
    }

    public sealed class Double : Number
    {
        readonly double value;
        public Double(double value) { this.value = value; }
        public override double DoubleValue() => value;
        /// <summary>
        /// ToString uses the current culture and .NET's own format. For example, 1.0 gives "1" here
        /// but "1.0" in Java, and under a comma-decimal culture 1.5 gives "1,5".
        /// </summary>
        public override string ToString() => value.ToString();
    }

    /// <summary>Java's exception root; a managed exception here.</summary>
    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        public Throwable Cause => InnerException as Throwable;
        public void PrintStackTrace() => Console.Error.WriteLine(this);
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, Throwable cause) : base(message, cause) { }
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    public class OutOfMemoryError : Error
    {
        public OutOfMemoryError() { }
        public OutOfMemoryError(string message) : base(message) { }
    }

    public class NoSuchFieldException : Exception
    {
        public NoSuchFieldException(string message) : base(message) { }
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    /// <summary>A Runnable that runs the given action.</summary>
    public sealed class Runnable : Object, IRunnable
    {
        readonly Action handler;
        public Runnable(Action handler) { this.handler = handler; }
        public void Run() => handler?.Invoke();
    }
}

namespace Java.Net
{
    [Register("java/net/Socket", DoNotGenerateAcw = true)]
    public class Socket : Java.Lang.Object
    {
        public Socket() { }
        protected Socket(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

