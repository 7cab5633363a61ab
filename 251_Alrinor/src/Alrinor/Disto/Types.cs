/*
 * Binds one Java holder class and three of its nested Java enum classes as managed peers. Each
 * class keeps its own static JniPeerMembers, keyed by its JNI name, and returns it from
 * JniPeerMembers, so any member lookup resolves against that exact Java class. Wrappers are made
 * only from an existing Java reference through the (IntPtr, JniHandleOwnership) constructors, and
 * the nested enums expose no values or methods here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Alrinor.Disto
{
	/// <summary>
	/// Binds the SDK's ch/alrinor/sdk/Types holder of enums (its commands, connection and device types); the
	/// tree's binding lacked it while Device, ResponseUpdate and the type registrations name it. Only the
	/// enum classes they name are bound.
	/// </summary>
	[global::Android.Runtime.Register ("ch/alrinor/sdk/Types", DoNotGenerateAcw=true)]
	public class Types : global::Java.Lang.Object
	{
		/// <summary>
		/// Keyed by the same JNI name as the Register attribute, so lookups go to the outer Java
		/// class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Types", typeof (Types));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the handle.
		/// </summary>
		protected Types (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("ch/alrinor/sdk/Types$Commands", DoNotGenerateAcw=true)]
		public sealed class Commands : global::Java.Lang.Enum
		{
			/// <summary>
			/// Each nested class declares its own _members, which hides the outer one; the "$" is
			/// Java's nested-class separator in the name.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Types$Commands", typeof (Commands));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Internal, so only this assembly or the runtime creates these wrappers.
			/// </summary>
			internal Commands (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[Register ("ch/alrinor/sdk/Types$ConnectionType", DoNotGenerateAcw=true)]
		public sealed class ConnectionType : global::Java.Lang.Enum
		{
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Types$ConnectionType", typeof (ConnectionType));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			internal ConnectionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[Register ("ch/alrinor/sdk/Types$DeviceType", DoNotGenerateAcw=true)]
		public sealed class DeviceType : global::Java.Lang.Enum
		{
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ch/alrinor/sdk/Types$DeviceType", typeof (DeviceType));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			internal DeviceType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
