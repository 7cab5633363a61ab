/*
 * Answers building questions from a preliminary report by walking a filter path. When the filter
 * has no next pair, GetValue answers flat fields such as make, model, serial number, verification
 * source and title verification. Otherwise the next pair's question ID routes to one of six
 * sub-answerers for condition, construction, occupancy, residency, type and FIRM data. The
 * sub-answerers are created lazily on first use and cached, and each reads the same building
 * document. A constructor flag switches the type answerer to a variant that also counts mobile
 * buildings as other residential.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB {
	public class BuildingAB : IAnswerBase {
		/// <summary>
		/// Read only when Type is first built, so it fixes the type answerer's variant for the
		/// lifetime of this instance.
		/// </summary>
		private readonly bool _proofOfLossBuildingType;
		/// <summary>
		/// Kept only to hand to ConditionsAB; no other member here uses it.
		/// </summary>
		private EstDataBase _estData;
		private IBuildingDoc _buildingDoc;
		private ConditionsAB _condition;
		private BuildingConstruction _construction;
		private BuildingOccupancy _occupancy;
		private BuildingResidency _residency;
		private BuildingType _type;
		private BuildingFirm _firm;

		public BuildingAB(EstDataBase estData, IPreliminaryRptDoc preliminaryRptDoc, bool proofOfLossBuildingType = false) {
			_estData = estData;
			_buildingDoc = preliminaryRptDoc.Building;
			_proofOfLossBuildingType = proofOfLossBuildingType;
		}

		public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
			answer = null;

			// All-answers requests are declined with a null answer before the path is examined.
			if ( filter.Answer.AllAnswers ) {
				return ABStatus.NotHandled;
			}

			// A non-null next pair means the path continues into a sub-category, so the flat
			// fields below are not considered.
			ABSymbolTree3Doc.ABPair pair = filter.Next;

			if ( pair == null ) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.MAKE:
						answer = Make;
						return ABStatus.OK;
					case ABID.MODEL:
						answer = Model;
						return ABStatus.OK;
					case ABID.SERIAL_NUM:
						answer = SerialNum;
						return ABStatus.OK;
					case ABID.SOURCE:
						answer = Source;
						return ABStatus.OK;
					case ABID.VERIFIED:
						answer = Verified;
						return ABStatus.OK;
				}
			} else {
				switch ( (ABID)pair.Question.QuestionID ) {
					case ABID.CONDITION:
						// Each sub-answerer gets the next pair and the final question. For the
						// sub-answerers in this file, only the final question's ID selects the
						// answer.
						return Condition.GetValue(pair, question, out answer);
					case ABID.CONSTRUCTION:
						return Construction.GetValue(pair, question, out answer);
					case ABID.OCCUPANCY:
						return Occupancy.GetValue(pair, question, out answer);
					case ABID.RESIDENCY:
						return Residency.GetValue(pair, question, out answer);
					case ABID.TYPE:
						return Type.GetValue(pair, question, out answer);
					case ABID.FIRM:
						return Firm.GetValue(pair, question, out answer);
				}
			}

			return ABStatus.NotHandled;
		}

		public ConditionsAB Condition {
			get {
				// Lazy create-and-cache via ??: the first call builds the answerer and stores it,
				// and later calls reuse it.
				return _condition ?? (_condition = new ConditionsAB(_estData, _buildingDoc));
			}
		}

		public BuildingConstruction Construction {
			get {
				return _construction ?? (_construction= new BuildingConstruction(_buildingDoc));
			}
		}

		public BuildingOccupancy Occupancy {
			get {
				return _occupancy ?? (_occupancy = new BuildingOccupancy(_buildingDoc));
			}
		}

		public BuildingResidency Residency {
			get {
				return _residency ?? (_residency = new BuildingResidency(_buildingDoc));
			}
		}

		public BuildingType Type {
			get {
				// The flag is consulted only on this first construction. Example: for a Mobile
				// building, the OTHER question answers true when the flag is true and false when
				// it is false.
				return _type ?? (_type = ((_proofOfLossBuildingType) ? new POFBuildingType(_buildingDoc) : new BuildingType(_buildingDoc)));
			}
		}

		public BuildingFirm Firm {
			get {
				return _firm ?? (_firm = new BuildingFirm(_buildingDoc));
			}
		}

		public string Make {
			get {
				return _buildingDoc.Make;
			}
		}

		public string Model {
			get {
				return _buildingDoc.Model;
			}
		}

		public string SerialNum {
			get {
				return _buildingDoc.SerialNo;
			}
		}

		public string Source {
			get {
				return _buildingDoc.SourceOfVerification;
			}
		}

		public bool Verified {
			get {
				return _buildingDoc.TitleVerified;
			}
		}

		public class BuildingConstruction {
			private IBuildingDoc _buildingDoc;
			public BuildingConstruction(IBuildingDoc buildingDoc) {
				_buildingDoc = buildingDoc;
			}

			/// <summary>
			/// Maps the CONSTRUCTION question to the raw enum, and NO, NEW and IMPRV to yes/no
			/// checks against it.
			/// </summary>
			public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.CONSTRUCTION:
						answer = Construction;
						return ABStatus.OK;
					case ABID.NO:
						answer = No;
						return ABStatus.OK;
					case ABID.NEW:
						answer = New;
						return ABStatus.OK;
					case ABID.IMPRV:
						answer = Improvement;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public UnderConstructionEnum Construction {
				get {
					return _buildingDoc.UnderConstruction;
				}
			}

			/// <summary>
			/// NO is true for both No and Unknown, so an unknown construction status is reported as
			/// not under construction.
			/// </summary>
			public bool No {
				get {
					return (_buildingDoc.UnderConstruction == UnderConstructionEnum.No ||
						_buildingDoc.UnderConstruction == UnderConstructionEnum.Unknown);
				}
			}

			public bool New {
				get {
					return _buildingDoc.UnderConstruction == UnderConstructionEnum.New;
				}
			}

			public bool Improvement {
				get {
					return _buildingDoc.UnderConstruction == UnderConstructionEnum.Improvement;
				}
			}
		}

		public class BuildingOccupancy {
			private IBuildingDoc _buildingDoc;
			public BuildingOccupancy(IBuildingDoc buildingDoc) {
				_buildingDoc = buildingDoc;
			}

			/// <summary>
			/// OCCUPANCY returns the enum. OWNER, TENANT, STATE and UNOCCUPIED each test for one
			/// distinct value, so at most one of them is true for a given document.
			/// </summary>
			public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.OCCUPANCY:
						answer = Occupancy;
						return ABStatus.OK;
					case ABID.OWNER:
						answer = Owner;
						return ABStatus.OK;
					case ABID.TENANT:
						answer = Tenant;
						return ABStatus.OK;
					case ABID.STATE:
						answer = State;
						return ABStatus.OK;
					case ABID.UNOCCUPIED:
						answer = Unoccupied;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public OccupancyEnum Occupancy {
				get {
					return _buildingDoc.Occupancy;
				}
			}

			public bool Owner {
				get {
					return _buildingDoc.Occupancy == OccupancyEnum.Owner;
				}
			}

			public bool Tenant {
				get {
					return _buildingDoc.Occupancy == OccupancyEnum.Tenant;
				}
			}

			public bool State {
				get {
					return _buildingDoc.Occupancy == OccupancyEnum.StateGovernment;
				}
			}

			public bool Unoccupied {
				get {
					return _buildingDoc.Occupancy == OccupancyEnum.Unoccupied;
				}
			}
		}

		public class BuildingResidency {
			private IBuildingDoc _buildingDoc;
			public BuildingResidency(IBuildingDoc buildingDoc) {
				_buildingDoc = buildingDoc;
			}

			/// <summary>
			/// Residency values other than Principal and Seasonal make both flag answers false.
			/// </summary>
			public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.RESIDENCY:
						answer = Residency;
						return ABStatus.OK;
					case ABID.PRINCIPAL:
						answer = Principal;
						return ABStatus.OK;
					case ABID.SEASONAL:
						answer = Seasonal;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public ResidencyEnum Residency {
				get {
					return _buildingDoc.Residency;
				}
			}

			public bool Principal {
				get {
					return _buildingDoc.Residency == ResidencyEnum.Principal;
				}
			}

			public bool Seasonal {
				get {
					return _buildingDoc.Residency == ResidencyEnum.Seasonal;
				}
			}
		}

		public class BuildingType {
			private IBuildingDoc _buildingDoc;
			public BuildingType(IBuildingDoc buildingDoc) {
				_buildingDoc = buildingDoc;
			}

			/// <summary>
			/// Each yes/no question compares the stored type to a single enum value. OTHER is the
			/// exception: it calls the virtual Other property, so it follows the POFBuildingType
			/// override when that variant is in use.
			/// </summary>
			public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.TYPE:
						answer = Type;
						return ABStatus.OK;
					case ABID.SINGLE:
						answer = Single;
						return ABStatus.OK;
					case ABID.TWO_FOUR:
						answer = TwoFour;
						return ABStatus.OK;
					case ABID.CONDO_ASSN:
						answer = CondoAssn;
						return ABStatus.OK;
					case ABID.CONDO_UNIT:
						answer = CondoUnit;
						return ABStatus.OK;
					case ABID.OTHER:
						answer = Other;
						return ABStatus.OK;
					case ABID.NON_RESIDENTIAL:
						answer = NonResidential;
						return ABStatus.OK;
					case ABID.MOBILE:
						answer = Mobile;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public BuildingTypeEnum Type {
				get {
					return _buildingDoc.Type;
				}
			}

			public bool Single {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.SingleFamily;
				}
			}

			public bool TwoFour {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.TwoToFourFamily;
				}
			}

			public bool CondoAssn {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.CondoAssn;
				}
			}

			public bool CondoUnit {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.CondoUnit;
				}
			}

			public virtual bool Other {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.OtherResidential;
				}
			}

			public bool NonResidential {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.NonResidential;
				}
			}

			public bool Mobile {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.Mobile;
				}
			}

			/// <summary>
			/// Business is compared like the others but has no question ID in GetValue above, so it
			/// is reached only by direct property access.
			/// </summary>
			public bool Business {
				get {
					return _buildingDoc.Type == BuildingTypeEnum.NonResidentialBusiness;
				}
			}
		}

		/// <summary>
		/// Type answerer for proof-of-loss use. It is identical to BuildingType except that Other
		/// is also true for Mobile buildings.
		/// </summary>
		public class POFBuildingType : BuildingType {
			public POFBuildingType(IBuildingDoc buildingDoc) : base(buildingDoc) {}

			public override bool Other {
				get {
					// Example: for type Mobile, base.Other is false and Mobile is true, so Other
					// is true; for type OtherResidential, Other is true through base.Other.
					return base.Other || Mobile;
				}
			}
		}

		public class BuildingFirm {
			private IBuildingDoc _buildingDoc;
			public BuildingFirm(IBuildingDoc buildingDoc) {
				_buildingDoc = buildingDoc;
			}

			/// <summary>
			/// FIRM_DATE returns the stored date. PRE_FIRM and POST_FIRM return the stored flags as
			/// they are, not values computed here from that date.
			/// </summary>
			public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.FIRM_DATE:
						answer = FirmDate;
						return ABStatus.OK;
					case ABID.PRE_FIRM:
						answer = PreFirm;
						return ABStatus.OK;
					case ABID.POST_FIRM:
						answer = PostFirm;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public System.DateTime FirmDate {
				get {
					return _buildingDoc.FirmDate;
				}
			}

			public bool PreFirm {
				get {
					return _buildingDoc.PreFirm;
				}
			}

			public bool PostFirm {
				get {
					return _buildingDoc.PostFirm;
				}
			}
		}
	}
}
