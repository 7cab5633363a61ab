/*
 * Keeps items whose chosen timestamps all fall inside an inclusive range between a minimum and a
 * maximum. Flags choose which of the creation, last-write and last-access times are checked, and
 * the shorter constructors default to last write and file scope. Items outside the scope always
 * pass.
 */
using System;

namespace Xceed.FileSystem
{
	public class DateTimeFilter : Filter
	{
		#region types

		/// <summary>
		/// Bit flags, so several timestamps can be combined; All requires each of the three to lie
		/// in range.
		/// </summary>
		[Flags]
		public enum ApplicableDateTime
		{
			Creation		= 0x00000001,
			LastWrite		= 0x00000002,
			LastAccess		= 0x00000004,
			All				= Creation | LastWrite | LastAccess,
		}

		#endregion

		private DateTime m_minValue;
		private DateTime m_maxValue;
		private ApplicableDateTime m_applicableDateTimes;

		#region Public API

			#region Properties
			public DateTime MinDateTime
			{
				get { return m_minValue; }
			}

			public DateTime MaxDateTime
			{
				get { return m_maxValue; }
			}

			public ApplicableDateTime ApplicableDateTimes
			{
				get { return m_applicableDateTimes; }
			}
			#endregion

			#region Constructors
			public DateTimeFilter( DateTime minValue, DateTime maxValue ) : 
				this( minValue, maxValue, ApplicableDateTime.LastWrite, FilterScope.File )
			{
			}

			public DateTimeFilter( DateTime minValue, DateTime maxValue, ApplicableDateTime applicableDateTimes ) : 
				this( minValue, maxValue, applicableDateTimes, FilterScope.File )
			{
			}
		
			public DateTimeFilter( DateTime minValue, DateTime maxValue, FilterScope scope ) : 
				this( minValue, maxValue, ApplicableDateTime.LastWrite, scope )
			{
			}

			/// <summary>
			/// No order between minValue and maxValue is enforced; if minValue is the later one, no
			/// in-scope item with a checked timestamp can pass.
			/// </summary>
			public DateTimeFilter( DateTime minValue, DateTime maxValue, ApplicableDateTime applicableDateTimes, FilterScope scope ) : base( scope )
			{
				m_minValue = minValue;
				m_maxValue = maxValue;
				m_applicableDateTimes = applicableDateTimes;
			}
			#endregion
		#endregion

		#region Filter Implementation

			#region Public API
			public override bool IsItemMatching( FileSystemItem item  )
			{
				if( item == null )
					throw new ArgumentNullException( "item" );

				if( !IsItemInScope( item ) )
					return true;

				// Each selected timestamp is tested in turn and the first one out of range rejects
				// the item, so with Creation|LastWrite both must fit.
				if( ( this.ApplicableDateTimes & ApplicableDateTime.Creation ) != 0 )
				{
					// Both bounds are inclusive: a timestamp equal to the minimum or maximum
					// compares as 0 and is kept.
					if( ( DateTime.Compare( item.CreationDateTime, m_minValue ) < 0 ) ||
						( DateTime.Compare( item.CreationDateTime, m_maxValue ) > 0 ) )
					{
						return false;
					}
				}

				if( ( this.ApplicableDateTimes & ApplicableDateTime.LastAccess ) != 0 )
				{
					if( ( DateTime.Compare( item.LastAccessDateTime, m_minValue ) < 0 ) ||
						( DateTime.Compare( item.LastAccessDateTime, m_maxValue ) > 0 ) )
					{
						return false;
					}
				}

				if( ( this.ApplicableDateTimes & ApplicableDateTime.LastWrite ) != 0 )
				{
					if( ( DateTime.Compare( item.LastWriteDateTime, m_minValue ) < 0 ) ||
						( DateTime.Compare( item.LastWriteDateTime, m_maxValue ) > 0 ) )
					{
						return false;
					}
				}

				// Reached when every checked timestamp fits, or when no flag is set, in which case
				// every in-scope item matches.
				return true;
			}
			#endregion
		#endregion
	}
}
