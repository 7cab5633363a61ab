/*
 * Answers questions about where a loss came from, reading an IOriginDoc taken from the preliminary
 * report at construction. GetValue moves one step down an ABPair filter chain. When no further
 * link remains, it answers leaf questions itself: appointment and main depths, entry and recession
 * dates, hours and the unnatural-cause flag. Otherwise it hands the next link to the
 * cause-of-loss, characteristics or flood answer base. Those nested answer bases are built on
 * first access and cached, and all of them share the same origin document reference.
 */
using System;

using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	public class OriginAB : IAnswerBase
	{
		private EstDataBase									_estData;
		private IOriginDoc									_originDoc;
		private CauseLossAB									_causeLoss;
		private CharacteristicsAB							_characteristics;
		private FloodAB										_flood;
		private DateAB										_dateEntered;
		private DateAB										_dateReceded;
		private TimeSpanAB									_waterRemained;


		/// <summary>
		/// The Origin reference is captured once here, and every nested answer base built later
		/// receives this same reference.
		/// </summary>
		public OriginAB( EstDataBase estData, IPreliminaryRptDoc preliminaryRptDoc )
		{
			_estData = estData;
			_originDoc = preliminaryRptDoc.Origin;
		}

		public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
		{
			answer = null;

			// A request for all answers is declined with NotHandled and a null answer.
			if ( filter.Answer.AllAnswers )
				return ABStatus.NotHandled;

			// The filter is this level's own link; its Next decides whether the question targets
			// this level (null) or a nested section.
			ABPair childAnswer = filter.Next;
			if ( childAnswer == null )
			{
				switch ( (ABID)question.QuestionID )
				{
					// CHARACTERISTICS and DAM_FAILURE asked directly at this level get no value
					// and fall through to NotHandled; CHARACTERISTICS is answered only when routed
					// through a CHARACTERISTICS child link.
					case ABID.CHARACTERISTICS:
					case ABID.DAM_FAILURE:
						break;
					case ABID.APPT_EXT:
						answer = ApptExterior;
						return ABStatus.OK;
					case ABID.APPT_INT:
						answer = ApptInterior;
						return ABStatus.OK;
					// Returns the raw DateTime held by the cached DateAB, not its formatted Time
					// or short-date string.
					case ABID.DT_ENTERED:
						answer = DateEntered.Date;
						return ABStatus.OK;
					case ABID.DT_RECEEDED:
						answer = DateReceded.Date;
						return ABStatus.OK;
					// Fractional total hours between entry and recession, not the hour component
					// that WaterRemained exposes.
					case ABID.HOURS:
						answer = Hours;
						return ABStatus.OK;
					case ABID.MAIN_EXT:
						answer = MainExterior;
						return ABStatus.OK;
					case ABID.MAIN_INT:
						answer = MainInterior;
						return ABStatus.OK;
					case ABID.UNNATURAL:
						answer = Unnatural;
						return ABStatus.OK;
				}
			}
			else
			{
				// The child link's question picks the section, and the child link becomes the
				// filter that section receives, while the original question passes through
				// unchanged; any other child ID ends in NotHandled.
				switch ( (ABID)childAnswer.Question.QuestionID )
				{
					case ABID.CAUSE_LOSS:
						return CauseLoss.GetValue( childAnswer, question, out answer );
					case ABID.CHARACTERISTICS:
						return Characteristics.GetValue( childAnswer, question, out answer );
					case ABID.FLOOD:
						return Flood.GetValue( childAnswer, question, out answer );
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Each answer base is created on first access and then reused. The date and time-span
		/// wrappers copy the DateTime or TimeSpan value at that moment, so later changes to Entered
		/// or Receeded are not seen through them.
		/// </summary>
		public CauseLossAB CauseLoss						{ get { return _causeLoss ?? ( _causeLoss = new CauseLossAB( _originDoc ) ); } }
		public CharacteristicsAB Characteristics			{ get { return _characteristics ?? ( _characteristics = new CharacteristicsAB( _originDoc ) ); } }
		public FloodAB Flood								{ get { return _flood ?? ( _flood = new FloodAB( _originDoc ) ); } }
		public DateAB DateEntered							{ get { return _dateEntered ?? ( _dateEntered = new DateAB( _originDoc.Entered ) ); } }
		public DateAB DateReceded							{ get { return _dateReceded ?? ( _dateReceded = new DateAB( _originDoc.Receeded ) ); } }
		/// <summary>
		/// Receeded minus Entered, so the span is negative when the recorded recession precedes
		/// entry.
		/// </summary>
		public TimeSpanAB WaterRemained						{ get { return _waterRemained ?? ( _waterRemained = new TimeSpanAB( _originDoc.Receeded.Subtract( _originDoc.Entered ) ) ); } }


		/// <summary>
		/// Depths are formatted by FloodFormUtils.GetInchesString on every read rather than cached
		/// like the sections above.
		/// </summary>
		public string ApptExterior							{ get { return FloodFormUtils.GetInchesString( _originDoc.ApptExterior ); } }
		public string ApptInterior							{ get { return FloodFormUtils.GetInchesString( _originDoc.ApptInterior ); } }
		/// <summary>
		/// Computed live as a total: entry at 08:00 and recession at 14:30 the next day gives 30.5,
		/// where WaterRemained reports Days 1 and Hours 6.
		/// </summary>
		public double Hours									{ get { return _originDoc.Receeded.Subtract( _originDoc.Entered ).TotalHours; } }
		public string MainExterior							{ get { return FloodFormUtils.GetInchesString( _originDoc.MainExterior ); } }
		public string MainInterior							{ get { return FloodFormUtils.GetInchesString( _originDoc.MainInterior ); } }
		public bool Unnatural								{ get { return _originDoc.UnnaturalCause; } }

		/// <summary>
		/// Wraps a fixed TimeSpan. Days, Hours and Minutes are components, not totals, so a span of
		/// 30.5 hours reads as Days 1, Hours 6 and Minutes 30.
		/// </summary>
		public class TimeSpanAB
		{
			private TimeSpan								_timeSpan;

			public TimeSpanAB( TimeSpan timeSpan )
			{
				_timeSpan = timeSpan;
			}

			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				// Answers only when the filter chain has ended here; any non-null filter yields
				// NotHandled.
				if ( filter == null )
				{
					switch ( (ABID)question.QuestionID )
					{
						case ABID.HOURS:
							answer = Hours;
							return ABStatus.OK;
						case ABID.DAYS:
							answer = Days;
							return ABStatus.OK;
					}
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public int									Days						{ get { return _timeSpan.Days; } }
			public int									Hours						{ get { return _timeSpan.Hours; } }
			public int									Minutes						{ get { return _timeSpan.Minutes; } }
			public TimeSpan								TimeSpan					{ get { return _timeSpan; } }
		}

		public class DateAB
		{
			private DateTime								_time;


			public DateAB( DateTime time )
			{
				_time = time;
			}

			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				if ( filter == null )
				{
					switch ( (ABID)question.QuestionID )
					{
						case ABID.AM:
							answer = AM;
							return ABStatus.OK;
						case ABID.PM:
							answer = PM;
							return ABStatus.OK;
						case ABID.DATE:
							answer = Date;
							return ABStatus.OK;
					}
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public DateTime								Date						{ get { return _time; } }
			/// <summary>
			/// Short time string in the current culture with all whitespace and any AM/PM marker,
			/// in any letter case, removed, so "2:30 PM" becomes "2:30".
			/// </summary>
			public string								Time						{ get { return System.Text.RegularExpressions.Regex.Replace( _time.ToShortTimeString(), @"(AM|am|aM|Am|PM|pm|Pm|pM|\s)", "" ); } }
			public bool									AM							{ get { return _time.AM(); } }
			public bool									PM							{ get { return _time.PM(); } }

			/// <summary>
			/// Formats as the short date in the current culture, dropping the time of day.
			/// </summary>
			public override string ToString()
			{
				return Date.ToShortDateString();
			}
		}

		public class CauseLossAB
		{
			IOriginDoc									_originDoc;
			bool										_flooding;
			CauseEnum									_cause;


			public CauseLossAB( IOriginDoc originDoc )
			{
				_originDoc = originDoc;
				// The flooding flag is fixed at construction, while CauseLoss reads the document's
				// cause on every call. Tidal, Stream, Alluvial and Accumulation therefore combine
				// a fixed flooding state with the current cause.
				_flooding = _originDoc.Flooding == FloodingEnum.Yes;
				_cause = _originDoc.Cause;
			}

			/// <summary>
			/// The filter is not consulted; each listed ID is answered whatever remains of the
			/// chain.
			/// </summary>
			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				switch ( (ABID)question.QuestionID )
				{
					case ABID.CAUSE_LOSS:
						answer = CauseLoss;
						return ABStatus.OK;
					case ABID.TIDAL:
						answer = Tidal;
						return ABStatus.OK;
					case ABID.STREAM:
						answer = Stream;
						return ABStatus.OK;
					case ABID.ALLUVIAL:
						answer = Alluvial;
						return ABStatus.OK;
					case ABID.ACCUMULATION:
						answer = this.Accumulation;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public CauseEnum						CauseLoss		{ get { return _originDoc.Cause; } }
			/// <summary>
			/// True only when flooding was Yes at construction and the cause matches. With flooding
			/// not Yes, all four flags are false even though a cause is stored.
			/// </summary>
			public bool								Tidal			{ get { return _flooding && CauseLoss == CauseEnum.Tidal; } }
			public bool								Stream			{ get { return _flooding && CauseLoss == CauseEnum.Stream; } }
			public bool								Alluvial		{ get { return _flooding && CauseLoss == CauseEnum.Alluvial; } }
			public bool								Accumulation	{ get { return _flooding && CauseLoss == CauseEnum.Accumulation; } }
		}

		public class CharacteristicsAB
		{
			IOriginDoc									_originDoc;


			public CharacteristicsAB( IOriginDoc originDoc )
			{
				_originDoc = originDoc;
			}

			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				ABID qId = (ABID)question.QuestionID;
				switch ( qId )
				{
					case ABID.VELOCITY:
						answer = Velocity;
						return ABStatus.OK;
					case ABID.LOW:
						answer = Low;
						return ABStatus.OK;
					case ABID.WAVE:
						answer = Wave;
						return ABStatus.OK;
					case ABID.MUDSLIDE:
						// MUDSLIDE is always answered false, whatever the document holds.
						answer = false;
						return ABStatus.OK;
					case ABID.EROSION:
						answer = Erosion;
						return ABStatus.OK;
				}

				// Reached only for IDs outside the switch; returns the raw enum that the four
				// flags below test.
				if ( qId == ABID.CHARACTERISTICS )
				{
					answer = Characteristics;
					return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public bool									Flood			{ get { return _originDoc.Flooding == FloodingEnum.Yes; } }
			public CharacteristicEnum					Characteristics	{ get { return _originDoc.Characteristics; } }
			/// <summary>
			/// Each flag reads the document on every call and requires Flooding Yes, so a stored
			/// characteristic is hidden unless flooding is Yes.
			/// </summary>
			public bool									Velocity		{ get { return Flood && Characteristics == CharacteristicEnum.Velocity; } }
			public bool									Low				{ get { return Flood && Characteristics == CharacteristicEnum.Low; } }
			public bool									Wave			{ get { return Flood && Characteristics == CharacteristicEnum.Wave; } }
			public bool									Erosion			{ get { return Flood && Characteristics == CharacteristicEnum.Erosion; } }
		}

		public class FloodAB
		{
			IOriginDoc									_originDoc;


			public FloodAB( IOriginDoc originDoc )
			{
				_originDoc = originDoc;
			}

			/// <summary>
			/// FLOOD returns the raw FloodingEnum, and YES and NO are comparisons against it; the
			/// filter is not consulted.
			/// </summary>
			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				switch ( (ABID)question.QuestionID )
				{
					case ABID.FLOOD:
						answer = Flood;
						return ABStatus.OK;
					case ABID.NO:
						answer = No;
						return ABStatus.OK;
					case ABID.YES:
						answer = Yes;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public FloodingEnum							Flood			{ get { return _originDoc.Flooding; } }
			public bool									No				{ get { return _originDoc.Flooding == FloodingEnum.No; } }
			public bool									Yes				{ get { return _originDoc.Flooding == FloodingEnum.Yes; } }
		}
	}
}
