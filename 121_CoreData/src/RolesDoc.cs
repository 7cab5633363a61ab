/*
 * Wraps the role sections of a user XML document as typed element objects, each tied to its own
 * tag. UserRolesDoc is the root: it holds a list of applications, a user-level list of role codes
 * and a Roles list. Each application holds profiles, an application-level list of role codes and
 * its own Roles list, and each profile holds its own list of role codes. Child wrappers are
 * created on first access, cached in fields and dropped in DestroySubElements. ConvertRoles walks
 * the whole tree, looks up each role code in a map to get role ids, and writes each id found into
 * the Roles list of that id's application.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{	// unique user roles only - this is referenced by the role doc if we use it and is omitted otherwise
	/// <summary>
	/// A container of RoleDoc entries under the PROFILE_LESS_ROLES tag, with a Use flag stored as
	/// an attribute of that element.
	/// </summary>
	public class RolesDoc : XactDocContainer<RoleDoc>, VelroFenDocGetFirst<RoleDoc>		
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "PROFILE_LESS_ROLES" );
		private static readonly XMLTag ATTR_USE 	= XMLTagStrings.GetTag( "USE" 		);

		public RolesDoc ()
			: base( TAG_ID )
		{
		}
		public RolesDoc( RolesDoc peer )
			: base( peer )
		{ }
		public RolesDoc( XactDoc parent )
			: base( parent, TAG_ID )
		{ }
		protected override XMLTag EleTag
		{ get { return TAG_ID; } }

		/// <summary>
		/// ConvertRoles sets this to false when it clears the list and to true when it adds a role,
		/// so it marks whether the list is in effect.
		/// </summary>
		public bool Use
		{
			get { return ReadBool( ATTR_USE ); }
			set { Write( ATTR_USE, value ); }
		}

		public void Assign( RolesDoc peer )
		{
			base.Assign( peer );
		}
		/// <summary>
		/// Explicit interface members that only pass through to the container's own GetFirst and
		/// GetNext; they are reachable only through a reference of the interface type.
		/// </summary>
		bool VelroFenDocGetFirst<RoleDoc>.GetFirst(out RoleDoc doc)
        {
		    return base.GetFirst(out doc);
		}
        bool VelroFenDocGetFirst<RoleDoc>.GetNext(ref RoleDoc doc)
        {
		    return base.GetNext(ref doc);
		}
	}


	/// <summary>
	/// A single ROLE element whose code attribute is also its key, so key lookups in its container
	/// match on Code.
	/// </summary>
	internal class ProfileSpecificRoleDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "ROLE" );
		private static readonly XMLTag ATTR_CODE 	= XMLTagStrings.GetTag( "code"	);
		public ProfileSpecificRoleDoc ()
			: base( TAG_ID )
		{
		}
		public ProfileSpecificRoleDoc( ProfileSpecificRoleDoc peer )
			: base( peer )
		{ }
		protected override XMLTag EleTag
		{
			get
			{
			    return TAG_ID;
			}
		}

		public string Code
		{
			get { return ReadString( ATTR_CODE ); }
			set { Write( ATTR_CODE, value ); }
		}

		public void Assign( ProfileSpecificRoleDoc peer )
		{
			base.Assign( peer );
		}
		public override string GetKey()
		{
		    return Code;
		}

	}


	/// <summary>
	/// The ROLES list found at user, application and profile level; ConvertRoles reads its entries
	/// only when its Use attribute is true.
	/// </summary>
	internal class ProfileSpecificRolesDoc : XactDocContainer<ProfileSpecificRoleDoc>, VelroFenDocGetFirst<ProfileSpecificRoleDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "ROLES" );
		private static readonly XMLTag ATTR_USE 	= XMLTagStrings.GetTag( "USE" 		);

		public ProfileSpecificRolesDoc ()
			: base( TAG_ID )
		{
		}
		public ProfileSpecificRolesDoc( ProfileSpecificRolesDoc peer )
			: base( peer )
		{ }
		public ProfileSpecificRolesDoc( XactDoc parent )
			: base( parent, TAG_ID )
		{ }
		protected override XMLTag EleTag
		{ get { return TAG_ID; } }

		public bool Use
		{
			get { return ReadBool( ATTR_USE ); }
			set { Write( ATTR_USE, value ); }
		}

		public void Assign( ProfileSpecificRolesDoc peer )
		{
			base.Assign( peer );
		}
		bool VelroFenDocGetFirst<ProfileSpecificRoleDoc>.GetFirst(out ProfileSpecificRoleDoc doc)
        {
		    return base.GetFirst(out doc);
		}
        bool VelroFenDocGetFirst<ProfileSpecificRoleDoc>.GetNext(ref ProfileSpecificRoleDoc doc)
        {
		    return base.GetNext(ref doc);
		}

	}

	/// <summary>
	/// A PROFILE element keyed by its code attribute, with a ROLES child list that is created when
	/// first needed.
	/// </summary>
	public class ProfileRoleDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "PROFILE" );
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag( "code" );

		private ProfileSpecificRolesDoc _profileSpecificRoles;

		public ProfileRoleDoc ()
			: base( TAG_ID )
		{
		}
		public ProfileRoleDoc( ProfileRoleDoc peer )
			: base( peer )
		{ }
		protected override XMLTag EleTag
		{
			get
			{
			    return TAG_ID;
			}
		}

		public string Code
		{
			get { return ReadString( ATTR_CODE ); }
			set { Write( ATTR_CODE, value ); }
		}

		/// <summary>
		/// The getter creates the child list once, with this profile as its parent, and returns the
		/// cached object after that. The setter does not keep the reference it is given: it passes
		/// the value to Assign on the cached child.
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

		public void Assign( ProfileRoleDoc peer )
		{
			base.Assign( peer );
		}
		public override string GetKey()
		{
		    return Code;
		}

		/// <summary>
		/// Clearing the cache makes the next read of ProfileSpecificRoles build a new child
		/// wrapper.
		/// </summary>
		protected override void DestroySubElements()
		{
			_profileSpecificRoles = null;
		}
    }

	/// <summary>
	/// The PROFILE_ROLES container; ApplicationRoleDoc.GetProfileDoc looks up profiles in it by
	/// key, which is the profile code.
	/// </summary>
	public class ProfileRolesDoc : XactDocContainer<ProfileRoleDoc>, VelroFenDocGetFirst<ProfileRoleDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "PROFILE_ROLES" );

		public ProfileRolesDoc ()
			: base( TAG_ID )
		{
		}
		public ProfileRolesDoc( ProfileRolesDoc peer )
			: base( peer )
		{ }
		public ProfileRolesDoc( XactDoc parent )
			: base( parent, TAG_ID )
		{ }
		protected override XMLTag EleTag
		{ get { return TAG_ID; } }

		public void Assign( ProfileRolesDoc peer )
		{
			base.Assign( peer );
		}
		bool VelroFenDocGetFirst<ProfileRoleDoc>.GetFirst(out ProfileRoleDoc doc)
        {
		    return base.GetFirst(out doc);
		}
        bool VelroFenDocGetFirst<ProfileRoleDoc>.GetNext(ref ProfileRoleDoc doc)
        {
		    return base.GetNext(ref doc);
		}
	}

	/// <summary>
	/// One APPLICATION_ROLE element: the application id plus three child sections, each created on
	/// first access and cached.
	/// </summary>
	public class ApplicationRoleDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "APPLICATION_ROLE" );
		private static readonly XMLTag ATTR_ID 	= XMLTagStrings.GetTag( "id" 		);

		private ProfileRolesDoc _profiles;
		private ProfileSpecificRolesDoc _profileSpecificRoles;
		private RolesDoc _roles;	// this user doc element is only present if we have profile-less roles (anonymous in macvp nomerge mode)

		public ApplicationRoleDoc ()
			: base( TAG_ID )
		{
		}
		public ApplicationRoleDoc( ApplicationRoleDoc peer )
			: base( peer )
		{ }
		public ApplicationRoleDoc( XactDoc parent )
			: base( parent, TAG_ID )
		{ }
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

		/// <summary>
		/// The id is stored as an integer and cast on read, so the getter returns whatever number
		/// is in the attribute, whether or not it matches a named enum value.
		/// </summary>
		public ApplicationEnum Application
		{
			get { return (ApplicationEnum)ReadInt( ATTR_ID ); }
			set { Write( ATTR_ID, (int)value ); }
		}

		/// <summary>
		/// Both accessors make sure the child exists first; the setter then assigns the given
		/// document's content into it instead of replacing the field.
		/// </summary>
		public ProfileRolesDoc Profiles
		{
			get
			{
				if ( _profiles == null )
				{
					_profiles = new ProfileRolesDoc( this );
				}
				return _profiles;
			}
		    set
		    {
		        if (_profiles == null)
                {
                    _profiles = new ProfileRolesDoc(this);
                }
                _profiles.Assign(value);
            }
		}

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
		        Roles.Assign(value);
			}
		}

		public void Assign( ApplicationRoleDoc peer )
		{
			base.Assign( peer );
		}
		/// <summary>
		/// Clears all three caches so that the next access to each property builds a new wrapper.
		/// </summary>
		protected override void DestroySubElements()
		{
			_profiles = null;
			_profileSpecificRoles = null;
			_roles = null;
		}
	    /// <summary>
	    /// Returns true when the profile exists, or when it was missing and createIfNotExists
	    /// caused it to be added. A new profile starts with this application's
	    /// ProfileSpecificRoles, passed through the setter and so into Assign. Returns false only
	    /// when the profile is missing and no creation was asked for; profileDoc then holds
	    /// whatever Profiles.Get left in it.
	    /// </summary>
	    public bool GetProfileDoc( string profileCode, out ProfileRoleDoc profileDoc, bool createIfNotExists )
	    {
	        if ( !Profiles.Get( profileCode, out profileDoc ) )
	        {
	            if ( createIfNotExists )
	            {
	                profileDoc = new ProfileRoleDoc() { Code = profileCode, ProfileSpecificRoles = ProfileSpecificRoles };
	                Profiles.Add( profileDoc );
	                return true;
	            }
	            else
	            {
	                return false;
	            }
	        }
	        return true;
	    }
    }

	/// <summary>
	/// The APPLICATION_ROLES list. foreach goes through the GetFirst and GetNext pair via
	/// XactDocGetFirstNextEnumerator.
	/// </summary>
	public class ApplicationRolesDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst<ApplicationRoleDoc>
	{
		private static readonly XMLTag TAG_ID 	= XMLTagStrings.GetTag( "APPLICATION_ROLES" );
		
		public ApplicationRolesDoc ()
			: base( TAG_ID )
		{
		}
		public ApplicationRolesDoc( ApplicationRolesDoc peer )
			: base( peer )
		{ }
	    public ApplicationRolesDoc( XactDoc parent )
			: base( parent, TAG_ID )
		{ }
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }
		public void Assign( ApplicationRolesDoc peer )
		{
			base.Assign( peer );
		}

		public void Add( ApplicationRoleDoc applicationDoc )
		{
			AppendChild( applicationDoc );
		}

		/// <summary>
		/// When the target application is found and insertBefore is false, GetNextChild receives
		/// doc as both the current position and the output, which moves doc to the next sibling;
		/// the new entry then goes in before it. For children A, B, C, inserting after B moves doc
		/// to C and inserts before C, and if B is last the entry is appended. When the target is
		/// missing, insertBefore places the entry ahead of the first child, or appends it if the
		/// list is empty.
		/// </summary>
		public void Insert( ApplicationRoleDoc applicationDoc, ApplicationEnum application, bool insertBefore )
		{
			ApplicationRoleDoc doc;
			if ( Get( application, out doc ) )
			{
				// insert before or after this one
				if ( insertBefore )
				{
				    AddChildBefore(doc, applicationDoc);
				}
				else
				{
                    // insert after - find the next one if any and insert before it, otherwise append
                    if (GetNextChild(doc, doc))
                    {
                        AddChildBefore(doc, applicationDoc);
                    }
                    else
                    {
                        AppendChild(applicationDoc);
                    }
				}
			}
			else
			{
				// not present, attempt to insert before, otherwise just append
				if ( insertBefore )
				{
				    // find any one to insert before
				    doc = new ApplicationRoleDoc();
				    if (GetFirstChild(doc))
				    {
				        AddChildBefore(doc, applicationDoc);
				    }
				    else
				    {
                        AppendChild(applicationDoc);
				    }
				}
                else
                {
                    AppendChild(applicationDoc);
                }
			}
		}

		public void Remove( ApplicationEnum application )
		{
		    ApplicationRoleDoc doc;
		    if (Get(application, out doc))
		    {
				Remove( doc );
			}
		}

		public void Remove( ApplicationRoleDoc doc )
		{
			RemoveChild( doc );
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}

		/// <summary>
		/// Scans from the first child and returns the first entry whose Application matches. On a
		/// miss, doc ends as null, because GetFirst and GetNext both set it to null when they run
		/// out of children.
		/// </summary>
		public bool Get( ApplicationEnum application, out ApplicationRoleDoc doc )
		{
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Application == application)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
			}
			return false;
		}

		/// <summary>
		/// Each call makes a new wrapper and lets GetFirstChild fill it, so the object returned is
		/// not the one from an earlier call.
		/// </summary>
		public bool GetFirst( out ApplicationRoleDoc doc )
		{
			doc = new ApplicationRoleDoc();
			if ( GetFirstChild( doc ) )
			{
				return true;
			}
		    doc = null;
		    return false;
		}

		public bool GetNext( ApplicationRoleDoc doc, out ApplicationRoleDoc nextDoc )
		{
			nextDoc = new ApplicationRoleDoc();
			if ( GetNextChild( doc, nextDoc ) )
			{
				return true;
			}
		    nextDoc = null;
		    return false;
		}
		/// <summary>
		/// doc is passed by value before the out parameter reuses the same variable, so GetNext
		/// still reads the original position and then writes the next entry, or null, into doc.
		/// </summary>
		public bool GetNext( ref ApplicationRoleDoc doc )
		{
			return GetNext( doc, out doc ); 
		}

		public bool GetPrev( ApplicationRoleDoc doc, out ApplicationRoleDoc prevDoc )
		{
			prevDoc = new ApplicationRoleDoc();
			if ( GetPrevChild( doc, prevDoc ) )
			{
				return true;
			}
		    prevDoc = null;
		    return false;
		}
		public bool GetPrev( ref ApplicationRoleDoc doc )
		{
			return GetPrev( doc, out doc ); 
		}
		
		public int GetPosition( ApplicationRoleDoc doc )
		{
			return GetChildPos( doc ); 
		}
		
		public int Count
		{
			get { return GetChildCount(); }
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<ApplicationRoleDoc>( this );
		}		
		/// <summary>
		/// Fills a new wrapper for position n; returns null when GetNthChild finds no child at that
		/// position.
		/// </summary>
		public ApplicationRoleDoc this[ int n ]
		{
			get { ApplicationRoleDoc doc = new ApplicationRoleDoc();
			    if (GetNthChild( n, doc ))
                {
				    return doc;
			    }
			    return null; }
		}
	}
	/// <summary>
	/// The USER_ROLES root: the application list, a user-level list of role codes that applies to
	/// all applications, and a Roles list.
	/// </summary>
	public class UserRolesDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID 	= XMLTagStrings.GetTag( "USER_ROLES" );

		private ApplicationRolesDoc _applications;
		private ProfileSpecificRolesDoc _profileSpecificRoles;
		private RolesDoc _roles;	// this user doc element is only present if we have profile-less roles (anonymous in macvp nomerge mode)

		public UserRolesDoc ()
			: base( TAG_ID )
		{
		}
		public UserRolesDoc( UserRolesDoc peer )
			: base( peer )
		{ }
		public UserRolesDoc( XactDoc parent )
			: base( parent, TAG_ID )
		{ }
		protected override XMLTag EleTag
		{
			get
			{
			    return TAG_ID;
			}
		}

		public ApplicationRolesDoc Applications
		{
			get
			{
				if ( _applications == null )
				{
					_applications = new ApplicationRolesDoc( this );
				}
				return _applications;
			}
		    set
		    {
		        if (_applications == null)
                {
                    _applications = new ApplicationRolesDoc(this);
                }
                _applications.Assign(value);
            }
		}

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
		        Roles.Assign(value);
			}
		}

		protected override void DestroySubElements()
		{
			_applications = null;
			_profileSpecificRoles = null;
			_roles = null;
		}

        /// <summary>
        /// Returns true when the application is found or has been added. A new application gets
        /// peer copies of the user-level ProfileSpecificRoles and Roles, passed through its setters
        /// and so into Assign.
        /// </summary>
        public bool GetApplicationDoc( ApplicationEnum app, out ApplicationRoleDoc appDoc, bool createIfNotExists )
        {
            if ( !Applications.Get( app, out appDoc ) )
            {
                if ( createIfNotExists )
                {
                    appDoc = new ApplicationRoleDoc() { Application = app, ProfileSpecificRoles = new ProfileSpecificRolesDoc(ProfileSpecificRoles), Roles = new RolesDoc(Roles)};
                    Applications.Add( appDoc );
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
	    /// <summary>
	    /// The same createIfNotExists flag applies to both levels. When the application is missing
	    /// and may not be created, profileDoc stays null and the method returns false.
	    /// </summary>
	    public bool GetProfileDoc( ApplicationEnum app, string profileCode, out ProfileRoleDoc profileDoc, bool createIfNotExists )
	    {
	        profileDoc = null;
            ApplicationRoleDoc appDoc;
            if ( GetApplicationDoc( app, out appDoc, createIfNotExists ) )
            {
                if ( appDoc.GetProfileDoc( profileCode, out profileDoc, createIfNotExists ) )
                {
                    return true;
                }
            }
            return false;
	    }

        public void ConvertRoles(bool clean, int instance, [NotNull]Dictionary<string, string> roleMap)	// convert from profile secure roles to anonymous roles
        {
			// clean out roles lists in case we are doing a replace rather than a merge
			if ( clean )
			{
				Roles.Use = false;
				Roles.RemoveAll();
			}

			// enum all profile roles, determine where its role id came from (app/profile/role), generate the lookup key (see UserDoc or RoleTableUserMapping for key logic)
			// add to the string table, tracking duplicate roleid's
			var roleKeyTable = new SysDictionary<string>();
			foreach ( ApplicationRoleDoc appDoc in Applications )
			{
				if ( clean )
				{
					appDoc.Roles.Use = false;
					appDoc.Roles.RemoveAll();
				}

				var app = appDoc.Application;
				foreach ( ProfileRoleDoc profileDoc in appDoc.Profiles )
				{
					var profile = profileDoc.Code;
					// Profiles whose role list has Use set to false are skipped entirely.
					if ( profileDoc.ProfileSpecificRoles.Use )
					{
						foreach ( ProfileSpecificRoleDoc role in profileDoc.ProfileSpecificRoles )
						{
							// attempt exact role match first - if no match, then attempt app specific
							var key = UserDoc.GetRoleKey( instance, app, profile, role.Code );
							string roleId;
							if ( roleMap.TryGetValue(key, out roleId ) )
							{	// exact role matched
								roleKeyTable.AddIfNotExists( roleId );
							}
							else
							{
								// try app specifc match
								key = UserDoc.GetRoleKey( instance, app, "00", role.Code );
								if ( roleMap.TryGetValue(key, out roleId ) )
								{	// app specific role matched
									roleKeyTable.AddIfNotExists( roleId );
								}
							}
						}
					}
				}

				// process the app specific roles
				if ( appDoc.ProfileSpecificRoles.Use )
				{
					foreach ( ProfileSpecificRoleDoc role in appDoc.ProfileSpecificRoles )
					{
						var key = UserDoc.GetRoleKey( instance, app, "00", role.Code );
						string roleId;
						if ( roleMap.TryGetValue(key, out roleId ) )
						{	// app specific role matched
							roleKeyTable.AddIfNotExists( roleId );
						}
					}
				}
			}

			// next process the global roles
			if ( ProfileSpecificRoles.Use )
			{
				foreach ( ProfileSpecificRoleDoc role in ProfileSpecificRoles )
				{
					// User-level roles are looked up with ApplicationEnum.Unknown and profile "00"
					// only, with no fallback.
					var key = UserDoc.GetRoleKey( instance, ApplicationEnum.Unknown, "00", role.Code );
					string roleId;
					if ( roleMap.TryGetValue(key, out roleId ) )
					{	// global role matched
						roleKeyTable.AddIfNotExists( roleId );
					}
				}
			}

			// foreach unique roleid, add to the roles of its application
			foreach ( var roleKey in roleKeyTable )
			{
				ApplicationEnum roleApp;
			    string role;
                string profile;
                ApplicationRoleDoc appDoc;
				if ( UserDoc.ParseRoleKey( roleKey, out instance, out roleApp, out profile, out role ) )
				{
				    // The target application is created if it is missing, so a role mapped to an
				    // application the user had no entry for still gets written.
				    if (GetApplicationDoc(roleApp, out appDoc, true))
				    {
				        // Roles are appended without a duplicate check. When clean is false,
				        // entries already in the list stay alongside the new ones.
				        appDoc.Roles.Add(new RoleDoc() {Code = role});
				        appDoc.Roles.Use = true;
				    }
				}
			}

        }
    }

}
