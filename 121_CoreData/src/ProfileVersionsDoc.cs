using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Core.Sys;
using Core.Data;

namespace Core.Data
{
	/// <summary>
	/// A program version allowed for a profile, with its expiration date.
	/// </summary>
	public class AllowedVersionDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ALLOWED_VERSION");
		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
		private static readonly XMLTag ATTR_EXPIRATION_DATE = XMLTagStrings.GetTag("expiration_date");

		/// <summary> Default constructor. Builds element tag ID.
		/// </summary>
		public AllowedVersionDoc(): base(TAG_ID) {}
	
		/// <summary>Copy constructor.
		/// </summary>
		public AllowedVersionDoc(AllowedVersionDoc peer) : base(peer) {}
	
		/// <summary>Overrides EleTag property.
		/// </summary>
		protected override XMLTag EleTag 
		{
			get { return TAG_ID; }
		}
		
		public string ActualVersion
		{
			get { return ReadString (ATTR_VERSION); }
			set { Write (ATTR_VERSION, value); }
		}

		public XWDateTime ExpirationDate
		{
			get { return ReadDateTime(ATTR_EXPIRATION_DATE); }
			set { Write (ATTR_EXPIRATION_DATE, value); }
		}


		/// <summary>
		/// Copy the peer attributes to this doc.
		/// </summary>
		/// <param name="peer"></param>
		public void Assign (AllowedVersionDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Returns the actual version as the key.
		/// </summary>
		/// <returns></returns>
		public override string GetKey()
		{
			return ActualVersion;
		}

		public bool SameAs ([NotNull] AllowedVersionDoc peer)
		{
			// Remember when you add attributes to the AllowedVersionDoc to make sure that this routine is updated.

			// 1. Check attribute values of each
      if (this.ActualVersion != peer.ActualVersion)
        return false;
      // Dates are compared with XWDateTime's != operator, so equality follows that type's rules.
      if (this.ExpirationDate != peer.ExpirationDate)
        return false;

		return true;
		}
	}

  /// <summary> Contains a collection of AllowedVersionDoc.
  /// </summary>
  public class AllowedVersionsDoc : XactDocContainer<AllowedVersionDoc>
  {
	  private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ALLOWED_VERSIONS");
	
	  /// <summary> Default Constructor. Build sorted collection by element tag ID.
	  /// </summary>
	  public AllowedVersionsDoc(): base (TAG_ID) {}
    
    /// <summary> Copy Constructor
	  /// </summary>
	  public AllowedVersionsDoc (AllowedVersionsDoc peer): base (peer) {}

    public AllowedVersionsDoc (XactDoc parent) : base (parent, TAG_ID){}

	  protected override XMLTag EleTag
	  {
		  get { return TAG_ID; }
	  }
    /// <summary> Assign one object to another.
	  /// </summary>
	  /// <param name="peer">Object being assigned</param>
	  public void Assign (AllowedVersionsDoc peer)
	  {
		  base.Assign(peer);
	  }
  }
	
	/// <summary>
	/// A profile and the program versions allowed for it.
	/// </summary>
	public class ProfileVersionDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILE_VERSION");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");	//be careful of using previous attribute name
		private AllowedVersionsDoc _allowedVersions = null;

		/// <summary> Default construction. Create tag PROFILE_VERSION.
		/// </summary>
		public ProfileVersionDoc(): base(TAG_ID){}
	
		/// <summary>Copy constructor
		/// </summary>
		/// <param name="peer"></param>
		public ProfileVersionDoc(ProfileVersionDoc peer): base(peer){}
	
		/// <summary>Retrieve the element tag of the object for the base.
		/// </summary>
		protected override XMLTag EleTag
		{
			get{ return TAG_ID;}
		}


		public int ID
		{
			get
			{
				return ReadInt(ATTR_ID);
			}
			set 
			{
				Write(ATTR_ID, value);
			}
		}

		public AllowedVersionsDoc AllowedVersions
		{
			get
			{
				// The child container is created lazily and bound to this doc as its parent.
				// DestroySubElements clears it so it is rebuilt after the doc changes.
				if (_allowedVersions == null)
					_allowedVersions = new AllowedVersionsDoc (this);
				return _allowedVersions;
			}
			set
			{
				// The setter copies the value into the existing container and never replaces the
				// reference, so earlier holders of AllowedVersions still see the update.
				AllowedVersions.Assign(value);
			}
		}

		/// <summary>
		/// Copy the peer attributes to this doc.
		/// </summary>
		/// <param name="peer"></param>
		public void Assign(ProfileVersionDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			this._allowedVersions = null;
		}

		/// <summary>
		/// Returns the profile ID as the key.
		/// </summary>
		/// <returns></returns>
		public override string GetKey()
		{
			// Keys are decimal strings of the ID, so lookups must use id.ToString() to match.
			return ID.ToString ();
		}

		public bool SameAs ([NotNull] ProfileVersionDoc peer)
		{
		
			// Remember when you add attributes to the ProfileVersionDoc to make sure that this routine is updated.

			// 1. Check attribute values of each
			if (this.ID != peer.ID)
				return false;
		
			// The count check makes the one-way walk below enough. Every key here must exist in
			// peer, and peer holds no extra entries.
			if (this.AllowedVersions.Count != peer.AllowedVersions.Count) 
				return false;

			AllowedVersionDoc allowedPeer;
			AllowedVersionDoc allowedThisDoc;

			if (this.AllowedVersions.GetFirst (out allowedThisDoc))
			{
				do
				{
					// The match is found by version key, not by position, so differing order
					// between the two docs does not matter.
					if(!peer.AllowedVersions.Get (allowedThisDoc.ActualVersion, out allowedPeer))
						return false;
					if (!allowedThisDoc.SameAs (allowedPeer))
						return false;
				}
				while (this.AllowedVersions.GetNext (ref allowedThisDoc));
			}

			return true;
		}

		public AllowedVersionDoc GetAllowedVersionDoc (string actualVersion)
		{
			AllowedVersionDoc allowedVersionDoc;

			if (this.AllowedVersions.Get (actualVersion, out allowedVersionDoc))
				return allowedVersionDoc;

			return null;

		}
	}

	public class ProfileVersionsDoc : XactDocContainer<ProfileVersionDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILE_VERSIONS");

		/// <summary> Default Constructor. Build sorted collection by element tag ID.
		/// </summary>
		public ProfileVersionsDoc (): base (TAG_ID) {}

		/// <summary> Copy Constructor
		/// </summary>
		public ProfileVersionsDoc (ProfileVersionsDoc peer): base (peer) {}

		public ProfileVersionsDoc (XactDoc parent) : base (parent, TAG_ID){}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
		/// <summary> Assign one object to another.
		/// </summary>
		/// <param name="peer">Object being assigned</param>
		public void Assign (ProfileVersionsDoc peer)
		{
			base.Assign(peer);
		}
		/// <summary> Gets the profile version doc stored under the specified id
		/// </summary>
		/// <param name="id"> The profile id to look up
		/// </param>
		/// <param name="doc">The reference to the returned doc
		/// </param>
		/// <returns> True if the id is found, false otherwise
		///	</returns>
		public bool Get (int id, out ProfileVersionDoc doc)
		{
			return base.Get(id.ToString(), out doc);
		}
	}


	/// <summary>
	/// The program versions allowed for each profile.
	/// </summary>
	[Serializable()]
	public class AllowedProfileVersionsDoc : XactDoc, ISerializable
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ALLOWED_PROFILE_VERSIONS");
		private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("last_modified");
		private ProfileVersionsDoc _profileVersions = null;

		/// <summary> Default construction. Create tag ALLOWED_PROFILE_VERSIONS.
		/// </summary>
		public AllowedProfileVersionsDoc(): base(TAG_ID){}
	
		/// <summary>Copy constructor
		/// </summary>
		/// <param name="peer"></param>
		public AllowedProfileVersionsDoc(AllowedProfileVersionsDoc peer): base(peer){}
		public AllowedProfileVersionsDoc (XactDoc parent) : base (parent, TAG_ID){}

	


		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}

	
	
		/// <summary>Retrieve the element tag of the object for the base.
		/// </summary>
		protected override XMLTag EleTag
		{
			get{ return TAG_ID;}
		}


		public XWDateTime LastModified
		{
			get
			{
				return ReadDateTime(ATTR_LAST_MODIFIED);
			}
			set 
			{
				Write(ATTR_LAST_MODIFIED, value);
			}
		}

		public ProfileVersionsDoc ProfileVersions
		{
			get
			{
				if (_profileVersions == null)
					_profileVersions = new ProfileVersionsDoc (this);
				return _profileVersions;
			}
			set
			{
				ProfileVersions.Assign(value);
			}
		}

		/// <summary>
		/// Copy the peer attributes to this doc.
		/// </summary>
		/// <param name="peer"></param>
		public void Assign(AllowedProfileVersionsDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			this._profileVersions = null;
		}

	public bool SameAs ([NotNull] AllowedProfileVersionsDoc peer, bool includeLastModified)
		{
		
      // Remember when you add attributes to the AllowedProfileVersionsDoc to make sure that this routine is updated.

      // 1. Check attribute values of each
      if (includeLastModified) {
        // Callers pass false to compare only the content, ignoring when it was last saved.
        if (LastModified != peer.LastModified)
          return false;
      }

		



			if (this.ProfileVersions.Count != peer.ProfileVersions.Count) 
				return false;

			ProfileVersionDoc profPeer;
			ProfileVersionDoc profThisDoc;

			if (this.ProfileVersions.GetFirst (out profThisDoc))
			{
				do
				{
					// GetKey gives the ID as a string, which is the key ProfileVersionsDoc uses.
					if(!peer.ProfileVersions.Get (profThisDoc.GetKey(), out profPeer))
						return false;
					if (!profThisDoc.SameAs (profPeer))
						return false;
				}
				while (this.ProfileVersions.GetNext (ref profThisDoc));
			}

			return true;
		}

		public ProfileVersionDoc GetProfileVersionDoc (int id)
		{
			ProfileVersionDoc profVersionDoc;

			if (this.ProfileVersions.Get (id.ToString(), out profVersionDoc))
				return profVersionDoc;

			return null;
		}

		public AllowedVersionDoc GetAllowedVersionDoc (int id, string actualVersion)
		{
			ProfileVersionDoc profVersionDoc;

			profVersionDoc = this.GetProfileVersionDoc(id);

			if (profVersionDoc == null)
				return null;

			return profVersionDoc.GetAllowedVersionDoc (actualVersion);

		}
	}

  public class ProgramUpdatesDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst<ProgramUpdateDoc>
  {
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("FILES");
    private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

	  public ProgramUpdatesDoc() : base (TAG_ID) {}
    public ProgramUpdatesDoc (ProgramUpdatesDoc peer) : base (peer) {}
    public ProgramUpdatesDoc (XactDoc parent) : base (parent, TAG_ID){}

	  protected override XMLTag EleTag
	  {
		  get { return TAG_ID; }
	  }

    public string RunOnVersion
    {
      get { return ReadString (ATTR_VERSION);  }
      set { Write (ATTR_VERSION, value);  }
    }

    /// <summary>
    /// This update ONLY runs on the specified version.  Note if blank, runs on all versions.
    /// </summary>
    /// <returns>True if this update needs to run on the current runtime now.</returns>
    public bool AllowedOnCurrentVersion
    {
      get 
      {
        return IsAllowedOnCurrentVersion(RunOnVersion);
      }
    }
    public static bool IsAllowedOnCurrentVersion(string runOnVersion)
    {
      bool ret;

      ret = true;
      if (!String.IsNullOrEmpty(runOnVersion))
      {
        // if process version AND file version specified (Like "5.2";;)
        runOnVersion = runOnVersion + ".";
        String exeVersion = BuildNo.EXE_VERSION + ".";

        // Starts with allows a value of 5.2 to run on a 5.2.1.1
        if (!exeVersion.ToLower().StartsWith(runOnVersion.ToLower()))
          ret = false; // Maybe not allowed
      }
      return (ret);

    }
    // Writing functionality ...

    public void Add(ProgramUpdateDoc doc)
    {
      // Any entry with the same file name is dropped first, so adding a file again replaces it
      // rather than duplicating it.
      Remove(doc.Filename);
      AppendChild(doc);
    }
    public void Remove(string filename)
    {
      ProgramUpdateDoc doc;

      if (Get(filename, out doc))
        Remove(doc);
    }
    public void RemoveAll()
    {
      RemoveAllChildren();
    }
    public void Remove(ProgramUpdateDoc doc)
    {
      RemoveChild(doc, null);
    }

    // READING functionality ...

    public bool Get(string filename, out ProgramUpdateDoc doc)
    {
      // This is a linear scan with a case-sensitive name match, so "A.dll" and "a.dll" are
      // separate entries.
      if (GetFirst(out doc)) 
      {
        do
        {
          if (doc.Filename == filename) 
            return true;
        }
        while (GetNext(ref doc));
      }            
      return false;
    }

    public bool GetFirst (out ProgramUpdateDoc doc) 
    {	 
      // A fresh wrapper is made for each step, so documents handed out by earlier calls are never
      // reused or changed by iteration.
      ProgramUpdateDoc childDoc = new ProgramUpdateDoc ();
      if (GetFirstChild (childDoc)) 
      {
        doc = childDoc;
        return true;
      }	
      doc = null;
      return false;   
    }
	
    public bool GetLast (ProgramUpdateDoc doc) 
    {   
      return GetLastChild (doc);
    }

    public bool GetNext (ProgramUpdateDoc doc, out ProgramUpdateDoc nextDoc) 
    {
      ProgramUpdateDoc childDoc = new ProgramUpdateDoc ();
      if (GetNextChild (doc, childDoc)) 
      {
        nextDoc = childDoc;
        return true;
      }
      nextDoc = null;
      return false;
    }
    public bool GetNext (ref ProgramUpdateDoc doc)
    {
      return (GetNext(doc, out doc));
    }

    public bool GetPrev (ProgramUpdateDoc doc, out ProgramUpdateDoc prevDoc) 
    {
      ProgramUpdateDoc childDoc = new ProgramUpdateDoc ();
      if (GetPrevChild (doc, childDoc)) 
      {
        prevDoc = childDoc;
        return true;
      }
      prevDoc = null;
      return false;
    }

    public bool GetPrev (ref ProgramUpdateDoc doc)
    {
      return (GetPrev(doc, out doc));
    }

    public int Count 
    {
      get 
      {
        return GetChildCount ();
      }
    }

    /// <summary>
    /// Side effect: Updates "Last Modified" Date of doc to TRUE file date.
    /// </summary>
    /// <param name="file"></param>
    /// <returns>True if successful.</returns>
    public bool Add (System.IO.FileInfo file)
    {
      ProgramUpdateDoc doc = new ProgramUpdateDoc();

      if (!doc.LoadFromFile(file))
        return false;

      Add(doc); // Allows update.

      return true;
    }
    /// <summary>
    /// Side effect: Updates "Last Modified" Date of docs to TRUE file dates.
    /// </summary>
    /// <param name="files"></param>
    /// <returns>True if successful.</returns>
    public bool AddFiles(System.IO.FileInfo[] files)
    {
      int filesFailed = 0;

      // Every file is attempted even after a failure. The result is false if any single file
      // failed.
      foreach(System.IO.FileInfo file in files)
      {
        if (!this.Add (file))
          filesFailed++;
      }
      
      // Failed if we had an issue adding at least 1 file.
      return filesFailed == 0;
    }

    public bool WriteAllFiles (string path, bool overwrite)
    {
      int filesFailed = 0;

      // Writing continues past a failed file. Existing files cause a failure unless overwrite is
      // true.
      foreach(ProgramUpdateDoc file in this)
        if (!file.WriteToPath(path, overwrite))
          filesFailed++;
      
      // Failed if we had an issue writing at least 1 file.
      return filesFailed == 0;
    }
    
    public System.Collections.IEnumerator GetEnumerator() 
    {
      return new XactDocGetFirstNextEnumerator<ProgramUpdateDoc>(this);
    }

    public ProgramUpdateDoc this[int n] 
    {
      get 
      {
        ProgramUpdateDoc msgDoc = new ProgramUpdateDoc ();
        if (GetNthChild (n, msgDoc))
          return msgDoc;
        return null;
      }
    }
  }

  public class ProgramUpdateDoc : XactDoc
  {
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("FILE");
    private static readonly XMLTag ATTR_FILENAME = XMLTagStrings.GetTag("filename");
    private static readonly XMLTag ATTR_DATETIME = XMLTagStrings.GetTag("datetime");
    /// <summary>
    /// The bytes go to an external file attachment rather than inline XML, so file size does not
    /// bloat the document.
    /// </summary>
    private static readonly XMLTag ATTR_BYTES = XMLTagStrings.GetExternalFileTag("bytes"); // Auto externalized to stay flexible (we need to be able to handle the size of any file we're throwing in).

    // Client Code: Publishing New Code ...

    /// <summary>
    /// Default constructor.    FYI: Update file date by setting LastModified.
    /// </summary>
    public ProgramUpdateDoc() : base (TAG_ID) {}
    public ProgramUpdateDoc (ProgramUpdateDoc peer) : base (peer) {}
    public ProgramUpdateDoc (XactDoc parent) : base (parent, TAG_ID){}

	  protected override XMLTag EleTag
	  {
		  get { return TAG_ID; }
	  }

    public string Filename
    {
      get { return ReadString (ATTR_FILENAME); }
      set { Write (ATTR_FILENAME, value); }
    }

    public XWDateTime LastModified
    {
      get { return ReadDateTime(ATTR_DATETIME); }
      set { Write (ATTR_DATETIME, value);}
    }

    public Byte[] Bytes
    {
      get { return (ReadByteArray (ATTR_BYTES));}
    }

    /// <summary>
    /// Sets the bytes that represent the file.  Uses no extension if none specified.
    /// </summary>
    /// <param name="bytes"></param>
    public void SetBytes(Byte[] bytes, string fileExtWithoutLeadingPeriod)
    {
      string extension = (fileExtWithoutLeadingPeriod == null ? String.Empty : fileExtWithoutLeadingPeriod);
      WriteAttachment (ATTR_BYTES, bytes, extension);
    }
    public void Assign (ProgramUpdateDoc peer)
    {
      base.Assign(peer);
    }
    public bool LoadFromFile (FileInfo file)
    {
      try
      {
        FileStream fs = File.Open (file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        if (fs != null)
        {
          byte[] bytes = new byte[fs.Length];
          // A single Read may return fewer bytes than requested, and its return value is not
          // checked.
          fs.Read(bytes, 0, bytes.Length);

          SetBytes (bytes, SysFile.GetFileExtWithOutLeadingPeriod(file.Extension)); 

          fs.Close ();
          Filename = file.Name;
          // The file's own write time is stored, so WriteToPath can restore it on the written
          // copy.
          LastModified = new XWDateTime(file.LastWriteTime, SaveFormat.DateTime);
          return true;
        }
      }
      catch(FileNotFoundException)
      {
        // Only a missing file is caught here. Other IO or access errors propagate to the caller.
        return false;
      }
      return false;

    }
    /// <summary>
    /// Side effect: Updates "Last Modified" Date of file to match saved file.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="overwrite"></param>
    /// <returns>True if successful.</returns>
    public bool WriteToPath(string path, bool overwrite)
    {
      try
      {
        string filepath = System.IO.Path.Combine (path, Filename);
        // Stored file names containing ".." or rooted paths are refused, so writes land only
        // inside the target folder.
        if (!IsInsideFolder(path, filepath))
          return false;
        // CreateNew throws an IOException if the file exists, and the catch below turns that into
        // false.
        FileStream fs = File.Open (filepath, overwrite ? FileMode.Create : FileMode.CreateNew);
        if (fs != null)
        {
          byte[] bytes = Bytes;
          fs.Write (bytes, 0, bytes.Length);
          fs.Close ();
          // The write time is reset after closing, so the copy on disk carries the packed date
          // rather than now.
          File.SetLastWriteTime(filepath, LastModified.DateTime);
          return true;
        }
      }
      catch(IOException)
      {
        return false;
      }
      return false;
    }

    private static bool IsInsideFolder(string folder, string filepath)
    {
      string baseFull = System.IO.Path.GetFullPath(String.IsNullOrEmpty(folder) ? "." : folder);
      // The trailing separator stops "C:\app" from matching "C:\app2\x". For example, "C:\app\"
      // does not prefix "C:\app2\x".
      if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
        baseFull += System.IO.Path.DirectorySeparatorChar;
      string fullPath = System.IO.Path.GetFullPath(filepath);
      return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
    }

  }

	/// <summary>
	/// Contains items from the configuration file.  Section with master uei/dll defaults.
	/// </summary>
	[Serializable()]
	public class SecurityMasterDoc : XactDoc, ISerializable
	{
		#region PasswordOptions enum
		public enum PasswordOptions
		{
			PWD_OPT_NOT_USED,
			PWD_OPT_OPTION,
			PWD_OPT_REQUIRED
		}
		#endregion
		#region ATTR_ CONSTANTS
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SEC_MAST");

		private static readonly XMLTag ATTR_PWD_MIN_LEN = XMLTagStrings.GetTag("PWD_MIN_LEN");
		private static readonly XMLTag ATTR_PWD_EXP = XMLTagStrings.GetTag("PWD_EXP");
		private static readonly XMLTag ATTR_GRACE_LOGINS = XMLTagStrings.GetTag("GRACE_LOGINS");
		private static readonly XMLTag ATTR_NUM_OLD_PWDS = XMLTagStrings.GetTag("NUM_OLD_PWDS");
		private static readonly XMLTag ATTR_ALLOW_NEW_USERS = XMLTagStrings.GetTag("ALLOW_NEW_USERS");
		private static readonly XMLTag ATTR_USR_PWD_OPTS = XMLTagStrings.GetTag("USR_PWD_OPTS");

		// new for security
		private static readonly XMLTag ATTR_APP = XMLTagStrings.GetTag("APP");
		private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("PROFILE");

		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("VERSION");
		#endregion
		
		private const int VERSION = 1;
		private ProfileSpecificRolesDoc _profileSpecificRoles;
		private RolesDoc _roles;

		/// <summary>
		/// Validate the CRC for this doc in addition to core validation
		/// </summary>
		public SecurityMasterDoc() : base(TAG_ID)
		{
			// Each constructor sets CheckCRC, so every instance validates its CRC whichever way it
			// is built.
			CheckCRC = true;
		}

		public SecurityMasterDoc(SecurityMasterDoc peer):base(peer)
		{
			CheckCRC = true;
		}
		public SecurityMasterDoc(XactDoc parent):base(parent, TAG_ID)
		{
			CheckCRC = true;
		}

		/// <summary>
		/// Read only, the element tag of this doc
		/// </summary>
		protected override XMLTag EleTag
		{
			get{ return TAG_ID;}
		}

		#region Attribute properties
		public int Version
		{
			get {return ReadInt(ATTR_VERSION);}
			set {Write(ATTR_VERSION, value);}
		}
		/// <summary>
		/// The app-profile this is for
		/// </summary>
		public ApplicationEnum Application
		{
			get {return (ApplicationEnum)ReadInt(ATTR_APP);}
			set {Write(ATTR_APP, (int)value);}
		}

		public string Profile
		{
			get {return ReadString(ATTR_PROFILE);}
			set {Write(ATTR_PROFILE, value);}
		}

		/// <summary>
		/// Minimum length required for passwords
		/// </summary>
		public int PasswordMinLength
		{
			get { return ReadInt(ATTR_PWD_MIN_LEN);}
			set{Write(ATTR_PWD_MIN_LEN, value);}
		}

		/// <summary>
		/// Number of days that passwords should survive before they must be changed
		/// </summary>
		public int PasswordExpires
		{
			get { return ReadInt(ATTR_PWD_EXP);}
			set{Write(ATTR_PWD_EXP, value);}
		}
		/// <summary>
		/// Number of times a user can be do a forced login to change certain conditions
		/// </summary>
		public int GraceLogins
		{
			get { return ReadInt(ATTR_GRACE_LOGINS);}
			set{Write(ATTR_GRACE_LOGINS, value);}
		}
		/// <summary>
		/// Number of previous passwords that should be remembered.
		/// </summary>
		public int NumOfOldPasswords
		{
			get { return ReadInt(ATTR_NUM_OLD_PWDS);}
			set{Write(ATTR_NUM_OLD_PWDS, value);}
		}
		/// <summary>
		/// Should users be allowed to create a new account in the FendaNex application
		/// </summary>
		public bool AllowNewUsers
		{
			get { return ReadBool(ATTR_ALLOW_NEW_USERS);}
			set{Write(ATTR_ALLOW_NEW_USERS, value);}
		}
		/// <summary>
		/// Can a user pick their own password (either option or required). (not the master)
		/// </summary>
		public PasswordOptions UserPasswordOptions
		{
			get { return (PasswordOptions) ReadInt(ATTR_USR_PWD_OPTS);}
			set{Write(ATTR_USR_PWD_OPTS, (int)value);}
		}

		#endregion

		/// <summary>
		/// Gets the collection of roles that are specific to the profile (not organization) and Windows role descriptions
		/// </summary>
		internal ProfileSpecificRolesDoc ProfileSpecificRoles
		{
			get 
			{
				return _profileSpecificRoles ?? (_profileSpecificRoles = new ProfileSpecificRolesDoc(this));
			}
			set 
			{
				ProfileSpecificRoles.Assign(value);
			}
		}

		public RolesDoc Roles
		{
			get
			{
				return _roles ?? (_roles = new RolesDoc(this));
			}
			set
			{
				this.Roles.Assign(value);
			}
		}

		public void Assign(SecurityMasterDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			_profileSpecificRoles = null;
			_roles = null;
		}

// Disable Obsolete warning for GetObjectData.
#pragma warning disable 618
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}
#pragma warning restore 618

		/// <summary>
		/// Statically set the version to the current version (do not auto convert).<para/>
		/// We do not need to auto-convert because we do all security roles manually
		/// </summary>
		protected override bool CheckConvert()
		{
			switch(Version)
			{
				// Only version 0, meaning the attribute is unset, is stamped. The CRC is
				// recomputed because changing Version alters the checked content.
				case 0: Version = VERSION;SetCRC();break;
			}
			return true;
		}

		/// <summary>
		/// Fill in the roles doc with conversion info, using the role map
		/// </summary>
		/// <param name="clean">Should we assume a clean install?</param>
		/// <param name="instance">active instance (XDB or XL)</param>
		/// <param name="app">Calling app type (UASP)</param>
		/// <param name="profile">Active profile (SO00)</param>
		/// <param name="roleMap">Mapping  KEY ==instance::app-profile::code || value = 32BitRoleBitString (single '1')</param>
		/// <param name="targetDoc">The user doc to update (roles &amp; UsesRoles).</param>
		public void ConvertRoles(bool clean, int instance, ApplicationEnum app, string profile, [NotNull] Dictionary<string,string> roleMap, [NotNull] RolesDoc targetDoc)
		{
			// With clean set, existing roles are cleared and turned off. Otherwise the mapped
			// roles are added on top of what targetDoc already holds.
			if (clean)
			{
				targetDoc.Use = false;
				targetDoc.RemoveAll();
			}

			// mix of the two sources, preventing duplicates
			SysDictionary<string> newRoles = new SysDictionary<string>();

			// handle all profile specific roles
			foreach (ProfileSpecificRoleDoc ro in ProfileSpecificRoles)
			{
				string key = UserDoc.GetRoleKey(instance, app, profile, ro.Code);
				string roleString;
				if (roleMap.TryGetValue(key, out roleString))
				{
					// Each role string is kept once, even when several profile roles map to it.
					newRoles.AddIfNotExists(roleString);
				}
				else
				{
					// try the 00 version of profile
					key = UserDoc.GetRoleKey(instance, app, "00", ro.Code);
					if (roleMap.TryGetValue(key, out roleString))
					{
						newRoles.AddIfNotExists(roleString);
					}
				}
			}

			// build the roles
			foreach (string k in newRoles)
			{
				string code;
				// This reuses the parameters as out variables, overwriting instance, app and
				// profile. Entries that fail to parse are skipped.
				if (UserDoc.ParseRoleKey(k, out instance, out app, out profile, out code))
				{
					targetDoc.Add(new RoleDoc{Code = code});
					// Use is turned on only when at least one role was added.
					targetDoc.Use = true;
				}
			}
		}
	}
}
