/*
 * Stores validation messages per property name in a dictionary created on first use, and exposes
 * them through IDataErrorInfo. Derived classes store messages with SetErrors or drop them with
 * ClearErrors. The indexer joins a property's messages with newlines. Error passes null, so
 * GetErrors walks every key and yields all messages in turn.
 */
namespace Core.Sys
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	
	public abstract class DataErrorInfoBase : IDataErrorInfo
	{
		private IDictionary<string, IEnumerable> _errors;

		[NotNull]
		private IDictionary<string, IEnumerable> Errors
		{
			get { return _errors ?? (_errors = new Dictionary<string, IEnumerable>()); }
		}

		public virtual string this[[CanBeNull] string propertyName]
		{
			get { return string.Join(Environment.NewLine, GetErrors(propertyName).Cast<string>()); }
		}

		[NotNull]
		public virtual string Error
		{
			get { return this[null]; }
		}

		protected void SetErrors([NotNull] string propertyName, [CanBeNull] ICollection<string> errors)
		{
			// A null or empty collection clears the entry instead of storing it, so HasErrors
			// counts only properties that have at least one message.
			if (errors != null && errors.Count > 0)
			{
				SetErrors(propertyName, (IEnumerable)errors);
			}
			else
			{
				ClearErrors(propertyName);
			}
		}

		private void SetErrors([NotNull] string propertyName, [NotNull] IEnumerable errors)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}

			// Removing first and then adding replaces an existing entry, because Add alone would
			// throw on a duplicate key.
			Errors.Remove(propertyName);
			Errors.Add(propertyName, errors);
		}

		protected void ClearErrors([NotNull] string propertyName)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}

			Errors.Remove(propertyName);
		}

		[NotNull]
		public IEnumerable GetErrors([CanBeNull] string propertyName)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				foreach (var name in Errors.Keys)
				{
					foreach (var error in GetErrors(name))
					{
						yield return error;
					}
				}
			}
			else if (Errors.ContainsKey(propertyName))
			{
				foreach (var error in Errors[propertyName])
				{
					yield return error;
				}
			}
		}

		public bool HasErrors
		{
			get { return Errors.Count > 0; }
		}
	}
}
