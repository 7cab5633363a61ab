/*
 * Builds a tree of privileges in which each node holds one value of T and a list of child
 * groupings. Traverse walks the tree depth-first in pre-order and applies the action to each
 * node's privilege before its children, in list order.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data {
	public class PrivilegeGrouping<T> {
		/// <summary>
		/// Only the parameterless constructor clears this flag, so a node built that way holds
		/// default(T) and Traverse skips its value but still visits its children.
		/// </summary>
		readonly bool _privSet = true;
		string _groupName = "";

		[NotNull]
		readonly List<PrivilegeGrouping<T>> _privileges = new List<PrivilegeGrouping<T>>();

		public PrivilegeGrouping( T privilege, List<PrivilegeGrouping<T>> subPrivileges ) {
			Privilege = privilege;
			// The given list is stored as is, so changes made through PrivilegeList or through the
			// caller's list reach Traverse.
			_privileges = subPrivileges;
		}
		public PrivilegeGrouping( T privilege )
			: this( privilege, new List<PrivilegeGrouping<T>>() ) {
		}
		public PrivilegeGrouping()
			: this( default( T ) ) {
			_privSet = false;
		}

		public string GroupName {
			get {
				return _groupName;
			}
			set {
				_groupName = value;
			}
		}

		public T Privilege { get; private set; }

		[NotNull]
		public List<PrivilegeGrouping<T>> PrivilegeList {
			get {
				return _privileges;
			}
		}

		public void Traverse(Action<T> action) {
			if( _privSet ) {
				action.RunAction( Privilege );
			}

			foreach ( var privilege in _privileges ) {
				privilege.Traverse( action );
			}
		}
	}
}
