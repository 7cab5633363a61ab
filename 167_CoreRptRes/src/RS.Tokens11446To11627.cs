/*
 * Defines a run of static, read-only string properties on RS. Each one passes a fixed key to
 * RC.GetStr and returns that call's result unchanged. The key each getter passes is the same text
 * as the property's own name, so reading RS.RES_TOK_11500 calls RC.GetStr with "RES_TOK_11500". No
 * property stores a value: there is no backing field, so each read makes a fresh call, and the
 * properties can be read in any order. Members are sorted by character-by-character (ordinal)
 * comparison of their names, not by numeric value, which is why shorter names such as RES_TOK_1146
 * sit among the five-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res {
public static partial class RS
{
	#region NotNull

	/// <summary>
	/// The NotNull attribute declares the getter's return contract. An attribute runs no code by
	/// itself, and the getter adds no null check of its own, so whether the value is non-null
	/// depends only on what RC.GetStr returns.
	/// </summary>
	[NotNull]
	public static string RES_TOK_11446
	{
		// The key is a string literal rather than nameof, so renaming the property with a
		// refactoring tool leaves the key unchanged. The property name and the key text must be
		// edited together to keep the name-equals-key pattern that every getter here follows.
		get { return RC.GetStr( "RES_TOK_11446" ); }
	}

	[NotNull]
	public static string RES_TOK_11447
	{
		get { return RC.GetStr( "RES_TOK_11447" ); }
	}

	[NotNull]
	public static string RES_TOK_11448
	{
		get { return RC.GetStr( "RES_TOK_11448" ); }
	}

	[NotNull]
	public static string RES_TOK_11449
	{
		get { return RC.GetStr( "RES_TOK_11449" ); }
	}

	[NotNull]
	public static string RES_TOK_11450
	{
		get { return RC.GetStr( "RES_TOK_11450" ); }
	}

	[NotNull]
	public static string RES_TOK_11451
	{
		get { return RC.GetStr( "RES_TOK_11451" ); }
	}

	[NotNull]
	public static string RES_TOK_11452
	{
		get { return RC.GetStr( "RES_TOK_11452" ); }
	}

	[NotNull]
	public static string RES_TOK_11453
	{
		get { return RC.GetStr( "RES_TOK_11453" ); }
	}

	[NotNull]
	public static string RES_TOK_11454
	{
		get { return RC.GetStr( "RES_TOK_11454" ); }
	}

	[NotNull]
	public static string RES_TOK_11455
	{
		get { return RC.GetStr( "RES_TOK_11455" ); }
	}

	[NotNull]
	public static string RES_TOK_11456
	{
		get { return RC.GetStr( "RES_TOK_11456" ); }
	}

	[NotNull]
	public static string RES_TOK_11457
	{
		get { return RC.GetStr( "RES_TOK_11457" ); }
	}

	[NotNull]
	public static string RES_TOK_11458
	{
		get { return RC.GetStr( "RES_TOK_11458" ); }
	}

	[NotNull]
	public static string RES_TOK_11459
	{
		get { return RC.GetStr( "RES_TOK_11459" ); }
	}

	/// <summary>
	/// RES_TOK_1146 comes after RES_TOK_11459 because, past the shared text "RES_TOK_114", the next
	/// character '5' sorts before '6'. It comes before RES_TOK_11460 because a name that is a
	/// prefix of another sorts first. A new member belongs wherever the same comparison places it.
	/// </summary>
	[NotNull]
	public static string RES_TOK_1146
	{
		get { return RC.GetStr( "RES_TOK_1146" ); }
	}

	[NotNull]
	public static string RES_TOK_11460
	{
		get { return RC.GetStr( "RES_TOK_11460" ); }
	}

	[NotNull]
	public static string RES_TOK_11461
	{
		get { return RC.GetStr( "RES_TOK_11461" ); }
	}

	[NotNull]
	public static string RES_TOK_11462
	{
		get { return RC.GetStr( "RES_TOK_11462" ); }
	}

	[NotNull]
	public static string RES_TOK_11463
	{
		get { return RC.GetStr( "RES_TOK_11463" ); }
	}

	[NotNull]
	public static string RES_TOK_11464
	{
		get { return RC.GetStr( "RES_TOK_11464" ); }
	}

	[NotNull]
	public static string RES_TOK_11465
	{
		get { return RC.GetStr( "RES_TOK_11465" ); }
	}

	[NotNull]
	public static string RES_TOK_11466
	{
		get { return RC.GetStr( "RES_TOK_11466" ); }
	}

	[NotNull]
	public static string RES_TOK_11467
	{
		get { return RC.GetStr( "RES_TOK_11467" ); }
	}

	[NotNull]
	public static string RES_TOK_11468
	{
		get { return RC.GetStr( "RES_TOK_11468" ); }
	}

	[NotNull]
	public static string RES_TOK_11469
	{
		get { return RC.GetStr( "RES_TOK_11469" ); }
	}

	/// <summary>
	/// By the same prefix rule, each four-digit name heads the group of five-digit names that
	/// extend it; here RES_TOK_1147 comes just before RES_TOK_11470 through RES_TOK_11479.
	/// </summary>
	[NotNull]
	public static string RES_TOK_1147
	{
		get { return RC.GetStr( "RES_TOK_1147" ); }
	}

	[NotNull]
	public static string RES_TOK_11470
	{
		get { return RC.GetStr( "RES_TOK_11470" ); }
	}

	[NotNull]
	public static string RES_TOK_11471
	{
		get { return RC.GetStr( "RES_TOK_11471" ); }
	}

	[NotNull]
	public static string RES_TOK_11472
	{
		get { return RC.GetStr( "RES_TOK_11472" ); }
	}

	[NotNull]
	public static string RES_TOK_11473
	{
		get { return RC.GetStr( "RES_TOK_11473" ); }
	}

	[NotNull]
	public static string RES_TOK_11474
	{
		get { return RC.GetStr( "RES_TOK_11474" ); }
	}

	[NotNull]
	public static string RES_TOK_11475
	{
		get { return RC.GetStr( "RES_TOK_11475" ); }
	}

	[NotNull]
	public static string RES_TOK_11476
	{
		get { return RC.GetStr( "RES_TOK_11476" ); }
	}

	[NotNull]
	public static string RES_TOK_11477
	{
		get { return RC.GetStr( "RES_TOK_11477" ); }
	}

	[NotNull]
	public static string RES_TOK_11478
	{
		get { return RC.GetStr( "RES_TOK_11478" ); }
	}

	[NotNull]
	public static string RES_TOK_11479
	{
		get { return RC.GetStr( "RES_TOK_11479" ); }
	}

	[NotNull]
	public static string RES_TOK_1148
	{
		get { return RC.GetStr( "RES_TOK_1148" ); }
	}

	[NotNull]
	public static string RES_TOK_11480
	{
		get { return RC.GetStr( "RES_TOK_11480" ); }
	}

	[NotNull]
	public static string RES_TOK_11481
	{
		get { return RC.GetStr( "RES_TOK_11481" ); }
	}

	[NotNull]
	public static string RES_TOK_11482
	{
		get { return RC.GetStr( "RES_TOK_11482" ); }
	}

	[NotNull]
	public static string RES_TOK_11483
	{
		get { return RC.GetStr( "RES_TOK_11483" ); }
	}

	[NotNull]
	public static string RES_TOK_11484
	{
		get { return RC.GetStr( "RES_TOK_11484" ); }
	}

	[NotNull]
	public static string RES_TOK_11485
	{
		get { return RC.GetStr( "RES_TOK_11485" ); }
	}

	[NotNull]
	public static string RES_TOK_11486
	{
		get { return RC.GetStr( "RES_TOK_11486" ); }
	}

	[NotNull]
	public static string RES_TOK_11487
	{
		get { return RC.GetStr( "RES_TOK_11487" ); }
	}

	[NotNull]
	public static string RES_TOK_11488
	{
		get { return RC.GetStr( "RES_TOK_11488" ); }
	}

	[NotNull]
	public static string RES_TOK_11489
	{
		get { return RC.GetStr( "RES_TOK_11489" ); }
	}

	[NotNull]
	public static string RES_TOK_1149
	{
		get { return RC.GetStr( "RES_TOK_1149" ); }
	}

	[NotNull]
	public static string RES_TOK_11490
	{
		get { return RC.GetStr( "RES_TOK_11490" ); }
	}

	[NotNull]
	public static string RES_TOK_11491
	{
		get { return RC.GetStr( "RES_TOK_11491" ); }
	}

	[NotNull]
	public static string RES_TOK_11492
	{
		get { return RC.GetStr( "RES_TOK_11492" ); }
	}

	[NotNull]
	public static string RES_TOK_11493
	{
		get { return RC.GetStr( "RES_TOK_11493" ); }
	}

	[NotNull]
	public static string RES_TOK_11494
	{
		get { return RC.GetStr( "RES_TOK_11494" ); }
	}

	[NotNull]
	public static string RES_TOK_11495
	{
		get { return RC.GetStr( "RES_TOK_11495" ); }
	}

	[NotNull]
	public static string RES_TOK_11496
	{
		get { return RC.GetStr( "RES_TOK_11496" ); }
	}

	[NotNull]
	public static string RES_TOK_11497
	{
		get { return RC.GetStr( "RES_TOK_11497" ); }
	}

	[NotNull]
	public static string RES_TOK_11498
	{
		get { return RC.GetStr( "RES_TOK_11498" ); }
	}

	[NotNull]
	public static string RES_TOK_11499
	{
		get { return RC.GetStr( "RES_TOK_11499" ); }
	}

	/// <summary>
	/// RES_TOK_115 lands after RES_TOK_11499 because comparing "115" with "114..." is decided at
	/// the third digit. Because "115" is a prefix of both RES_TOK_1150 and RES_TOK_11500, it also
	/// sorts before them.
	/// </summary>
	[NotNull]
	public static string RES_TOK_115
	{
		get { return RC.GetStr( "RES_TOK_115" ); }
	}

	/// <summary>
	/// RES_TOK_1150 likewise precedes RES_TOK_11500, so at each shared prefix the shortest name
	/// comes first: 115, then 1150, then 11500.
	/// </summary>
	[NotNull]
	public static string RES_TOK_1150
	{
		get { return RC.GetStr( "RES_TOK_1150" ); }
	}

	[NotNull]
	public static string RES_TOK_11500
	{
		get { return RC.GetStr( "RES_TOK_11500" ); }
	}

	[NotNull]
	public static string RES_TOK_11501
	{
		get { return RC.GetStr( "RES_TOK_11501" ); }
	}

	[NotNull]
	public static string RES_TOK_11502
	{
		get { return RC.GetStr( "RES_TOK_11502" ); }
	}

	[NotNull]
	public static string RES_TOK_11503
	{
		get { return RC.GetStr( "RES_TOK_11503" ); }
	}

	[NotNull]
	public static string RES_TOK_11504
	{
		get { return RC.GetStr( "RES_TOK_11504" ); }
	}

	[NotNull]
	public static string RES_TOK_11505
	{
		get { return RC.GetStr( "RES_TOK_11505" ); }
	}

	[NotNull]
	public static string RES_TOK_11506
	{
		get { return RC.GetStr( "RES_TOK_11506" ); }
	}

	[NotNull]
	public static string RES_TOK_11507
	{
		get { return RC.GetStr( "RES_TOK_11507" ); }
	}

	[NotNull]
	public static string RES_TOK_11508
	{
		get { return RC.GetStr( "RES_TOK_11508" ); }
	}

	[NotNull]
	public static string RES_TOK_11509
	{
		get { return RC.GetStr( "RES_TOK_11509" ); }
	}

	[NotNull]
	public static string RES_TOK_1151
	{
		get { return RC.GetStr( "RES_TOK_1151" ); }
	}

	[NotNull]
	public static string RES_TOK_11510
	{
		get { return RC.GetStr( "RES_TOK_11510" ); }
	}

	[NotNull]
	public static string RES_TOK_11511
	{
		get { return RC.GetStr( "RES_TOK_11511" ); }
	}

	[NotNull]
	public static string RES_TOK_11512
	{
		get { return RC.GetStr( "RES_TOK_11512" ); }
	}

	[NotNull]
	public static string RES_TOK_11513
	{
		get { return RC.GetStr( "RES_TOK_11513" ); }
	}

	[NotNull]
	public static string RES_TOK_11514
	{
		get { return RC.GetStr( "RES_TOK_11514" ); }
	}

	[NotNull]
	public static string RES_TOK_11515
	{
		get { return RC.GetStr( "RES_TOK_11515" ); }
	}

	[NotNull]
	public static string RES_TOK_11516
	{
		get { return RC.GetStr( "RES_TOK_11516" ); }
	}

	[NotNull]
	public static string RES_TOK_11517
	{
		get { return RC.GetStr( "RES_TOK_11517" ); }
	}

	[NotNull]
	public static string RES_TOK_11518
	{
		get { return RC.GetStr( "RES_TOK_11518" ); }
	}

	[NotNull]
	public static string RES_TOK_11519
	{
		get { return RC.GetStr( "RES_TOK_11519" ); }
	}

	[NotNull]
	public static string RES_TOK_1152
	{
		get { return RC.GetStr( "RES_TOK_1152" ); }
	}

	[NotNull]
	public static string RES_TOK_11520
	{
		get { return RC.GetStr( "RES_TOK_11520" ); }
	}

	[NotNull]
	public static string RES_TOK_11521
	{
		get { return RC.GetStr( "RES_TOK_11521" ); }
	}

	[NotNull]
	public static string RES_TOK_11522
	{
		get { return RC.GetStr( "RES_TOK_11522" ); }
	}

	[NotNull]
	public static string RES_TOK_11523
	{
		get { return RC.GetStr( "RES_TOK_11523" ); }
	}

	[NotNull]
	public static string RES_TOK_11524
	{
		get { return RC.GetStr( "RES_TOK_11524" ); }
	}

	[NotNull]
	public static string RES_TOK_11525
	{
		get { return RC.GetStr( "RES_TOK_11525" ); }
	}

	[NotNull]
	public static string RES_TOK_11526
	{
		get { return RC.GetStr( "RES_TOK_11526" ); }
	}

	[NotNull]
	public static string RES_TOK_11527
	{
		get { return RC.GetStr( "RES_TOK_11527" ); }
	}

	[NotNull]
	public static string RES_TOK_11528
	{
		get { return RC.GetStr( "RES_TOK_11528" ); }
	}

	[NotNull]
	public static string RES_TOK_11529
	{
		get { return RC.GetStr( "RES_TOK_11529" ); }
	}

	[NotNull]
	public static string RES_TOK_1153
	{
		get { return RC.GetStr( "RES_TOK_1153" ); }
	}

	[NotNull]
	public static string RES_TOK_11530
	{
		get { return RC.GetStr( "RES_TOK_11530" ); }
	}

	[NotNull]
	public static string RES_TOK_11531
	{
		get { return RC.GetStr( "RES_TOK_11531" ); }
	}

	[NotNull]
	public static string RES_TOK_11532
	{
		get { return RC.GetStr( "RES_TOK_11532" ); }
	}

	[NotNull]
	public static string RES_TOK_11533
	{
		get { return RC.GetStr( "RES_TOK_11533" ); }
	}

	[NotNull]
	public static string RES_TOK_11534
	{
		get { return RC.GetStr( "RES_TOK_11534" ); }
	}

	[NotNull]
	public static string RES_TOK_11535
	{
		get { return RC.GetStr( "RES_TOK_11535" ); }
	}

	[NotNull]
	public static string RES_TOK_11536
	{
		get { return RC.GetStr( "RES_TOK_11536" ); }
	}

	[NotNull]
	public static string RES_TOK_11537
	{
		get { return RC.GetStr( "RES_TOK_11537" ); }
	}

	[NotNull]
	public static string RES_TOK_11538
	{
		get { return RC.GetStr( "RES_TOK_11538" ); }
	}

	[NotNull]
	public static string RES_TOK_11539
	{
		get { return RC.GetStr( "RES_TOK_11539" ); }
	}

	/// <summary>
	/// Two reads of the same property, such as this one, are two separate calls to RC.GetStr. The
	/// property does nothing to make them return the same string instance, so code that needs one
	/// fixed value across a loop should read it once into a local.
	/// </summary>
	[NotNull]
	public static string RES_TOK_1154
	{
		get { return RC.GetStr( "RES_TOK_1154" ); }
	}

	[NotNull]
	public static string RES_TOK_11540
	{
		get { return RC.GetStr( "RES_TOK_11540" ); }
	}

	[NotNull]
	public static string RES_TOK_11541
	{
		get { return RC.GetStr( "RES_TOK_11541" ); }
	}

	[NotNull]
	public static string RES_TOK_11542
	{
		get { return RC.GetStr( "RES_TOK_11542" ); }
	}

	[NotNull]
	public static string RES_TOK_11543
	{
		get { return RC.GetStr( "RES_TOK_11543" ); }
	}

	[NotNull]
	public static string RES_TOK_11544
	{
		get { return RC.GetStr( "RES_TOK_11544" ); }
	}

	[NotNull]
	public static string RES_TOK_11545
	{
		get { return RC.GetStr( "RES_TOK_11545" ); }
	}

	[NotNull]
	public static string RES_TOK_11546
	{
		get { return RC.GetStr( "RES_TOK_11546" ); }
	}

	[NotNull]
	public static string RES_TOK_11547
	{
		get { return RC.GetStr( "RES_TOK_11547" ); }
	}

	[NotNull]
	public static string RES_TOK_11548
	{
		get { return RC.GetStr( "RES_TOK_11548" ); }
	}

	[NotNull]
	public static string RES_TOK_11549
	{
		get { return RC.GetStr( "RES_TOK_11549" ); }
	}

	[NotNull]
	public static string RES_TOK_1155
	{
		get { return RC.GetStr( "RES_TOK_1155" ); }
	}

	[NotNull]
	public static string RES_TOK_11550
	{
		get { return RC.GetStr( "RES_TOK_11550" ); }
	}

	[NotNull]
	public static string RES_TOK_11551
	{
		get { return RC.GetStr( "RES_TOK_11551" ); }
	}

	[NotNull]
	public static string RES_TOK_11552
	{
		get { return RC.GetStr( "RES_TOK_11552" ); }
	}

	[NotNull]
	public static string RES_TOK_11553
	{
		get { return RC.GetStr( "RES_TOK_11553" ); }
	}

	[NotNull]
	public static string RES_TOK_11554
	{
		get { return RC.GetStr( "RES_TOK_11554" ); }
	}

	[NotNull]
	public static string RES_TOK_11555
	{
		get { return RC.GetStr( "RES_TOK_11555" ); }
	}

	[NotNull]
	public static string RES_TOK_11556
	{
		get { return RC.GetStr( "RES_TOK_11556" ); }
	}

	[NotNull]
	public static string RES_TOK_11557
	{
		get { return RC.GetStr( "RES_TOK_11557" ); }
	}

	[NotNull]
	public static string RES_TOK_11558
	{
		get { return RC.GetStr( "RES_TOK_11558" ); }
	}

	[NotNull]
	public static string RES_TOK_11559
	{
		get { return RC.GetStr( "RES_TOK_11559" ); }
	}

	[NotNull]
	public static string RES_TOK_1156
	{
		get { return RC.GetStr( "RES_TOK_1156" ); }
	}

	[NotNull]
	public static string RES_TOK_11560
	{
		get { return RC.GetStr( "RES_TOK_11560" ); }
	}

	[NotNull]
	public static string RES_TOK_11561
	{
		get { return RC.GetStr( "RES_TOK_11561" ); }
	}

	[NotNull]
	public static string RES_TOK_11562
	{
		get { return RC.GetStr( "RES_TOK_11562" ); }
	}

	[NotNull]
	public static string RES_TOK_11563
	{
		get { return RC.GetStr( "RES_TOK_11563" ); }
	}

	[NotNull]
	public static string RES_TOK_11564
	{
		get { return RC.GetStr( "RES_TOK_11564" ); }
	}

	[NotNull]
	public static string RES_TOK_11565
	{
		get { return RC.GetStr( "RES_TOK_11565" ); }
	}

	[NotNull]
	public static string RES_TOK_11566
	{
		get { return RC.GetStr( "RES_TOK_11566" ); }
	}

	[NotNull]
	public static string RES_TOK_11567
	{
		get { return RC.GetStr( "RES_TOK_11567" ); }
	}

	[NotNull]
	public static string RES_TOK_11568
	{
		get { return RC.GetStr( "RES_TOK_11568" ); }
	}

	[NotNull]
	public static string RES_TOK_11569
	{
		get { return RC.GetStr( "RES_TOK_11569" ); }
	}

	[NotNull]
	public static string RES_TOK_1157
	{
		get { return RC.GetStr( "RES_TOK_1157" ); }
	}

	[NotNull]
	public static string RES_TOK_11570
	{
		get { return RC.GetStr( "RES_TOK_11570" ); }
	}

	[NotNull]
	public static string RES_TOK_11571
	{
		get { return RC.GetStr( "RES_TOK_11571" ); }
	}

	[NotNull]
	public static string RES_TOK_11572
	{
		get { return RC.GetStr( "RES_TOK_11572" ); }
	}

	[NotNull]
	public static string RES_TOK_11573
	{
		get { return RC.GetStr( "RES_TOK_11573" ); }
	}

	[NotNull]
	public static string RES_TOK_11574
	{
		get { return RC.GetStr( "RES_TOK_11574" ); }
	}

	[NotNull]
	public static string RES_TOK_11575
	{
		get { return RC.GetStr( "RES_TOK_11575" ); }
	}

	[NotNull]
	public static string RES_TOK_11576
	{
		get { return RC.GetStr( "RES_TOK_11576" ); }
	}

	[NotNull]
	public static string RES_TOK_11577
	{
		get { return RC.GetStr( "RES_TOK_11577" ); }
	}

	[NotNull]
	public static string RES_TOK_11578
	{
		get { return RC.GetStr( "RES_TOK_11578" ); }
	}

	[NotNull]
	public static string RES_TOK_11579
	{
		get { return RC.GetStr( "RES_TOK_11579" ); }
	}

	[NotNull]
	public static string RES_TOK_1158
	{
		get { return RC.GetStr( "RES_TOK_1158" ); }
	}

	[NotNull]
	public static string RES_TOK_11580
	{
		get { return RC.GetStr( "RES_TOK_11580" ); }
	}

	[NotNull]
	public static string RES_TOK_11581
	{
		get { return RC.GetStr( "RES_TOK_11581" ); }
	}

	[NotNull]
	public static string RES_TOK_11582
	{
		get { return RC.GetStr( "RES_TOK_11582" ); }
	}

	[NotNull]
	public static string RES_TOK_11583
	{
		get { return RC.GetStr( "RES_TOK_11583" ); }
	}

	[NotNull]
	public static string RES_TOK_11584
	{
		get { return RC.GetStr( "RES_TOK_11584" ); }
	}

	[NotNull]
	public static string RES_TOK_11585
	{
		get { return RC.GetStr( "RES_TOK_11585" ); }
	}

	[NotNull]
	public static string RES_TOK_11586
	{
		get { return RC.GetStr( "RES_TOK_11586" ); }
	}

	[NotNull]
	public static string RES_TOK_11587
	{
		get { return RC.GetStr( "RES_TOK_11587" ); }
	}

	[NotNull]
	public static string RES_TOK_11588
	{
		get { return RC.GetStr( "RES_TOK_11588" ); }
	}

	[NotNull]
	public static string RES_TOK_11589
	{
		get { return RC.GetStr( "RES_TOK_11589" ); }
	}

	[NotNull]
	public static string RES_TOK_1159
	{
		get { return RC.GetStr( "RES_TOK_1159" ); }
	}

	[NotNull]
	public static string RES_TOK_11590
	{
		get { return RC.GetStr( "RES_TOK_11590" ); }
	}

	[NotNull]
	public static string RES_TOK_11591
	{
		get { return RC.GetStr( "RES_TOK_11591" ); }
	}

	[NotNull]
	public static string RES_TOK_11592
	{
		get { return RC.GetStr( "RES_TOK_11592" ); }
	}

	[NotNull]
	public static string RES_TOK_11593
	{
		get { return RC.GetStr( "RES_TOK_11593" ); }
	}

	[NotNull]
	public static string RES_TOK_11594
	{
		get { return RC.GetStr( "RES_TOK_11594" ); }
	}

	[NotNull]
	public static string RES_TOK_11595
	{
		get { return RC.GetStr( "RES_TOK_11595" ); }
	}

	[NotNull]
	public static string RES_TOK_11596
	{
		get { return RC.GetStr( "RES_TOK_11596" ); }
	}

	[NotNull]
	public static string RES_TOK_11597
	{
		get { return RC.GetStr( "RES_TOK_11597" ); }
	}

	[NotNull]
	public static string RES_TOK_11598
	{
		get { return RC.GetStr( "RES_TOK_11598" ); }
	}

	[NotNull]
	public static string RES_TOK_11599
	{
		get { return RC.GetStr( "RES_TOK_11599" ); }
	}

	/// <summary>
	/// RES_TOK_116 opens the names beginning "116" and is placed ahead of RES_TOK_1160 and
	/// RES_TOK_11600 by the same prefix rule used for RES_TOK_115.
	/// </summary>
	[NotNull]
	public static string RES_TOK_116
	{
		get { return RC.GetStr( "RES_TOK_116" ); }
	}

	[NotNull]
	public static string RES_TOK_1160
	{
		get { return RC.GetStr( "RES_TOK_1160" ); }
	}

	[NotNull]
	public static string RES_TOK_11600
	{
		get { return RC.GetStr( "RES_TOK_11600" ); }
	}

	[NotNull]
	public static string RES_TOK_11601
	{
		get { return RC.GetStr( "RES_TOK_11601" ); }
	}

	[NotNull]
	public static string RES_TOK_11602
	{
		get { return RC.GetStr( "RES_TOK_11602" ); }
	}

	[NotNull]
	public static string RES_TOK_11603
	{
		get { return RC.GetStr( "RES_TOK_11603" ); }
	}

	[NotNull]
	public static string RES_TOK_11604
	{
		get { return RC.GetStr( "RES_TOK_11604" ); }
	}

	[NotNull]
	public static string RES_TOK_11605
	{
		get { return RC.GetStr( "RES_TOK_11605" ); }
	}

	[NotNull]
	public static string RES_TOK_11606
	{
		get { return RC.GetStr( "RES_TOK_11606" ); }
	}

	[NotNull]
	public static string RES_TOK_11607
	{
		get { return RC.GetStr( "RES_TOK_11607" ); }
	}

	[NotNull]
	public static string RES_TOK_11608
	{
		get { return RC.GetStr( "RES_TOK_11608" ); }
	}

	[NotNull]
	public static string RES_TOK_11609
	{
		get { return RC.GetStr( "RES_TOK_11609" ); }
	}

	[NotNull]
	public static string RES_TOK_1161
	{
		get { return RC.GetStr( "RES_TOK_1161" ); }
	}

	[NotNull]
	public static string RES_TOK_11610
	{
		get { return RC.GetStr( "RES_TOK_11610" ); }
	}

	[NotNull]
	public static string RES_TOK_11611
	{
		get { return RC.GetStr( "RES_TOK_11611" ); }
	}

	[NotNull]
	public static string RES_TOK_11612
	{
		get { return RC.GetStr( "RES_TOK_11612" ); }
	}

	[NotNull]
	public static string RES_TOK_11613
	{
		get { return RC.GetStr( "RES_TOK_11613" ); }
	}

	[NotNull]
	public static string RES_TOK_11614
	{
		get { return RC.GetStr( "RES_TOK_11614" ); }
	}

	[NotNull]
	public static string RES_TOK_11615
	{
		get { return RC.GetStr( "RES_TOK_11615" ); }
	}

	[NotNull]
	public static string RES_TOK_11616
	{
		get { return RC.GetStr( "RES_TOK_11616" ); }
	}

	[NotNull]
	public static string RES_TOK_11617
	{
		get { return RC.GetStr( "RES_TOK_11617" ); }
	}

	[NotNull]
	public static string RES_TOK_11618
	{
		get { return RC.GetStr( "RES_TOK_11618" ); }
	}

	[NotNull]
	public static string RES_TOK_11619
	{
		get { return RC.GetStr( "RES_TOK_11619" ); }
	}

	/// <summary>
	/// RES_TOK_1162 is the last four-digit name in this run and heads RES_TOK_11620 through
	/// RES_TOK_11627, following the pattern set by RES_TOK_1146.
	/// </summary>
	[NotNull]
	public static string RES_TOK_1162
	{
		get { return RC.GetStr( "RES_TOK_1162" ); }
	}

	[NotNull]
	public static string RES_TOK_11620
	{
		get { return RC.GetStr( "RES_TOK_11620" ); }
	}

	[NotNull]
	public static string RES_TOK_11621
	{
		get { return RC.GetStr( "RES_TOK_11621" ); }
	}

	[NotNull]
	public static string RES_TOK_11622
	{
		get { return RC.GetStr( "RES_TOK_11622" ); }
	}

	[NotNull]
	public static string RES_TOK_11623
	{
		get { return RC.GetStr( "RES_TOK_11623" ); }
	}

	[NotNull]
	public static string RES_TOK_11624
	{
		get { return RC.GetStr( "RES_TOK_11624" ); }
	}

	[NotNull]
	public static string RES_TOK_11625
	{
		get { return RC.GetStr( "RES_TOK_11625" ); }
	}

	[NotNull]
	public static string RES_TOK_11626
	{
		get { return RC.GetStr( "RES_TOK_11626" ); }
	}

	/// <summary>
	/// RES_TOK_11627 is the final member before the region closes. A name added after it must still
	/// follow the name-equals-key pattern and ordinal placement. For example, RES_TOK_1163 would go
	/// directly after this one, because "11627" and "1163" differ at the fourth digit and '2' sorts
	/// before '3'.
	/// </summary>
	[NotNull]
	public static string RES_TOK_11627
	{
		get { return RC.GetStr( "RES_TOK_11627" ); }
	}
	#endregion
}
}
