/*
 * Copies a components document by handing its labor, material and equipment component lists to
 * their own CopyTo, each into the matching destination list.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ComponentsDocExtensions
	{
		public static void CopyTo( this IComponentsDoc source, IComponentsDoc dest )
		{
			source.LaborComponents.CopyTo( dest.LaborComponents );
			source.MaterialComponents.CopyTo( dest.MaterialComponents );
			source.EquipmentComponents.CopyTo( dest.EquipmentComponents );
		}
	}
}
