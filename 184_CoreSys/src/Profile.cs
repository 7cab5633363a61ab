/*
 * Describes one install profile for a keycode: install counts and limit, lock, abort and unlimited
 * state, and order and profile codes. The latch date is held as a DateTime, but the serializer
 * ignores it and moves the value through the LatchDateString attribute instead.
 */
using System;
using System.Xml.Serialization;

namespace Core.Sys
{
	[Serializable]
	public class Profile
	{
		const string LATCH_DATE_FORMAT = "MM/dd/yyyy";

        [XmlAttribute("sequence")]
        public string Sequence { get; set; }

		[XmlIgnore]
		public DateTime LatchDate { get; set; }

		/// <summary>
		/// The setter runs during deserialization; text that does not parse with the current
		/// culture sets LatchDate to DateTime.MinValue, which the getter then writes as 01/01/0001.
		/// </summary>
		[XmlAttribute("latch_date")]
		public string LatchDateString
		{
			// The slash in the format is replaced by the current culture's date separator, so the
			// output depends on the running machine.
			get { return LatchDate.ToString(LATCH_DATE_FORMAT); }
			set
			{
				DateTime latchDate;
				LatchDate = DateTime.TryParse(value, out latchDate) ? latchDate : DateTime.MinValue;
			}
		}

		[XmlAttribute("max_installs")]
		public int MaxInstalls { get; set; }

		[XmlAttribute("already_installed")]
		public int AlreadyInstalled { get; set; }

		[XmlAttribute("locked")]
		public bool Locked { get; set; }

		[XmlAttribute("aborted")]
		public bool Aborted { get; set; }

		[XmlAttribute("unlimited")]
		public bool Unlimited { get; set; }

		[XmlAttribute("order_id")]
		public string OrderId { get; set; }

		[XmlAttribute("profile")]
		public string ProfileCode { get; set; }

		[XmlAttribute("profile_description")]
		public string ProfileDescription { get; set; }

        /// <summary>
        /// Alias over MaxInstalls: serializing writes both attributes with the same number, and if
        /// a reply holds both, the one read later wins.
        /// </summary>
        [XmlAttribute("maximum_installs")]
        public int MaximumInstalls 
		{ 
			get { return MaxInstalls; }
			set { MaxInstalls = value; }
		}

        [XmlAttribute("profile_desc")]
        public string ProfileDesc { get; set; }
    }
}
