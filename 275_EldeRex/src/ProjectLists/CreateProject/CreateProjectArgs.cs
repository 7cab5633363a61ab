/*
 * Carries the choices for a new project (name code, profile code, project type as an int, loss
 * code and description) between Android components by writing them to a Parcel and rebuilding them
 * from one through the exported CREATOR.
 */
using System;
using Android.OS;
using Android.Runtime;

namespace EldeRex.ProjectLists.CreateProject
{
	public class CreateProjectArgs : Java.Lang.Object, IParcelable
	{
		public String ProjectCode;
		public String ProfileCode;
		public int ProjectType;
		public String LossCode;
		public String LossDesc;

		public CreateProjectArgs()
		{
		}

		public CreateProjectArgs(Parcel parcel)
		{
			ProjectCode = parcel.ReadString();
			ProfileCode = parcel.ReadString();
			ProjectType = parcel.ReadInt();
			LossCode = parcel.ReadString();
			LossDesc = parcel.ReadString();
		}

		public int DescribeContents()
		{
			return 0;
		}

		/// <summary>
		/// Write order must match the read order in the Parcel constructor exactly; swapping any
		/// two writes would hand values to the wrong fields when the object is rebuilt.
		/// </summary>
		public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
		{
			dest.WriteString(ProjectCode);
			dest.WriteString(ProfileCode);
			dest.WriteInt(ProjectType);
			dest.WriteString(LossCode);
			dest.WriteString(LossDesc);
		}

		/// <summary>
		/// Android looks up a static CREATOR field to rebuild the object from a Parcel, and
		/// ExportField exposes this method's result under that name.
		/// </summary>
		[Java.Interop.ExportField("CREATOR")]
		public static CreateProjectArgsCreator InitializeCreator()
		{
			return new CreateProjectArgsCreator();
		}

		public class CreateProjectArgsCreator : Java.Lang.Object, IParcelableCreator
		{
			public Java.Lang.Object CreateFromParcel(Parcel source)
			{
				return new CreateProjectArgs(source);
			}

			public Java.Lang.Object[] NewArray(int size)
			{
				return new CreateProjectArgs[size];
			}
		}
	}
}
