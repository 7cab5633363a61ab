/*
 * Represents one node in the reference header tree: display text paired with a required header
 * document, plus a child collection that starts empty and is filled by whoever builds the tree. A
 * null header document throws ArgumentNullException.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Defines a model for the reference headers code tree view.
	/// </summary>
	public class SearchReferenceTreeViewNode
	{
		public string Description { get; private set; }

		[NotNull]
		public IHHeaderDoc HeaderDoc { get; private set; }

		public ObservableCollection<SearchReferenceTreeViewNode> Nodes { get; private set; }

		public SearchReferenceTreeViewNode(string description, [NotNull] IHHeaderDoc headerDoc)
		{
			if (headerDoc == null)
			{
				throw new ArgumentNullException("headerDoc");
			}
			Description = description;
			HeaderDoc = headerDoc;
			Nodes = new ObservableCollection<SearchReferenceTreeViewNode>();
		}
	}
}
