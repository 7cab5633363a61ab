/*
 * Answers questions about a claim's preliminary report, taking the report document from the
 * estimate's claim info and resolving each question through an ABPair filter chain. When the chain
 * ends at this level, the ABID overload answers distance, report date, body of water and
 * signature. Otherwise the next link's question selects one of fourteen section answer bases; each
 * is created on first access and cached, and receives the rest of the chain. The form section's
 * flags use a form type derived from the project and policy type, not only the form stored on the
 * report.
 */
using System;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.CustomForms;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	public class PreliminaryRptAB : IAnswerBase
	{
		private EstDataBase									_estData;
		private IPreliminaryRptDoc							_preliminaryRptDoc;
		private AdvanceAB									_advances;
		private BasementAB									_basement;
		private BuildingAB									_building;
		private ContentsAB									_contents;
		private DocumentsAB									_documents;
		private EditionAB									_edition;
		private ExtStructAB									_extStructure;
		private ExtWallsAB									_extWall;
		private FormAB										_form;
		private FoundationAB								_foundation;
		private OccupancyAB									_occupancy;
		private OriginAB									_origin;
		private ProgramAB									_program;
		private VerifiedAB									_verified;
		private IFormsDataFactory							_formsDataFactory;


		/// <summary>
		/// The report document is looked up once here, and every cached section answer base shares
		/// this reference.
		/// </summary>
		public PreliminaryRptAB( EstDataBase estData, IFormsDataFactory formsDataFactory )
		{
			_estData = estData;
			_preliminaryRptDoc = _estData.Estimate.ClaimInfo.PreliminaryRpt;
			_formsDataFactory = formsDataFactory;
		}

		/// <summary>
		/// For FemaFlood projects the form comes from the coverage policy type: Dwelling gives
		/// FormEnum.Dwelling, while Residential or any unlisted policy type gives Unknown. All
		/// other project types use the form stored on the report.
		/// </summary>
		public static FormEnum GetPreliminaryRptDocFormEnumType( EstDataBase estData, IPreliminaryRptDoc doc )
		{
			if ( estData.Estimate.Info.ProjType == ProjectType.FemaFlood )
			{
				switch ( estData.Estimate.Adm.CoverageLossInfo.PolicyType )
				{
					case PolicyTypeEnum.Dwelling:
						return FormEnum.Dwelling;
					case PolicyTypeEnum.GeneralProperty:
						return FormEnum.GeneralProperty;
					case PolicyTypeEnum.RCBAP:
						return FormEnum.RCBAP;
					case PolicyTypeEnum.Residential:
					default:
						return FormEnum.Unknown;
				}
			}

			return doc.Form;
		}

		/// <summary>
		/// Returns true only for the four leaf IDs it knows; the filter overload uses it when the
		/// chain has no further link.
		/// </summary>
		public bool GetValue( ABID question, out object answer )
		{
			switch( question )
			{
				case ABID.DISTANCE:
					answer = Distance;
					return true;
				case ABID.DATE:
					answer = Date;
					return true;
				case ABID.WATER:
					answer = Water;
					return true;
				case ABID.SIGNATURE:
					// Returns the raw bytes rather than the Base64 Signature string; a null result
					// still counts as answered.
					answer = SignatureBytes;
					return true;
				default:
					answer = null;
					return false;
			}
		}

		public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
		{
			// A request for all answers is declined with NotHandled and a null answer.
			if ( filter.Answer.AllAnswers )
			{
				answer = null;
				return ABStatus.NotHandled;
			}

			ABPair childAnswer = filter.Next;
			if ( childAnswer == null )
			{
				// For unknown leaf IDs the overload has already set answer to null, and control
				// falls through to the NotHandled return below.
				if ( GetValue( (ABID)question.QuestionID, out answer ) )
					return ABStatus.OK;
			}
			else
			{
				// The child link's question selects the section, and the child link becomes that
				// section's filter while the original question passes through unchanged; an
				// unlisted section ID ends in NotHandled.
				switch ( (ABID)childAnswer.Question.QuestionID )
				{
					case ABID.ADVANCES:
						return Advances.GetValue( childAnswer, question, out answer );
					case ABID.BASEMENT:
						return Basement.GetValue( childAnswer, question, out answer );
					case ABID.BUILDING:
						return Building.GetValue( childAnswer, question, out answer );
					case ABID.CONTENTS:
						return Contents.GetValue( childAnswer, question, out answer );
					case ABID.DOCUMENTS:
						return Documents.GetValue( childAnswer, question, out answer );
					case ABID.EDITION:
						return Edition.GetValue( childAnswer, question, out answer );
					case ABID.EXT_STRUCTURE:
						return ExtStructure.GetValue( childAnswer, question, out answer );
					case ABID.EXT_WALL:
						return ExtWall.GetValue( childAnswer, question, out answer );
					case ABID.FORM:
						return Form.GetValue( childAnswer, question, out answer );
					case ABID.FOUNDATION:
						return Foundation.GetValue( childAnswer, question, out answer );
					case ABID.OCCUPANCY:
						return Occupancy.GetValue( childAnswer, question, out answer );
					case ABID.ORIGIN:
						return Origin.GetValue( childAnswer, question, out answer );
					case ABID.PROGRAM:
						return Program.GetValue( childAnswer, question, out answer );
					case ABID.VERIFIED:
						return Verified.GetValue( childAnswer, question, out answer );
				}
			}

			answer = null;
			return ABStatus.NotHandled;
		}

		public AdvanceAB Advances							{ get { return _advances ?? ( _advances = new AdvanceAB( _preliminaryRptDoc ) ); } }
		public BasementAB Basement							{ get { return _basement ?? ( _basement = new BasementAB( _preliminaryRptDoc ) ); } }
		public BuildingAB Building							{ get { return _building ?? ( _building = new BuildingAB( _estData, _preliminaryRptDoc, false ) ); } }
		public ContentsAB Contents							{ get { return _contents ?? ( _contents = new ContentsAB( _estData, _preliminaryRptDoc ) ); } }
		public DocumentsAB Documents						{ get { return _documents ?? ( _documents = new DocumentsAB( _preliminaryRptDoc.Enclosures ) ); } }
		public EditionAB Edition							{ get { return _edition ?? ( _edition = new EditionAB( _preliminaryRptDoc ) ); } }
		public ExtStructAB ExtStructure						{ get { return _extStructure ?? ( _extStructure = new ExtStructAB( _estData, _preliminaryRptDoc ) ); } }
		public ExtWallsAB ExtWall							{ get { return _extWall ?? ( _extWall = new ExtWallsAB( _estData, _preliminaryRptDoc ) ); } }
		/// <summary>
		/// The form type is computed once, when FormAB is first built, so later changes to the
		/// project or policy type do not reach its flags.
		/// </summary>
		public FormAB Form									{ get { return _form ?? ( _form = new FormAB( _preliminaryRptDoc, GetPreliminaryRptDocFormEnumType( _estData, _preliminaryRptDoc ) ) ); } }
		public FoundationAB Foundation						{ get { return _foundation ?? ( _foundation = new FoundationAB( _estData, _preliminaryRptDoc ) ); } }
		public OccupancyAB Occupancy						{ get { return _occupancy ?? ( _occupancy = new OccupancyAB( _estData, _preliminaryRptDoc ) ); } }
		public OriginAB Origin								{ get { return _origin ?? ( _origin = new OriginAB( _estData, _preliminaryRptDoc ) ); } }
		public ProgramAB Program							{ get { return _program ?? ( _program = new ProgramAB( _preliminaryRptDoc ) ); } }
		public VerifiedAB Verified							{ get { return _verified ?? ( _verified = new VerifiedAB( _preliminaryRptDoc ) ); } }

		public string Distance								{ get { return _preliminaryRptDoc.Distance; } }
		public DateTime Date								{ get { return _preliminaryRptDoc.ReportDate; } }
		public string Water									{ get { return _preliminaryRptDoc.BodyOfWater; } }

		/// <summary>
		/// Fetches the signature twice, once for the null test and once to encode it; a missing
		/// signature yields an empty string.
		/// </summary>
		public string Signature								{ get { return SignatureBytes == null ? "" : Convert.ToBase64String( SignatureBytes ); } }
		/// <summary>
		/// Not cached: each read calls ClaimAB.GetPreliminaryRptSignature again.
		/// </summary>
		public byte[] SignatureBytes						{ get { return ClaimAB.GetPreliminaryRptSignature( _estData, _formsDataFactory ); } }

		/// <summary>
		/// FORM returns the form stored on the report, but the Dwelling, GeneralProperty and RCBAP
		/// flags test the form type passed in. For a FemaFlood project with a Dwelling policy,
		/// DWELLING is true even if the stored Form differs.
		/// </summary>
		public class FormAB
		{
			private IPreliminaryRptDoc						_preliminaryRptDoc;
			private FormEnum								_formEnumType;


			public FormAB( IPreliminaryRptDoc preliminaryRptDoc, FormEnum formEnumType )
			{
				_preliminaryRptDoc = preliminaryRptDoc;
				_formEnumType = formEnumType;
			}

			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				switch ( (ABID)question.QuestionID )
				{
					case ABID.FORM:
						answer = Form;
						return ABStatus.OK;

					case ABID.DWELLING:
						answer = Dwelling;
						return ABStatus.OK;

					case ABID.GENERAL_PROPERTY:
						answer = GeneralProperty;
						return ABStatus.OK;

					case ABID.RCBAP:
						answer = RCBAP;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public FormEnum							Form			{ get { return _preliminaryRptDoc.Form; } }
			public bool								Dwelling		{ get { return _formEnumType == FormEnum.Dwelling; } }
			public bool								GeneralProperty	{ get { return _formEnumType == FormEnum.GeneralProperty; } }
			public bool								RCBAP			{ get { return _formEnumType == FormEnum.RCBAP; } }
		}

		public class ProgramAB
		{
			private IPreliminaryRptDoc							_preliminaryRptDoc;


			public ProgramAB( IPreliminaryRptDoc preliminaryRptDoc )
			{
				_preliminaryRptDoc = preliminaryRptDoc;
			}

			/// <summary>
			/// The filter is not consulted; each listed ID is answered from the report's Program on
			/// every call.
			/// </summary>
			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				switch ( (ABID)question.QuestionID )
				{
					case ABID.PROGRAM:
						answer = Program;
						return ABStatus.OK;

					case ABID.EMERGENCY:
						answer = Emergency;
						return ABStatus.OK;

					case ABID.REGULAR:
						answer = Regular;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public ProgramEnum						Program			{ get { return _preliminaryRptDoc.Program; } }
			public bool								Emergency		{ get { return _preliminaryRptDoc.Program == ProgramEnum.Emergency; } }
			public bool								Regular			{ get { return _preliminaryRptDoc.Program == ProgramEnum.Regular; } }
		}

		public class VerifiedAB
		{
			private IPreliminaryRptDoc							_preliminaryRptDoc;


			public VerifiedAB( IPreliminaryRptDoc preliminaryRptDoc )
			{
				_preliminaryRptDoc = preliminaryRptDoc;
			}

			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				switch ( (ABID)question.QuestionID )
				{
					case ABID.VERIFIED:
						answer = Verified;
						return ABStatus.OK;

					case ABID.NFIP:
						answer = NFIP;
						return ABStatus.OK;

					case ABID.AGENT:
						answer = Agent;
						return ABStatus.OK;

					case ABID.INSURED:
						answer = Insured;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			/// <summary>
			/// Agent compares with VerifiedFromEnum.Agents and Insured with
			/// VerifiedFromEnum.Policy, so the question names do not match the enum names.
			/// </summary>
			public VerifiedFromEnum					Verified		{ get { return _preliminaryRptDoc.CoverageVerifiedFrom; } }
			public bool								NFIP			{ get { return _preliminaryRptDoc.CoverageVerifiedFrom == VerifiedFromEnum.NFIP; } }
			public bool								Agent			{ get { return _preliminaryRptDoc.CoverageVerifiedFrom == VerifiedFromEnum.Agents; } }
			public bool								Insured			{ get { return _preliminaryRptDoc.CoverageVerifiedFrom == VerifiedFromEnum.Policy; } }
		}

		public class EditionAB
		{
			private IPreliminaryRptDoc							_preliminaryRptDoc;


			public EditionAB( IPreliminaryRptDoc preliminaryRptDoc )
			{
				_preliminaryRptDoc = preliminaryRptDoc;
			}

			/// <summary>
			/// The filter is not consulted; each edition flag reads the document on every call.
			/// </summary>
			public ABStatus GetValue( ABPair filter, ABQuestion question, out object answer )
			{
				switch ( (ABID)question.QuestionID )
				{
					case ABID.EDITION:
						answer = Edition;
						return ABStatus.OK;
					case ABID.EDITION_79:
						answer = Edition79;
						return ABStatus.OK;
					case ABID.EDITION_82:
						answer = Edition82;
						return ABStatus.OK;
					case ABID.EDITION_83:
						answer = Edition83;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public EditionEnum						Edition			{ get { return _preliminaryRptDoc.Edition; } }
			/// <summary>
			/// When the stored edition is none of these three, all three flags are false.
			/// </summary>
			public bool								Edition79		{ get { return _preliminaryRptDoc.Edition == EditionEnum.Edition79; } }
			public bool								Edition82		{ get { return _preliminaryRptDoc.Edition == EditionEnum.Edition82; } }
			public bool								Edition83		{ get { return _preliminaryRptDoc.Edition == EditionEnum.Edition83; } }
		}
	}
}
