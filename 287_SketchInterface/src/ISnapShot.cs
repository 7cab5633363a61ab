/*
 * Records when a snapshot was saved and by which user.
 */
using System;

namespace Sketch.Interface
{

	public interface ISnapShot
	{
		DateTime DateSaved { get; set; }

		string UserName { get; set; }
	}
}
