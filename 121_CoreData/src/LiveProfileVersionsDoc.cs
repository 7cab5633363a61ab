/*
 * Wraps the LIVE_PROFILE_VERSIONS element: a last_modified date attribute plus a LiveProfilesDoc
 * child list, with lookup of one profile by id. Serialization defers to the base GetObjectData.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys;
namespace Core.Data
{
	[Serializable]
	public class LiveProfileVersionsDoc : XactDoc, ISerializable
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LIVE_PROFILE_VERSIONS");

		private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("last_modified");

		private LiveProfilesDoc _liveProfiles;

		protected override XMLTag EleTag
		{
			get
			{
				return LiveProfileVersionsDoc.TAG_ID;
			}
		}
		public XWDateTime LastModified
		{
			get
			{
				return base.ReadDateTime(LiveProfileVersionsDoc.ATTR_LAST_MODIFIED);
			}
			set
			{
				base.Write(LiveProfileVersionsDoc.ATTR_LAST_MODIFIED, value);
			}
		}
		/// <summary>
		/// Created on first use and bound to this element; the setter copies the given list into
		/// that wrapper through Assign instead of replacing the reference.
		/// </summary>
		public LiveProfilesDoc LiveProfiles
		{
			get
			{
				bool flag = this._liveProfiles == null;
				if (flag)
				{
					this._liveProfiles = new LiveProfilesDoc(this);
				}
				return this._liveProfiles;
			}
			set
			{
				bool flag = this._liveProfiles == null;
				if (flag)
				{
					this._liveProfiles = new LiveProfilesDoc(this);
				}
				this._liveProfiles.Assign(value);
			}
		}
		public LiveProfileVersionsDoc() : base(LiveProfileVersionsDoc.TAG_ID)
		{
		}
		public LiveProfileVersionsDoc(LiveProfileVersionsDoc peer) : base(peer)
		{
		}
		public LiveProfileVersionsDoc(XactDoc parent) : base(parent, LiveProfileVersionsDoc.TAG_ID)
		{
		}
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		public void Assign(LiveProfileVersionsDoc peer)
		{
			base.Assign(peer);
		}
		/// <summary>
		/// Dropping the cached wrapper makes the next LiveProfiles access build a new one.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._liveProfiles = null;
		}
		/// <summary>
		/// Returns the first profile whose ID matches, or null when none does.
		/// </summary>
		public LiveProfileDoc GetProfileDoc(int id)
		{
			LiveProfileDoc result;
			bool flag = this.LiveProfiles.Get(id, out result);
			if (!flag)
			{
				result = null;
			}
			return result;
		}
	}
}
