/*
 * Navigation menu bar item that also carries a value-type tag, exposed through ITypeProvider<T>,
 * alongside the header handed to the base item.
 */
namespace Ixrerio.MP.EWD.Presenter {
	using System;
	using Core.MP.Model;
	using Core.Sys;

	public class ChangeStatusMenuBarItem<T> : NavigationMenuBarItem, ITypeProvider<T>
		where T : struct {

		public ChangeStatusMenuBarItem([NotNull]T type, [NotNull]string header)
			: base(header) {
		    Type = type;
		}

		[NotNull]
		public T Type { get; private set; }
	}
}
