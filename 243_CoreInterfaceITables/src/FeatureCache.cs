using System;
using System.Runtime.Serialization;
using System.Threading;
using Core.Data;

namespace Core.Interface.ITables
{
	/// <summary>
	/// Needs to be marked serializable because the FeatureMethods class propagates to the DrawFile.FeatureMethodsContainer field,
	/// which needs to persist during serialization.
	/// </summary>
	[Serializable]
	class FeatureCache : System.Collections.Generic.Dictionary<string, TestableFeatures>
	{
		/// <summary>
		/// The serialization constructor rebuilds the dictionary contents.
		/// </summary>
		public FeatureCache() { }
		protected FeatureCache(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// The semaphore is not serialized, so after deserialization this field is null.
		/// </summary>
		[NonSerialized]
		SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
		public SemaphoreSlim Lock { get { return _lock; } }
	}
}
