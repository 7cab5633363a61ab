using System;
using Core.Sys;

namespace Core.Rpt.Res {
	public static partial class RS {
		/// <summary>
		/// Invoice
		/// </summary>
		[NotNull] public static String RES_TOK_20138 { get { return RC.GetStr("RES_TOK_20138"); } }
		/// <summary>
		/// Membership card
		/// </summary>
		[NotNull] public static String RES_TOK_20139 { get { return RC.GetStr("RES_TOK_20139"); } }
		/// <summary>
		/// Billing
		/// </summary>
		[NotNull] public static String RES_TOK_2014 { get { return RC.GetStr("RES_TOK_2014"); } }
		/// <summary>
		/// Technical condition report
		/// </summary>
		[NotNull] public static String RES_TOK_20140 { get { return RC.GetStr("RES_TOK_20140"); } }
		/// <summary>
		/// Certificate by owner
		/// </summary>
		[NotNull] public static String RES_TOK_20141 { get { return RC.GetStr("RES_TOK_20141"); } }
		/// <summary>
		/// Donation certificate
		/// </summary>
		[NotNull] public static String RES_TOK_20142 { get { return RC.GetStr("RES_TOK_20142"); } }
		/// <summary>
		/// Notification of acceptance
		/// </summary>
		[NotNull] public static String RES_TOK_20143 { get { return RC.GetStr("RES_TOK_20143"); } }
		/// <summary>
		/// Technical certificate
		/// </summary>
		[NotNull] public static String RES_TOK_20144 { get { return RC.GetStr("RES_TOK_20144"); } }
		/// <summary>
		/// Entrance certificate
		/// </summary>
		[NotNull] public static String RES_TOK_20145 { get { return RC.GetStr("RES_TOK_20145"); } }
		/// <summary>
		/// Entrance pass
		/// </summary>
		[NotNull] public static String RES_TOK_20146 { get { return RC.GetStr("RES_TOK_20146"); } }
		/// <summary>
		/// Owner's approval by power of attorney
		/// </summary>
		[NotNull] public static String RES_TOK_20147 { get { return RC.GetStr("RES_TOK_20147"); } }
		/// <summary>
		/// Vehicle information
		/// </summary>
		[NotNull] public static String RES_TOK_20148 { get { return RC.GetStr("RES_TOK_20148"); } }
		/// <summary>
		/// Notification letter
		/// </summary>
		[NotNull] public static String RES_TOK_20149 { get { return RC.GetStr("RES_TOK_20149"); } }
		/// <summary>
		/// Personal settlement
		/// </summary>
		[NotNull] public static String RES_TOK_2015 { get { return RC.GetStr("RES_TOK_2015"); } }
		/// <summary>
		/// Debt certificate
		/// </summary>
		[NotNull] public static String RES_TOK_20150 { get { return RC.GetStr("RES_TOK_20150"); } }
		/// <summary>
		/// Supplier's contract
		/// </summary>
		[NotNull] public static String RES_TOK_20151 { get { return RC.GetStr("RES_TOK_20151"); } }
		/// <summary>
		/// Notification to the customer
		/// </summary>
		[NotNull] public static String RES_TOK_20152 { get { return RC.GetStr("RES_TOK_20152"); } }
		/// <summary>
		/// Supplement to systems
		/// </summary>
		[NotNull] public static String RES_TOK_20153 { get { return RC.GetStr("RES_TOK_20153"); } }
		/// <summary>
		/// Response to the request
		/// </summary>
		[NotNull] public static String RES_TOK_20154 { get { return RC.GetStr("RES_TOK_20154"); } }
		/// <summary>
		/// Technical condition for car producers
		/// </summary>
		[NotNull] public static String RES_TOK_20155 { get { return RC.GetStr("RES_TOK_20155"); } }
		/// <summary>
		/// Certificate by occupant
		/// </summary>
		[NotNull] public static String RES_TOK_20156 { get { return RC.GetStr("RES_TOK_20156"); } }
		/// <summary>
		/// Act of reception of services
		/// </summary>
		[NotNull] public static String RES_TOK_20157 { get { return RC.GetStr("RES_TOK_20157"); } }
		/// <summary>
		/// Currency exchange rate
		/// </summary>
		[NotNull] public static String RES_TOK_20158 { get { return RC.GetStr("RES_TOK_20158"); } }
		/// <summary>
		/// Withdrawal note
		/// </summary>
		[NotNull] public static String RES_TOK_20159 { get { return RC.GetStr("RES_TOK_20159"); } }
		/// <summary>
		/// Settlement sheet
		/// </summary>
		[NotNull] public static String RES_TOK_2016 { get { return RC.GetStr("RES_TOK_2016"); } }
		/// <summary>
		/// Acceptance of request
		/// </summary>
		[NotNull] public static String RES_TOK_20160 { get { return RC.GetStr("RES_TOK_20160"); } }
		/// <summary>
		/// Permission to operate the service
		/// </summary>
		[NotNull] public static String RES_TOK_20161 { get { return RC.GetStr("RES_TOK_20161"); } }
		/// <summary>
		/// Shading sheet for temporary boat storage cards
		/// </summary>
		[NotNull] public static String RES_TOK_20162 { get { return RC.GetStr("RES_TOK_20162"); } }
		/// <summary>
		/// Shading sheet for temporary car storage cards
		/// </summary>
		[NotNull] public static String RES_TOK_20163 { get { return RC.GetStr("RES_TOK_20163"); } }
		/// <summary>
		/// List of plots
		/// </summary>
		[NotNull] public static String RES_TOK_20164 { get { return RC.GetStr("RES_TOK_20164"); } }
		/// <summary>
		/// List of cottagers
		/// </summary>
		[NotNull] public static String RES_TOK_20165 { get { return RC.GetStr("RES_TOK_20165"); } }
		/// <summary>
		/// Inter-tenure contract
		/// </summary>
		[NotNull] public static String RES_TOK_20166 { get { return RC.GetStr("RES_TOK_20166"); } }
		/// <summary>
		/// Protocol of attitude
		/// </summary>
		[NotNull] public static String RES_TOK_20167 { get { return RC.GetStr("RES_TOK_20167"); } }
		/// <summary>
		/// Service populating form
		/// </summary>
		[NotNull] public static String RES_TOK_20168 { get { return RC.GetStr("RES_TOK_20168"); } }
		/// <summary>
		/// Printing of certificates
		/// </summary>
		[NotNull] public static String RES_TOK_20169 { get { return RC.GetStr("RES_TOK_20169"); } }
		/// <summary>
		/// Receipt of payment in the invoice
		/// </summary>
		[NotNull] public static String RES_TOK_2017 { get { return RC.GetStr("RES_TOK_2017"); } }
		/// <summary>
		/// Application for services
		/// </summary>
		[NotNull] public static String RES_TOK_20170 { get { return RC.GetStr("RES_TOK_20170"); } }
		/// <summary>
		/// Vehicle receipt act
		/// </summary>
		[NotNull] public static String RES_TOK_20171 { get { return RC.GetStr("RES_TOK_20171"); } }
		/// <summary>
		/// Shading sheet for technical condition form
		/// </summary>
		[NotNull] public static String RES_TOK_20172 { get { return RC.GetStr("RES_TOK_20172"); } }
		/// <summary>
		/// Receipt to the bank
		/// </summary>
		[NotNull] public static String RES_TOK_20173 { get { return RC.GetStr("RES_TOK_20173"); } }
		/// <summary>
		/// Receipt
		/// </summary>
		[NotNull] public static String RES_TOK_20174 { get { return RC.GetStr("RES_TOK_20174"); } }
		/// <summary>
		/// Packing list
		/// </summary>
		[NotNull] public static String RES_TOK_2018 { get { return RC.GetStr("RES_TOK_2018"); } }
		/// <summary>
		/// Payment receipt sheet
		/// </summary>
		[NotNull] public static String RES_TOK_2019 { get { return RC.GetStr("RES_TOK_2019"); } }
		/// <summary>
		/// Alimony printing
		/// </summary>
		[NotNull] public static String RES_TOK_202 { get { return RC.GetStr("RES_TOK_202"); } }
		/// <summary>
		/// Payment plan
		/// </summary>
		[NotNull] public static String RES_TOK_2020 { get { return RC.GetStr("RES_TOK_2020"); } }
		/// <summary>
		/// Shut-off
		/// </summary>
		[NotNull] public static String RES_TOK_2021 { get { return RC.GetStr("RES_TOK_2021"); } }
		/// <summary>
		/// Overdraft and payment receipt
		/// </summary>
		[NotNull] public static String RES_TOK_2022 { get { return RC.GetStr("RES_TOK_2022"); } }
		/// <summary>
		/// Mirror calculation
		/// </summary>
		[NotNull] public static String RES_TOK_2023 { get { return RC.GetStr("RES_TOK_2023"); } }
		/// <summary>
		/// Release without debts
		/// </summary>
		[NotNull] public static String RES_TOK_2024 { get { return RC.GetStr("RES_TOK_2024"); } }
		/// <summary>
		/// Relieving from power of attorney
		/// </summary>
		[NotNull] public static String RES_TOK_2025 { get { return RC.GetStr("RES_TOK_2025"); } }
		/// <summary>
		/// Technical certificate for the purpose of technical condition certificate placement
		/// </summary>
		[NotNull] public static String RES_TOK_2026 { get { return RC.GetStr("RES_TOK_2026"); } }
		/// <summary>
		/// Car placement order
		/// </summary>
		[NotNull] public static String RES_TOK_2027 { get { return RC.GetStr("RES_TOK_2027"); } }
		/// <summary>
		/// Alpha-2
		/// </summary>
		[NotNull] public static String RES_TOK_2028 { get { return RC.GetStr("RES_TOK_2028"); } }
		/// <summary>
		/// Alpha-3
		/// </summary>
		[NotNull] public static String RES_TOK_2029 { get { return RC.GetStr("RES_TOK_2029"); } }
		/// <summary>
		/// Settlement account
		/// </summary>
		[NotNull] public static String RES_TOK_203 { get { return RC.GetStr("RES_TOK_203"); } }
		/// <summary>
		/// M49
		/// </summary>
		[NotNull] public static String RES_TOK_2030 { get { return RC.GetStr("RES_TOK_2030"); } }
		/// <summary>
		/// iSO 3166-1:2013
		/// </summary>
		[NotNull] public static String RES_TOK_2031 { get { return RC.GetStr("RES_TOK_2031"); } }
		/// <summary>
		/// Payment receipt
		/// </summary>
		[NotNull] public static String RES_TOK_2032 { get { return RC.GetStr("RES_TOK_2032"); } }
		/// <summary>
		/// RU
		/// </summary>
		[NotNull] public static String RES_TOK_2033 { get { return RC.GetStr("RES_TOK_2033"); } }
		/// <summary>
		/// RUS
		/// </summary>
		[NotNull] public static String RES_TOK_2034 { get { return RC.GetStr("RES_TOK_2034"); } }
		/// <summary>
		/// 643
		/// </summary>
		[NotNull] public static String RES_TOK_2035 { get { return RC.GetStr("RES_TOK_2035"); } }
		/// <summary>
		/// Card for registered vehicles
		/// </summary>
		[NotNull] public static String RES_TOK_2036 { get { return RC.GetStr("RES_TOK_2036"); } }
		/// <summary>
		/// Card for unregistered vehicles
		/// </summary>
		[NotNull] public static String RES_TOK_2037 { get { return RC.GetStr("RES_TOK_2037"); } }
		/// <summary>
		/// Confirmation of the visit
		/// </summary>
		[NotNull] public static String RES_TOK_2038 { get { return RC.GetStr("RES_TOK_2038"); } }
		/// <summary>
		/// The assosiation of owners of the building
		/// </summary>
		[NotNull] public static String RES_TOK_2039 { get { return RC.GetStr("RES_TOK_2039"); } }
		/// <summary>
		/// Credit note for additional payment
		/// </summary>
		[NotNull] public static String RES_TOK_204 { get { return RC.GetStr("RES_TOK_204"); } }
		/// <summary>
		/// Recalculation statement
		/// </summary>
		[NotNull] public static String RES_TOK_2040 { get { return RC.GetStr("RES_TOK_2040"); } }
		/// <summary>
		/// Flat agreement
		/// </summary>
		[NotNull] public static String RES_TOK_2041 { get { return RC.GetStr("RES_TOK_2041"); } }
		/// <summary>
		/// Delivery slot
		/// </summary>
		[NotNull] public static String RES_TOK_2042 { get { return RC.GetStr("RES_TOK_2042"); } }
		/// <summary>
		/// Certificate of services
		/// </summary>
		[NotNull] public static String RES_TOK_2043 { get { return RC.GetStr("RES_TOK_2043"); } }
		/// <summary>
		/// Certificate of payment by calculation sheets
		/// </summary>
		[NotNull] public static String RES_TOK_2044 { get { return RC.GetStr("RES_TOK_2044"); } }
		/// <summary>
		/// Certificate of payment
		/// </summary>
		[NotNull] public static String RES_TOK_2045 { get { return RC.GetStr("RES_TOK_2045"); } }
		/// <summary>
		/// Additional payment calculation sheet
		/// </summary>
		[NotNull] public static String RES_TOK_2046 { get { return RC.GetStr("RES_TOK_2046"); } }
		/// <summary>
		/// Additional payment calculation statement
		/// </summary>
		[NotNull] public static String RES_TOK_2047 { get { return RC.GetStr("RES_TOK_2047"); } }
		/// <summary>
		/// Expectation note
		/// </summary>
		[NotNull] public static String RES_TOK_2048 { get { return RC.GetStr("RES_TOK_2048"); } }
		/// <summary>
		/// Acceptance and transfer act
		/// </summary>
		[NotNull] public static String RES_TOK_2049 { get { return RC.GetStr("RES_TOK_2049"); } }
		/// <summary>
		/// Analytical note
		/// </summary>
		[NotNull] public static String RES_TOK_205 { get { return RC.GetStr("RES_TOK_205"); } }
		/// <summary>
		/// Zone choice page
		/// </summary>
		[NotNull] public static String RES_TOK_2050 { get { return RC.GetStr("RES_TOK_2050"); } }
		/// <summary>
		/// Message
		/// </summary>
		[NotNull] public static String RES_TOK_20500 { get { return RC.GetStr("RES_TOK_20500"); } }
		/// <summary>
		/// Inside
		/// </summary>
		[NotNull] public static String RES_TOK_20501 { get { return RC.GetStr("RES_TOK_20501"); } }
		/// <summary>
		/// On the street
		/// </summary>
		[NotNull] public static String RES_TOK_20502 { get { return RC.GetStr("RES_TOK_20502"); } }
		/// <summary>
		/// Visibility
		/// </summary>
		[NotNull] public static String RES_TOK_20503 { get { return RC.GetStr("RES_TOK_20503"); } }
		/// <summary>
		/// Resolution number
		/// </summary>
		[NotNull] public static String RES_TOK_20504 { get { return RC.GetStr("RES_TOK_20504"); } }
		/// <summary>
		/// Signatory
		/// </summary>
		[NotNull] public static String RES_TOK_20505 { get { return RC.GetStr("RES_TOK_20505"); } }
		/// <summary>
		/// Process
		/// </summary>
		[NotNull] public static String RES_TOK_20506 { get { return RC.GetStr("RES_TOK_20506"); } }
		/// <summary>
		/// Acceptor
		/// </summary>
		[NotNull] public static String RES_TOK_20507 { get { return RC.GetStr("RES_TOK_20507"); } }
		/// <summary>
		/// Released
		/// </summary>
		[NotNull] public static String RES_TOK_20508 { get { return RC.GetStr("RES_TOK_20508"); } }
		/// <summary>
		/// Arrested
		/// </summary>
		[NotNull] public static String RES_TOK_20509 { get { return RC.GetStr("RES_TOK_20509"); } }
		/// <summary>
		/// Call from the bailiff
		/// </summary>
		[NotNull] public static String RES_TOK_2051 { get { return RC.GetStr("RES_TOK_2051"); } }
		/// <summary>
		/// Operative
		/// </summary>
		[NotNull] public static String RES_TOK_20510 { get { return RC.GetStr("RES_TOK_20510"); } }
		/// <summary>
		/// Booking number
		/// </summary>
		[NotNull] public static String RES_TOK_20511 { get { return RC.GetStr("RES_TOK_20511"); } }
		/// <summary>
		/// Nature
		/// </summary>
		[NotNull] public static String RES_TOK_20512 { get { return RC.GetStr("RES_TOK_20512"); } }
		/// <summary>
		/// The amount
		/// </summary>
		[NotNull] public static String RES_TOK_20513 { get { return RC.GetStr("RES_TOK_20513"); } }
		/// <summary>
		/// Agreement by employer
		/// </summary>
		[NotNull] public static String RES_TOK_20514 { get { return RC.GetStr("RES_TOK_20514"); } }
		/// <summary>
		/// The volume of the text
		/// </summary>
		[NotNull] public static String RES_TOK_20515 { get { return RC.GetStr("RES_TOK_20515"); } }
		/// <summary>
		/// Division
		/// </summary>
		[NotNull] public static String RES_TOK_20516 { get { return RC.GetStr("RES_TOK_20516"); } }
		/// <summary>
		/// Graphics
		/// </summary>
		[NotNull] public static String RES_TOK_20517 { get { return RC.GetStr("RES_TOK_20517"); } }
		/// <summary>
		/// Text graphics
		/// </summary>
		[NotNull] public static String RES_TOK_20518 { get { return RC.GetStr("RES_TOK_20518"); } }
		/// <summary>
		/// Card
		/// </summary>
		[NotNull] public static String RES_TOK_20519 { get { return RC.GetStr("RES_TOK_20519"); } }
		/// <summary>
		/// Account title
		/// </summary>
		[NotNull] public static String RES_TOK_2052 { get { return RC.GetStr("RES_TOK_2052"); } }
		/// <summary>
		/// Security code
		/// </summary>
		[NotNull] public static String RES_TOK_20520 { get { return RC.GetStr("RES_TOK_20520"); } }
		/// <summary>
		/// Validity period
		/// </summary>
		[NotNull] public static String RES_TOK_20521 { get { return RC.GetStr("RES_TOK_20521"); } }
		/// <summary>
		/// Validity period from
		/// </summary>
		[NotNull] public static String RES_TOK_20522 { get { return RC.GetStr("RES_TOK_20522"); } }
		/// <summary>
		/// Validity period to
		/// </summary>
		[NotNull] public static String RES_TOK_20523 { get { return RC.GetStr("RES_TOK_20523"); } }
		/// <summary>
		/// Coordinates
		/// </summary>
		[NotNull] public static String RES_TOK_20524 { get { return RC.GetStr("RES_TOK_20524"); } }
		/// <summary>
		/// Single line
		/// </summary>
		[NotNull] public static String RES_TOK_20525 { get { return RC.GetStr("RES_TOK_20525"); } }
		/// <summary>
		/// Horizontal
		/// </summary>
		[NotNull] public static String RES_TOK_20526 { get { return RC.GetStr("RES_TOK_20526"); } }
		/// <summary>
		/// Vertical
		/// </summary>
		[NotNull] public static String RES_TOK_20527 { get { return RC.GetStr("RES_TOK_20527"); } }
		/// <summary>
		/// Increasing the horizontal non-linearity
		/// </summary>
		[NotNull] public static String RES_TOK_20528 { get { return RC.GetStr("RES_TOK_20528"); } }
		/// <summary>
		/// Increasing vertical non-linearity
		/// </summary>
		[NotNull] public static String RES_TOK_20529 { get { return RC.GetStr("RES_TOK_20529"); } }
		/// <summary>
		/// Not provided
		/// </summary>
		[NotNull] public static String RES_TOK_2053 { get { return RC.GetStr("RES_TOK_2053"); } }
		/// <summary>
		/// The correspondent's office open
		/// </summary>
		[NotNull] public static String RES_TOK_20530 { get { return RC.GetStr("RES_TOK_20530"); } }
		/// <summary>
		/// Correspondent's office closed
		/// </summary>
		[NotNull] public static String RES_TOK_20531 { get { return RC.GetStr("RES_TOK_20531"); } }
		/// <summary>
		/// Free
		/// </summary>
		[NotNull] public static String RES_TOK_20532 { get { return RC.GetStr("RES_TOK_20532"); } }
		/// <summary>
		/// Key
		/// </summary>
		[NotNull] public static String RES_TOK_20533 { get { return RC.GetStr("RES_TOK_20533"); } }
		/// <summary>
		/// Presentation resolution
		/// </summary>
		[NotNull] public static String RES_TOK_20534 { get { return RC.GetStr("RES_TOK_20534"); } }
		/// <summary>
		/// Presentation extension
		/// </summary>
		[NotNull] public static String RES_TOK_20535 { get { return RC.GetStr("RES_TOK_20535"); } }
		/// <summary>
		/// Presentation resolution of the preview
		/// </summary>
		[NotNull] public static String RES_TOK_20536 { get { return RC.GetStr("RES_TOK_20536"); } }
		/// <summary>
		/// Presentation extension of the preview
		/// </summary>
		[NotNull] public static String RES_TOK_20537 { get { return RC.GetStr("RES_TOK_20537"); } }
		/// <summary>
		/// The name of the printer and printing
		/// </summary>
		[NotNull] public static String RES_TOK_20538 { get { return RC.GetStr("RES_TOK_20538"); } }
		/// <summary>
		/// Text
		/// </summary>
		[NotNull] public static String RES_TOK_20539 { get { return RC.GetStr("RES_TOK_20539"); } }
		/// <summary>
		/// The certified copy
		/// </summary>
		[NotNull] public static String RES_TOK_2054 { get { return RC.GetStr("RES_TOK_2054"); } }
		/// <summary>
		/// Y-coordinate
		/// </summary>
		[NotNull] public static String RES_TOK_20540 { get { return RC.GetStr("RES_TOK_20540"); } }
		/// <summary>
		/// X-coordinate
		/// </summary>
		[NotNull] public static String RES_TOK_20541 { get { return RC.GetStr("RES_TOK_20541"); } }
		/// <summary>
		/// Color
		/// </summary>
		[NotNull] public static String RES_TOK_20542 { get { return RC.GetStr("RES_TOK_20542"); } }
		/// <summary>
		/// Orientation
		/// </summary>
		[NotNull] public static String RES_TOK_20543 { get { return RC.GetStr("RES_TOK_20543"); } }
		/// <summary>
		/// Font size
		/// </summary>
		[NotNull] public static String RES_TOK_20544 { get { return RC.GetStr("RES_TOK_20544"); } }
		/// <summary>
		/// Useful mass
		/// </summary>
		[NotNull] public static String RES_TOK_20545 { get { return RC.GetStr("RES_TOK_20545"); } }
		/// <summary>
		/// Domestic fuel
		/// </summary>
		[NotNull] public static String RES_TOK_20546 { get { return RC.GetStr("RES_TOK_20546"); } }
		/// <summary>
		/// Taxpayer
		/// </summary>
		[NotNull] public static String RES_TOK_20547 { get { return RC.GetStr("RES_TOK_20547"); } }
		/// <summary>
		/// Acceptance of technical condition of the vehicle
		/// </summary>
		[NotNull] public static String RES_TOK_20548 { get { return RC.GetStr("RES_TOK_20548"); } }
		/// <summary>
		/// Output of technical condition of the vehicle
		/// </summary>
		[NotNull] public static String RES_TOK_20549 { get { return RC.GetStr("RES_TOK_20549"); } }
		/// <summary>
		/// Account number
		/// </summary>
		[NotNull] public static String RES_TOK_2055 { get { return RC.GetStr("RES_TOK_2055"); } }
		/// <summary>
		/// Movements in card accounts
		/// </summary>
		[NotNull] public static String RES_TOK_20550 { get { return RC.GetStr("RES_TOK_20550"); } }
		/// <summary>
		/// Client
		/// </summary>
		[NotNull] public static String RES_TOK_20551 { get { return RC.GetStr("RES_TOK_20551"); } }
		/// <summary>
		/// A registration sign
		/// </summary>
		[NotNull] public static String RES_TOK_20552 { get { return RC.GetStr("RES_TOK_20552"); } }
		/// <summary>
		/// Sumifield
		/// </summary>
		[NotNull] public static String RES_TOK_20553 { get { return RC.GetStr("RES_TOK_20553"); } }
		/// <summary>
		/// Hrss folwwwwe
		/// </summary>
		[NotNull] public static String RES_TOK_20554 { get { return RC.GetStr("RES_TOK_20554"); } }
		/// <summary>
		/// Script path printers scale
		/// </summary>
		[NotNull] public static String RES_TOK_20555 { get { return RC.GetStr("RES_TOK_20555"); } }
		/// <summary>
		/// Package
		/// </summary>
		[NotNull] public static String RES_TOK_20556 { get { return RC.GetStr("RES_TOK_20556"); } }
		/// <summary>
		/// Returns the catalogue text stored under the key "RES_TOK_20557". The key string must
		/// stay identical to the property name and to the catalogue entry, because the lookup goes
		/// by this literal and not by the property name. Renaming either one alone breaks the link.
		/// The [NotNull] mark says callers may use the result without a null check, so the lookup
		/// is expected to return a string for every key in this class.
		/// </summary>
		[NotNull] public static String RES_TOK_20557 { get { return RC.GetStr("RES_TOK_20557"); } }
		/// <summary>
		/// Print
		/// </summary>
		[NotNull] public static String RES_TOK_20558 { get { return RC.GetStr("RES_TOK_20558"); } }
		/// <summary>
		/// Script path to print
		/// </summary>
		[NotNull] public static String RES_TOK_20559 { get { return RC.GetStr("RES_TOK_20559"); } }
		/// <summary>
		/// Name
		/// </summary>
		[NotNull] public static String RES_TOK_2056 { get { return RC.GetStr("RES_TOK_2056"); } }
		/// <summary>
		/// Script path printers getname
		/// </summary>
		[NotNull] public static String RES_TOK_20560 { get { return RC.GetStr("RES_TOK_20560"); } }
		/// <summary>
		/// Script path printers settings
		/// </summary>
		[NotNull] public static String RES_TOK_20561 { get { return RC.GetStr("RES_TOK_20561"); } }
		/// <summary>
		/// Script path file for printing
		/// </summary>
		[NotNull] public static String RES_TOK_20562 { get { return RC.GetStr("RES_TOK_20562"); } }
		/// <summary>
		/// Script path long version
		/// </summary>
		[NotNull] public static String RES_TOK_20563 { get { return RC.GetStr("RES_TOK_20563"); } }
		/// <summary>
		/// Template
		/// </summary>
		[NotNull] public static String RES_TOK_20564 { get { return RC.GetStr("RES_TOK_20564"); } }
		/// <summary>
		/// Report
		/// </summary>
		[NotNull] public static String RES_TOK_20565 { get { return RC.GetStr("RES_TOK_20565"); } }
		/// <summary>
		/// Description
		/// </summary>
		[NotNull] public static String RES_TOK_20566 { get { return RC.GetStr("RES_TOK_20566"); } }
		/// <summary>
		/// Group
		/// </summary>
		[NotNull] public static String RES_TOK_20567 { get { return RC.GetStr("RES_TOK_20567"); } }
		/// <summary>
		/// Identifier
		/// </summary>
		[NotNull] public static String RES_TOK_20568 { get { return RC.GetStr("RES_TOK_20568"); } }
		/// <summary>
		/// Property:
		/// </summary>
		[NotNull] public static String RES_TOK_20569 { get { return RC.GetStr("RES_TOK_20569"); } }
		/// <summary>
		/// Surname
		/// </summary>
		[NotNull] public static String RES_TOK_2057 { get { return RC.GetStr("RES_TOK_2057"); } }
		/// <summary>
		/// Priority:
		/// </summary>
		[NotNull] public static String RES_TOK_20570 { get { return RC.GetStr("RES_TOK_20570"); } }
		/// <summary>
		/// Settings
		/// </summary>
		[NotNull] public static String RES_TOK_20571 { get { return RC.GetStr("RES_TOK_20571"); } }
		/// <summary>
		/// Filter
		/// </summary>
		[NotNull] public static String RES_TOK_20572 { get { return RC.GetStr("RES_TOK_20572"); } }
		/// <summary>
		/// Script path la body row
		/// </summary>
		[NotNull] public static String RES_TOK_20573 { get { return RC.GetStr("RES_TOK_20573"); } }
		/// <summary>
		/// Script path la group body row 1
		/// </summary>
		[NotNull] public static String RES_TOK_20574 { get { return RC.GetStr("RES_TOK_20574"); } }
		/// <summary>
		/// Script path la group body row 2
		/// </summary>
		[NotNull] public static String RES_TOK_20575 { get { return RC.GetStr("RES_TOK_20575"); } }
		/// <summary>
		/// Script path la group body row 3
		/// </summary>
		[NotNull] public static String RES_TOK_20576 { get { return RC.GetStr("RES_TOK_20576"); } }
		/// <summary>
		/// Script path la group body row 4
		/// </summary>
		[NotNull] public static String RES_TOK_20577 { get { return RC.GetStr("RES_TOK_20577"); } }
		/// <summary>
		/// Script path la group body row 5
		/// </summary>
		[NotNull] public static String RES_TOK_20578 { get { return RC.GetStr("RES_TOK_20578"); } }
		/// <summary>
		/// Script path la group header row
		/// </summary>
		[NotNull] public static String RES_TOK_20579 { get { return RC.GetStr("RES_TOK_20579"); } }
		/// <summary>
		/// Middle name
		/// </summary>
		[NotNull] public static String RES_TOK_2058 { get { return RC.GetStr("RES_TOK_2058"); } }
		/// <summary>
		/// Script path la header row
		/// </summary>
		[NotNull] public static String RES_TOK_20580 { get { return RC.GetStr("RES_TOK_20580"); } }
		/// <summary>
		/// Script path la group separator row 1
		/// </summary>
		[NotNull] public static String RES_TOK_20581 { get { return RC.GetStr("RES_TOK_20581"); } }
		/// <summary>
		/// Script path la group separator row 2
		/// </summary>
		[NotNull] public static String RES_TOK_20582 { get { return RC.GetStr("RES_TOK_20582"); } }
		/// <summary>
		/// Script path la group separator row 3
		/// </summary>
		[NotNull] public static String RES_TOK_20583 { get { return RC.GetStr("RES_TOK_20583"); } }
		/// <summary>
		/// Script path la group separator row 4
		/// </summary>
		[NotNull] public static String RES_TOK_20584 { get { return RC.GetStr("RES_TOK_20584"); } }
		/// <summary>
		/// Script path la group separator row 5
		/// </summary>
		[NotNull] public static String RES_TOK_20585 { get { return RC.GetStr("RES_TOK_20585"); } }
		/// <summary>
		/// Script path la group header cell
		/// </summary>
		[NotNull] public static String RES_TOK_20586 { get { return RC.GetStr("RES_TOK_20586"); } }
		/// <summary>
		/// Script path la body cell
		/// </summary>
		[NotNull] public static String RES_TOK_20587 { get { return RC.GetStr("RES_TOK_20587"); } }
		/// <summary>
		/// Script path la header cell
		/// </summary>
		[NotNull] public static String RES_TOK_20588 { get { return RC.GetStr("RES_TOK_20588"); } }
		/// <summary>
		/// Session field
		/// </summary>
		[NotNull] public static String RES_TOK_20589 { get { return RC.GetStr("RES_TOK_20589"); } }
		/// <summary>
		/// Phone
		/// </summary>
		[NotNull] public static String RES_TOK_2059 { get { return RC.GetStr("RES_TOK_2059"); } }
		/// <summary>
		/// Invalid input data for generating an expression filter
		/// </summary>
		[NotNull] public static String RES_TOK_20590 { get { return RC.GetStr("RES_TOK_20590"); } }
		/// <summary>
		/// The type of expression filter is not supported
		/// </summary>
		[NotNull] public static String RES_TOK_20591 { get { return RC.GetStr("RES_TOK_20591"); } }
		/// <summary>
		/// The expected expression isgroupby
		/// </summary>
		[NotNull] public static String RES_TOK_20592 { get { return RC.GetStr("RES_TOK_20592"); } }
		/// <summary>
		/// Expression isgroupby is not supported
		/// </summary>
		[NotNull] public static String RES_TOK_20593 { get { return RC.GetStr("RES_TOK_20593"); } }
		/// <summary>
		/// Invalid configuration of the template field for the sum
		/// </summary>
		[NotNull] public static String RES_TOK_20594 { get { return RC.GetStr("RES_TOK_20594"); } }
		/// <summary>
		/// Error generating result set
		/// </summary>
		[NotNull] public static String RES_TOK_20595 { get { return RC.GetStr("RES_TOK_20595"); } }
		/// <summary>
		/// Installment amount
		/// </summary>
		[NotNull] public static String RES_TOK_20596 { get { return RC.GetStr("RES_TOK_20596"); } }
		/// <summary>
		/// Initial debt
		/// </summary>
		[NotNull] public static String RES_TOK_20597 { get { return RC.GetStr("RES_TOK_20597"); } }
		/// <summary>
		/// Current term for accounting
		/// </summary>
		[NotNull] public static String RES_TOK_20598 { get { return RC.GetStr("RES_TOK_20598"); } }
		/// <summary>
		/// Detailing of the amount of indebtedness
		/// </summary>
		[NotNull] public static String RES_TOK_20599 { get { return RC.GetStr("RES_TOK_20599"); } }
		/// <summary>
		/// Sex
		/// </summary>
		[NotNull] public static String RES_TOK_206 { get { return RC.GetStr("RES_TOK_206"); } }
		/// <summary>
		/// Mobile phone
		/// </summary>
		[NotNull] public static String RES_TOK_2060 { get { return RC.GetStr("RES_TOK_2060"); } }
		/// <summary>
		/// Expenditures
		/// </summary>
		[NotNull] public static String RES_TOK_20600 { get { return RC.GetStr("RES_TOK_20600"); } }
		/// <summary>
		/// Exposed
		/// </summary>
		[NotNull] public static String RES_TOK_20601 { get { return RC.GetStr("RES_TOK_20601"); } }
		/// <summary>
		/// In shares
		/// </summary>
		[NotNull] public static String RES_TOK_20602 { get { return RC.GetStr("RES_TOK_20602"); } }
		/// <summary>
		/// Individual
		/// </summary>
		[NotNull] public static String RES_TOK_20603 { get { return RC.GetStr("RES_TOK_20603"); } }
		/// <summary>
		/// Number of shares
		/// </summary>
		[NotNull] public static String RES_TOK_20604 { get { return RC.GetStr("RES_TOK_20604"); } }
		/// <summary>
		/// Shared
		/// </summary>
		[NotNull] public static String RES_TOK_20605 { get { return RC.GetStr("RES_TOK_20605"); } }
		/// <summary>
		/// Joint
		/// </summary>
		[NotNull] public static String RES_TOK_20606 { get { return RC.GetStr("RES_TOK_20606"); } }
		/// <summary>
		/// Expert
		/// </summary>
		[NotNull] public static String RES_TOK_20607 { get { return RC.GetStr("RES_TOK_20607"); } }
		/// <summary>
		/// For the building
		/// </summary>
		[NotNull] public static String RES_TOK_20608 { get { return RC.GetStr("RES_TOK_20608"); } }
		/// <summary>
		/// Legal code
		/// </summary>
		[NotNull] public static String RES_TOK_20609 { get { return RC.GetStr("RES_TOK_20609"); } }
		/// <summary>
		/// Period of existence of debt
		/// </summary>
		[NotNull] public static String RES_TOK_2061 { get { return RC.GetStr("RES_TOK_2061"); } }
		/// <summary>
		/// Order
		/// </summary>
		[NotNull] public static String RES_TOK_20610 { get { return RC.GetStr("RES_TOK_20610"); } }
	}
}
