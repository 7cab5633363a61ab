using System.Text;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Provides a document structure for representing an jewelery quote
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryQuoteDoc : XactDoc
	{
		/// <summary>
		/// strong field name used in xml document - it's constant to specify a path during DOM calls
		/// </summary>
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("quote");

		/// <summary>
		/// Default constructor
		/// </summary>
		public JewelryQuoteDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public JewelryQuoteDoc(JewelryQuoteDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Constructor for seting parent
		/// </summary>
		public JewelryQuoteDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Gets this element's name
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		public void Assign(JewelryQuoteDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Destroy sub elements
		/// </summary>
		protected override void DestroySubElements()
		{
			_jewelryAdminInfo = null;
			_jewelryItems = null;
		}

		#region Field Accessors

		/// <summary>
		/// items
		/// </summary>
		public JewelryItemsDoc Items
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_jewelryItems == null)
				{
					_jewelryItems = new JewelryItemsDoc(this);
				}
				return _jewelryItems;
			}
			set
			{
				if (_jewelryItems == null)
				{
					_jewelryItems = new JewelryItemsDoc(this);
				}
				_jewelryItems.Assign(value);
			}
		}
		private JewelryItemsDoc _jewelryItems;

		/// <summary>
		/// admin_info
		/// </summary>
		public JewelryAdminInfoDoc AdminInfo
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_jewelryAdminInfo == null)
				{
					_jewelryAdminInfo = new JewelryAdminInfoDoc(this);
				}
				return _jewelryAdminInfo;
			}
			set
			{
				if (_jewelryAdminInfo == null)
				{
					_jewelryAdminInfo = new JewelryAdminInfoDoc(this);
				}
				_jewelryAdminInfo.Assign(value);
			}
		}
		private JewelryAdminInfoDoc _jewelryAdminInfo;

		#endregion

		/// <summary>
		/// Validates the contents of a jewelry quote and stores any validation error messages in a message out-parameter
		/// </summary>
		/// <param name="companyDoc">jewelry company data loaded from the varuality db to help with this validation process</param>
		/// <param name="message">validation error messages</param>
		public void Validate(JewelryDataCompanyDoc companyDoc, out string message)
		{
			// Stops at the first stage: with no items the question checks never run, so only the
			// item-count message is returned.
			ValidateItemCount(out message);
			if (!string.IsNullOrEmpty(message))
			{
				return;
			}

			ValidateQuestions(companyDoc, out message);
		}

		private void ValidateItemCount(out string message)
		{
			message = "";
			if (Items.Count == 0)
			{
				message = Ixrerio.Data.Res.RS.JEWELRY_REFERRAL_INVALID_ITEM_COUNT;
			}
		}

		private void ValidateQuestions(JewelryDataCompanyDoc companyDoc, out string message)
		{
			var index = 0;
			var sb = new StringBuilder();
			// Reused as the cursor for GetFirst and GetNext, which fill it with each item in turn.
			var iDoc = new JewelryItemDoc();

			if (Items.GetFirst(iDoc))
			{
				do
				{
					//if there're any messages and the user answered all questions correctly from this part
					if (!string.IsNullOrEmpty(sb.ToString()))
					{
						//add a carriage return to the message
						sb.Append("\n");
					}

					// Item numbers in messages are 1-based.
					index++;
					var setting = iDoc.Setting;

					//check Description
					var description = setting.Description;
					// Whitespace-only descriptions are rejected as well as empty ones.
					if (string.IsNullOrEmpty(description) || string.IsNullOrEmpty(description.Trim()))
					{
						sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_DESCRIPTION(index));
					}

					//check Type
					var type = setting.Type;
					if (string.IsNullOrEmpty(type))
					{
						sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_JEWELRY_TYPE(index));
					}

					//check Setting Metal Type
					var metalType = setting.MetalType;
					// Metal type is required unless the type is exactly "StonesOnly"; the
					// comparison is ordinal and case-sensitive.
					if (string.IsNullOrEmpty(metalType) && !string.Equals(type,"StonesOnly"))
					{
						sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_SETTING_METAL_TYPE(index));
					}

					//get the required questions for this jewelry type
					var itemsDoc = companyDoc.JewelryItems;
					string[] questions;
					// Question and stone checks run only when the company data lists required
					// questions for this type; otherwise only description, type and metal are
					// checked.
					if (itemsDoc.GetRequiredQuestionsForType(type, out questions))
					{
						foreach (var question in questions)
						{
							switch (question)
							{
								case "ExactWeight":
									{
										var exactMetalWeight = setting.ExactMetalWeight;
										// An exact weight of 0.1 or less is treated as not given,
										// so 0.1 itself fails and 0.11 passes.
										if (exactMetalWeight <= (decimal)0.1)
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_EXACT_WEIGHT(index));
										}
										break;
									}
								case "MetalWeightOrExactWeight":
									{
										var metalWeight = setting.MetalWeight;
										var exactMetalWeight = setting.ExactMetalWeight;
										// Either answer satisfies this question: a metal weight
										// string or an exact weight above 0.1.
										if (string.IsNullOrEmpty(metalWeight) && exactMetalWeight <= (decimal)0.1)
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_METAL_WEIGHT_OR_EXACT_WEIGHT(index));
										}
										break;
									}
								case "Length":
									{
										var length = setting.Length;
										if (length <= 0)
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_LENGTH(index));
										}
										break;
									}
								case "GenderOrExactWeight":
									{
										var gender = setting.Gender;
										var exactMetalWeight = setting.ExactMetalWeight;
										if (string.IsNullOrEmpty(gender) && (exactMetalWeight <= (decimal)0.1))
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_GENDER_OR_EXACT_WEIGHT(index));
										}
										break;
									}
								case "MetalStyleOrExactWeight":
									{
										var metalStyle = setting.MetalStyle;
										var exactMetalWeight = setting.ExactMetalWeight;
										if (string.IsNullOrEmpty(metalStyle) && exactMetalWeight <= (decimal)0.1)
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_METAL_STYLE_OR_EXACT_WEIGHT(index));
										}
										break;
									}
								case "Shape":
									{
										var shape = setting.Shape;
										if (string.IsNullOrEmpty(shape))
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_SHAPE(index));
										}
										break;
									}
								case "Fitting":
									{
										var fitting = setting.Fitting;
										if (string.IsNullOrEmpty(fitting))
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_FITTING(index));
										}
										break;
									}
								case "StoneSetting":
									{
										var stoneSetting = setting.StoneSetting;
										if (string.IsNullOrEmpty(stoneSetting))
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_STONE_SETTING(index));
										}

										//check for at least one stone
										var totalStones = iDoc.StoneItems.Count;
										// A stone setting needs at least one stone, so this can
										// add a second message for the same item.
										if (totalStones == 0)
										{
											sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_AT_LEAST_ONE_STONE(index));
										}

										break;
									}
							}
						}

						//if company data has Stones = required
						ValidateStones(companyDoc, iDoc, ref sb, index);
					}
				}
				while (Items.GetNext(iDoc, out iDoc));
			}

			message = sb.ToString();
		}


		private void ValidateStones(JewelryDataCompanyDoc companyDoc, JewelryItemDoc jiDoc, ref StringBuilder sb, int index)
		{
			//check the stone items
			if (jiDoc.StoneItems.Count > 0)
			{
				// Starts at -1 so the first stone gets index 0 and the main-stone name; later
				// stones are numbered 1, 2 and so on.
				var sIndex = -1;
				var sDoc = new JewelryStoneItemDoc();

				if (jiDoc.StoneItems.GetFirst(sDoc))
				{
					do
					{
						sIndex++;
						var name = Ixrerio.Data.Res.RS.MAIN_STONE_S;
						if (sIndex > 0)
						{
							name = Ixrerio.Data.Res.RS.OTHER_STONE_S(sIndex);
						}

						var stoneType = sDoc.StoneType;
						// Without a stone type the remaining stone checks are skipped, since
						// diamond versus other stone rules depend on it.
						if (string.IsNullOrEmpty(stoneType))
						{
							sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_STONE_TYPE(index, name));
						}
						else
						{
							//ok - the stone type was answered, now see if it's diamond or not since we'll need different checks

							//check number
							if (sDoc.Number <= 0)
							{
								sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_NUMBER_OF_STONES(index, name));
							}

							//check cut
							if (sDoc.Cut == null)
							{
								sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_CUT(index, name));
							}

							//check total carat weight
							if (sDoc.CaratWeight <= (decimal)0.1)
							{
								sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_TOTAL_CARAT_WEIGHT(index, name));
							}

							//check diamond info
							//if these fail, add a message. If they're fine, then just move on...
							if (companyDoc.StoneTypes.IsDiamond(stoneType))
							{
								//check color
								if (sDoc.Color == null)
								{
									sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_COLOR(index, name));
								}

								//check clarity
								if (sDoc.Clarity == null)
								{
									sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_CLARITY(index, name));
								}
							}
							else
							{
								if (sDoc.Quality == null)
								{
									sb.Append(Ixrerio.Data.Res.RS.JEWELRY_ITEM_MUST_HAVE_QUALITY(index, name));
								}
							}
						}
					} while (jiDoc.StoneItems.GetNext(sDoc, out sDoc));
				}
			}
		}

		#region Fields

		/// <summary>
		/// guid
		/// This field is used as an identifier for each JewelryQuote. This is used when customers
		/// submit actual estimate data (mostly images) and that they must be associated to an estimate.
		/// </summary>
		private static readonly XMLTag ATTR_GUID = XMLTagStrings.GetTag("guid");

		/// <summary>
		/// guid
		/// This field is used as an identifier for each JewelryQuote. This is used when customers
		/// submit actual estimate data (mostly images) and that they must be associated to an estimate.
		/// </summary>
		public string GUID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_GUID);
			}
			set
			{
				Write(ATTR_GUID, value);
			}
		}

		/// <summary>
		/// webServiceAddress
		/// The URL used to establish contact with back end estimating services and support estimating.
		/// </summary>
		private static readonly XMLTag ATTR_WEB_SERVICE_ADDRESS = XMLTagStrings.GetTag("webServiceAddress");

		/// <summary>
		/// webServiceAddress
		/// The URL used to establish contact with back end estimating services and support estimating.
		/// </summary>
		public string WebServiceAddress
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_WEB_SERVICE_ADDRESS);
			}
			set
			{
				Write(ATTR_WEB_SERVICE_ADDRESS, value);
			}
		}

		#endregion
	}
}
