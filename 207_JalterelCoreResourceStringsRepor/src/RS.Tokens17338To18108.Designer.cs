using System.Resources;
using Jalterel.Core.ResourceStrings;
/// <summary>
/// Class representing string resource tokens
/// </summary>
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        public static string RES_TOK_17338
        { get { return RC.GetStr("RES_TOK_17338"); } }
        public static string RES_TOK_17339
        { get { return RC.GetStr("RES_TOK_17339"); } }
        public static string RES_TOK_1734
        { get { return RC.GetStr("RES_TOK_1734"); } }
        public static string RES_TOK_17340
        { get { return RC.GetStr("RES_TOK_17340"); } }
        public static string RES_TOK_17341
        { get { return RC.GetStr("RES_TOK_17341"); } }
        public static string RES_TOK_17342
        { get { return RC.GetStr("RES_TOK_17342"); } }
        public static string RES_TOK_17343
        { get { return RC.GetStr("RES_TOK_17343"); } }
        public static string RES_TOK_17344
        { get { return RC.GetStr("RES_TOK_17344"); } }
        public static string RES_TOK_17345
        { get { return RC.GetStr("RES_TOK_17345"); } }
        public static string RES_TOK_17346
        { get { return RC.GetStr("RES_TOK_17346"); } }
        public static string RES_TOK_17347
        { get { return RC.GetStr("RES_TOK_17347"); } }
        public static string RES_TOK_17348
        { get { return RC.GetStr("RES_TOK_17348"); } }
        public static string RES_TOK_17349
        { get { return RC.GetStr("RES_TOK_17349"); } }
        public static string RES_TOK_1735
        { get { return RC.GetStr("RES_TOK_1735"); } }
        public static string RES_TOK_17350
        { get { return RC.GetStr("RES_TOK_17350"); } }
        public static string RES_TOK_17351
        { get { return RC.GetStr("RES_TOK_17351"); } }
        public static string RES_TOK_17352
        { get { return RC.GetStr("RES_TOK_17352"); } }
        public static string RES_TOK_17353
        { get { return RC.GetStr("RES_TOK_17353"); } }
        public static string RES_TOK_17354
        { get { return RC.GetStr("RES_TOK_17354"); } }
        public static string RES_TOK_17355
        { get { return RC.GetStr("RES_TOK_17355"); } }
        public static string RES_TOK_17356
        { get { return RC.GetStr("RES_TOK_17356"); } }
        public static string RES_TOK_17357
        { get { return RC.GetStr("RES_TOK_17357"); } }
        public static string RES_TOK_17358
        { get { return RC.GetStr("RES_TOK_17358"); } }
        public static string RES_TOK_17359
        { get { return RC.GetStr("RES_TOK_17359"); } }
        public static string RES_TOK_1736
        { get { return RC.GetStr("RES_TOK_1736"); } }
        public static string RES_TOK_17360
        { get { return RC.GetStr("RES_TOK_17360"); } }
        public static string RES_TOK_17361
        { get { return RC.GetStr("RES_TOK_17361"); } }
        public static string RES_TOK_17362
        { get { return RC.GetStr("RES_TOK_17362"); } }
        public static string RES_TOK_17363
        { get { return RC.GetStr("RES_TOK_17363"); } }
        public static string RES_TOK_17364
        { get { return RC.GetStr("RES_TOK_17364"); } }
        public static string RES_TOK_17365
        { get { return RC.GetStr("RES_TOK_17365"); } }
        public static string RES_TOK_17366
        { get { return RC.GetStr("RES_TOK_17366"); } }
        public static string RES_TOK_17367
        { get { return RC.GetStr("RES_TOK_17367"); } }
        public static string RES_TOK_17368
        { get { return RC.GetStr("RES_TOK_17368"); } }
        public static string RES_TOK_17369
        { get { return RC.GetStr("RES_TOK_17369"); } }
        public static string RES_TOK_1737
        { get { return RC.GetStr("RES_TOK_1737"); } }
        public static string RES_TOK_17370
        { get { return RC.GetStr("RES_TOK_17370"); } }
        public static string RES_TOK_17371
        { get { return RC.GetStr("RES_TOK_17371"); } }
        public static string RES_TOK_17372
        { get { return RC.GetStr("RES_TOK_17372"); } }
        public static string RES_TOK_17373
        { get { return RC.GetStr("RES_TOK_17373"); } }
        public static string RES_TOK_17374
        { get { return RC.GetStr("RES_TOK_17374"); } }
        public static string RES_TOK_17375
        { get { return RC.GetStr("RES_TOK_17375"); } }
        public static string RES_TOK_17376
        { get { return RC.GetStr("RES_TOK_17376"); } }
        public static string RES_TOK_17377
        { get { return RC.GetStr("RES_TOK_17377"); } }
        public static string RES_TOK_17378
        { get { return RC.GetStr("RES_TOK_17378"); } }
        public static string RES_TOK_17379
        { get { return RC.GetStr("RES_TOK_17379"); } }
        public static string RES_TOK_1738
        { get { return RC.GetStr("RES_TOK_1738"); } }
        public static string RES_TOK_17380
        { get { return RC.GetStr("RES_TOK_17380"); } }
        public static string RES_TOK_17381
        { get { return RC.GetStr("RES_TOK_17381"); } }
        public static string RES_TOK_17382
        { get { return RC.GetStr("RES_TOK_17382"); } }
        public static string RES_TOK_17383
        { get { return RC.GetStr("RES_TOK_17383"); } }
        public static string RES_TOK_17384
        { get { return RC.GetStr("RES_TOK_17384"); } }
        public static string RES_TOK_17385
        { get { return RC.GetStr("RES_TOK_17385"); } }
        public static string RES_TOK_17386
        { get { return RC.GetStr("RES_TOK_17386"); } }
        public static string RES_TOK_17387
        { get { return RC.GetStr("RES_TOK_17387"); } }
        public static string RES_TOK_17388
        { get { return RC.GetStr("RES_TOK_17388"); } }
        public static string RES_TOK_17389
        { get { return RC.GetStr("RES_TOK_17389"); } }
        public static string RES_TOK_1739
        { get { return RC.GetStr("RES_TOK_1739"); } }
        public static string RES_TOK_17390
        { get { return RC.GetStr("RES_TOK_17390"); } }
        public static string RES_TOK_17391
        { get { return RC.GetStr("RES_TOK_17391"); } }
        public static string RES_TOK_17392
        { get { return RC.GetStr("RES_TOK_17392"); } }
        public static string RES_TOK_17393
        { get { return RC.GetStr("RES_TOK_17393"); } }
        public static string RES_TOK_17394
        { get { return RC.GetStr("RES_TOK_17394"); } }
        public static string RES_TOK_17395
        { get { return RC.GetStr("RES_TOK_17395"); } }
        public static string RES_TOK_17396
        { get { return RC.GetStr("RES_TOK_17396"); } }
        public static string RES_TOK_17397
        { get { return RC.GetStr("RES_TOK_17397"); } }
        public static string RES_TOK_17398
        { get { return RC.GetStr("RES_TOK_17398"); } }
        public static string RES_TOK_17399
        { get { return RC.GetStr("RES_TOK_17399"); } }
        public static string RES_TOK_174
        { get { return RC.GetStr("RES_TOK_174"); } }
        public static string RES_TOK_1740
        { get { return RC.GetStr("RES_TOK_1740"); } }
        public static string RES_TOK_17400
        { get { return RC.GetStr("RES_TOK_17400"); } }
        public static string RES_TOK_17401
        { get { return RC.GetStr("RES_TOK_17401"); } }
        public static string RES_TOK_17402
        { get { return RC.GetStr("RES_TOK_17402"); } }
        public static string RES_TOK_17403
        { get { return RC.GetStr("RES_TOK_17403"); } }
        public static string RES_TOK_17404
        { get { return RC.GetStr("RES_TOK_17404"); } }
        public static string RES_TOK_17405
        { get { return RC.GetStr("RES_TOK_17405"); } }
        public static string RES_TOK_17406
        { get { return RC.GetStr("RES_TOK_17406"); } }
        public static string RES_TOK_17407
        { get { return RC.GetStr("RES_TOK_17407"); } }
        public static string RES_TOK_17408
        { get { return RC.GetStr("RES_TOK_17408"); } }
        public static string RES_TOK_17409
        { get { return RC.GetStr("RES_TOK_17409"); } }
        public static string RES_TOK_1741
        { get { return RC.GetStr("RES_TOK_1741"); } }
        public static string RES_TOK_17410
        { get { return RC.GetStr("RES_TOK_17410"); } }
        public static string RES_TOK_17411
        { get { return RC.GetStr("RES_TOK_17411"); } }
        public static string RES_TOK_17412
        { get { return RC.GetStr("RES_TOK_17412"); } }
        public static string RES_TOK_17413
        { get { return RC.GetStr("RES_TOK_17413"); } }
        public static string RES_TOK_17414
        { get { return RC.GetStr("RES_TOK_17414"); } }
        public static string RES_TOK_17415
        { get { return RC.GetStr("RES_TOK_17415"); } }
        public static string RES_TOK_17416
        { get { return RC.GetStr("RES_TOK_17416"); } }
        public static string RES_TOK_17417
        { get { return RC.GetStr("RES_TOK_17417"); } }
        public static string RES_TOK_17418
        { get { return RC.GetStr("RES_TOK_17418"); } }
        public static string RES_TOK_17419
        { get { return RC.GetStr("RES_TOK_17419"); } }
        public static string RES_TOK_1742
        { get { return RC.GetStr("RES_TOK_1742"); } }
        public static string RES_TOK_17420
        { get { return RC.GetStr("RES_TOK_17420"); } }
        public static string RES_TOK_17421
        { get { return RC.GetStr("RES_TOK_17421"); } }
        public static string RES_TOK_17422
        { get { return RC.GetStr("RES_TOK_17422"); } }
        public static string RES_TOK_17423
        { get { return RC.GetStr("RES_TOK_17423"); } }
        public static string RES_TOK_17424
        { get { return RC.GetStr("RES_TOK_17424"); } }
        public static string RES_TOK_17425
        { get { return RC.GetStr("RES_TOK_17425"); } }
        public static string RES_TOK_17426
        { get { return RC.GetStr("RES_TOK_17426"); } }
        public static string RES_TOK_17427
        { get { return RC.GetStr("RES_TOK_17427"); } }
        public static string RES_TOK_17428
        { get { return RC.GetStr("RES_TOK_17428"); } }
        public static string RES_TOK_17429
        { get { return RC.GetStr("RES_TOK_17429"); } }
        public static string RES_TOK_1743
        { get { return RC.GetStr("RES_TOK_1743"); } }
        public static string RES_TOK_17430
        { get { return RC.GetStr("RES_TOK_17430"); } }
        public static string RES_TOK_17431
        { get { return RC.GetStr("RES_TOK_17431"); } }
        public static string RES_TOK_17432
        { get { return RC.GetStr("RES_TOK_17432"); } }
        public static string RES_TOK_17433
        { get { return RC.GetStr("RES_TOK_17433"); } }
        public static string RES_TOK_17434
        { get { return RC.GetStr("RES_TOK_17434"); } }
        public static string RES_TOK_17435
        { get { return RC.GetStr("RES_TOK_17435"); } }
        public static string RES_TOK_17436
        { get { return RC.GetStr("RES_TOK_17436"); } }
        public static string RES_TOK_17437
        { get { return RC.GetStr("RES_TOK_17437"); } }
        public static string RES_TOK_17438
        { get { return RC.GetStr("RES_TOK_17438"); } }
        public static string RES_TOK_17439
        { get { return RC.GetStr("RES_TOK_17439"); } }
        public static string RES_TOK_1744
        { get { return RC.GetStr("RES_TOK_1744"); } }
        public static string RES_TOK_17440
        { get { return RC.GetStr("RES_TOK_17440"); } }
        public static string RES_TOK_17441
        { get { return RC.GetStr("RES_TOK_17441"); } }
        public static string RES_TOK_17442
        { get { return RC.GetStr("RES_TOK_17442"); } }
        public static string RES_TOK_17443
        { get { return RC.GetStr("RES_TOK_17443"); } }
        public static string RES_TOK_17444
        { get { return RC.GetStr("RES_TOK_17444"); } }
        public static string RES_TOK_17445
        { get { return RC.GetStr("RES_TOK_17445"); } }
        public static string RES_TOK_17446
        { get { return RC.GetStr("RES_TOK_17446"); } }
        public static string RES_TOK_17447
        { get { return RC.GetStr("RES_TOK_17447"); } }
        public static string RES_TOK_17448
        { get { return RC.GetStr("RES_TOK_17448"); } }
        public static string RES_TOK_17449
        { get { return RC.GetStr("RES_TOK_17449"); } }
        public static string RES_TOK_1745
        { get { return RC.GetStr("RES_TOK_1745"); } }
        public static string RES_TOK_17450
        { get { return RC.GetStr("RES_TOK_17450"); } }
        public static string RES_TOK_17451
        { get { return RC.GetStr("RES_TOK_17451"); } }
        public static string RES_TOK_17452
        { get { return RC.GetStr("RES_TOK_17452"); } }
        public static string RES_TOK_17453
        { get { return RC.GetStr("RES_TOK_17453"); } }
        public static string RES_TOK_17454
        { get { return RC.GetStr("RES_TOK_17454"); } }
        public static string RES_TOK_17455
        { get { return RC.GetStr("RES_TOK_17455"); } }
        public static string RES_TOK_17456
        { get { return RC.GetStr("RES_TOK_17456"); } }
        public static string RES_TOK_17457
        { get { return RC.GetStr("RES_TOK_17457"); } }
        public static string RES_TOK_17458
        { get { return RC.GetStr("RES_TOK_17458"); } }
        public static string RES_TOK_17459
        { get { return RC.GetStr("RES_TOK_17459"); } }
        public static string RES_TOK_1746
        { get { return RC.GetStr("RES_TOK_1746"); } }
        public static string RES_TOK_17460
        { get { return RC.GetStr("RES_TOK_17460"); } }
        public static string RES_TOK_17461
        { get { return RC.GetStr("RES_TOK_17461"); } }
        public static string RES_TOK_17462
        { get { return RC.GetStr("RES_TOK_17462"); } }
        public static string RES_TOK_17463
        { get { return RC.GetStr("RES_TOK_17463"); } }
        public static string RES_TOK_17464
        { get { return RC.GetStr("RES_TOK_17464"); } }
        public static string RES_TOK_17465
        { get { return RC.GetStr("RES_TOK_17465"); } }
        public static string RES_TOK_17466
        { get { return RC.GetStr("RES_TOK_17466"); } }
        public static string RES_TOK_17467
        { get { return RC.GetStr("RES_TOK_17467"); } }
        public static string RES_TOK_17468
        { get { return RC.GetStr("RES_TOK_17468"); } }
        public static string RES_TOK_17469
        { get { return RC.GetStr("RES_TOK_17469"); } }
        public static string RES_TOK_1747
        { get { return RC.GetStr("RES_TOK_1747"); } }
        public static string RES_TOK_17470
        { get { return RC.GetStr("RES_TOK_17470"); } }
        public static string RES_TOK_17471
        { get { return RC.GetStr("RES_TOK_17471"); } }
        public static string RES_TOK_17472
        { get { return RC.GetStr("RES_TOK_17472"); } }
        public static string RES_TOK_17473
        { get { return RC.GetStr("RES_TOK_17473"); } }
        public static string RES_TOK_17474
        { get { return RC.GetStr("RES_TOK_17474"); } }
        public static string RES_TOK_1748
        { get { return RC.GetStr("RES_TOK_1748"); } }
        public static string RES_TOK_1749
        { get { return RC.GetStr("RES_TOK_1749"); } }
        public static string RES_TOK_175
        { get { return RC.GetStr("RES_TOK_175"); } }
        public static string RES_TOK_1750
        { get { return RC.GetStr("RES_TOK_1750"); } }
        public static string RES_TOK_1751
        { get { return RC.GetStr("RES_TOK_1751"); } }
        public static string RES_TOK_1752
        { get { return RC.GetStr("RES_TOK_1752"); } }
        public static string RES_TOK_1753
        { get { return RC.GetStr("RES_TOK_1753"); } }
        public static string RES_TOK_1754
        { get { return RC.GetStr("RES_TOK_1754"); } }
        public static string RES_TOK_1755
        { get { return RC.GetStr("RES_TOK_1755"); } }
        public static string RES_TOK_1756
        { get { return RC.GetStr("RES_TOK_1756"); } }
        public static string RES_TOK_1757
        { get { return RC.GetStr("RES_TOK_1757"); } }
        public static string RES_TOK_1758
        { get { return RC.GetStr("RES_TOK_1758"); } }
        public static string RES_TOK_1759
        { get { return RC.GetStr("RES_TOK_1759"); } }
        public static string RES_TOK_176
        { get { return RC.GetStr("RES_TOK_176"); } }
        public static string RES_TOK_1760
        { get { return RC.GetStr("RES_TOK_1760"); } }
        public static string RES_TOK_17600
        { get { return RC.GetStr("RES_TOK_17600"); } }
        public static string RES_TOK_17601
        { get { return RC.GetStr("RES_TOK_17601"); } }
        public static string RES_TOK_17602
        { get { return RC.GetStr("RES_TOK_17602"); } }
        public static string RES_TOK_17603
        { get { return RC.GetStr("RES_TOK_17603"); } }
        public static string RES_TOK_17604
        { get { return RC.GetStr("RES_TOK_17604"); } }
        public static string RES_TOK_17605
        { get { return RC.GetStr("RES_TOK_17605"); } }
        public static string RES_TOK_17606
        { get { return RC.GetStr("RES_TOK_17606"); } }
        public static string RES_TOK_1761
        { get { return RC.GetStr("RES_TOK_1761"); } }
        public static string RES_TOK_1762
        { get { return RC.GetStr("RES_TOK_1762"); } }
        public static string RES_TOK_1763
        { get { return RC.GetStr("RES_TOK_1763"); } }
        public static string RES_TOK_1764
        { get { return RC.GetStr("RES_TOK_1764"); } }
        public static string RES_TOK_17640
        { get { return RC.GetStr("RES_TOK_17640"); } }
        public static string RES_TOK_17641
        { get { return RC.GetStr("RES_TOK_17641"); } }
        public static string RES_TOK_17642
        { get { return RC.GetStr("RES_TOK_17642"); } }
        public static string RES_TOK_17643
        { get { return RC.GetStr("RES_TOK_17643"); } }
        public static string RES_TOK_17644
        { get { return RC.GetStr("RES_TOK_17644"); } }
        public static string RES_TOK_17645
        { get { return RC.GetStr("RES_TOK_17645"); } }
        public static string RES_TOK_17646
        { get { return RC.GetStr("RES_TOK_17646"); } }
        public static string RES_TOK_17647
        { get { return RC.GetStr("RES_TOK_17647"); } }
        public static string RES_TOK_17648
        { get { return RC.GetStr("RES_TOK_17648"); } }
        public static string RES_TOK_17649
        { get { return RC.GetStr("RES_TOK_17649"); } }
        public static string RES_TOK_1765
        { get { return RC.GetStr("RES_TOK_1765"); } }
        public static string RES_TOK_17650
        { get { return RC.GetStr("RES_TOK_17650"); } }
        public static string RES_TOK_17651
        { get { return RC.GetStr("RES_TOK_17651"); } }
        public static string RES_TOK_17652
        { get { return RC.GetStr("RES_TOK_17652"); } }
        public static string RES_TOK_17653
        { get { return RC.GetStr("RES_TOK_17653"); } }
        public static string RES_TOK_17654
        { get { return RC.GetStr("RES_TOK_17654"); } }
        public static string RES_TOK_17655
        { get { return RC.GetStr("RES_TOK_17655"); } }
        public static string RES_TOK_17656
        { get { return RC.GetStr("RES_TOK_17656"); } }
        public static string RES_TOK_17657
        { get { return RC.GetStr("RES_TOK_17657"); } }
        public static string RES_TOK_17658
        { get { return RC.GetStr("RES_TOK_17658"); } }
        public static string RES_TOK_17659
        { get { return RC.GetStr("RES_TOK_17659"); } }
        public static string RES_TOK_1766
        { get { return RC.GetStr("RES_TOK_1766"); } }
        public static string RES_TOK_17660
        { get { return RC.GetStr("RES_TOK_17660"); } }
        public static string RES_TOK_17661
        { get { return RC.GetStr("RES_TOK_17661"); } }
        public static string RES_TOK_17662
        { get { return RC.GetStr("RES_TOK_17662"); } }
        public static string RES_TOK_17663
        { get { return RC.GetStr("RES_TOK_17663"); } }
        public static string RES_TOK_17664
        { get { return RC.GetStr("RES_TOK_17664"); } }
        public static string RES_TOK_17665
        { get { return RC.GetStr("RES_TOK_17665"); } }
        public static string RES_TOK_17666
        { get { return RC.GetStr("RES_TOK_17666"); } }
        public static string RES_TOK_17667
        { get { return RC.GetStr("RES_TOK_17667"); } }
        public static string RES_TOK_1767
        { get { return RC.GetStr("RES_TOK_1767"); } }
        public static string RES_TOK_1768
        { get { return RC.GetStr("RES_TOK_1768"); } }
        public static string RES_TOK_1769
        { get { return RC.GetStr("RES_TOK_1769"); } }
        public static string RES_TOK_177
        { get { return RC.GetStr("RES_TOK_177"); } }
        public static string RES_TOK_1770
        { get { return RC.GetStr("RES_TOK_1770"); } }
        public static string RES_TOK_1771
        { get { return RC.GetStr("RES_TOK_1771"); } }
        public static string RES_TOK_1772
        { get { return RC.GetStr("RES_TOK_1772"); } }
        public static string RES_TOK_1773
        { get { return RC.GetStr("RES_TOK_1773"); } }
        public static string RES_TOK_1774
        { get { return RC.GetStr("RES_TOK_1774"); } }
        public static string RES_TOK_1775
        { get { return RC.GetStr("RES_TOK_1775"); } }
        public static string RES_TOK_1776
        { get { return RC.GetStr("RES_TOK_1776"); } }
        public static string RES_TOK_1777
        { get { return RC.GetStr("RES_TOK_1777"); } }
        public static string RES_TOK_1778
        { get { return RC.GetStr("RES_TOK_1778"); } }
        public static string RES_TOK_1779
        { get { return RC.GetStr("RES_TOK_1779"); } }
        public static string RES_TOK_178
        { get { return RC.GetStr("RES_TOK_178"); } }
        public static string RES_TOK_1780
        { get { return RC.GetStr("RES_TOK_1780"); } }
        public static string RES_TOK_17800
        { get { return RC.GetStr("RES_TOK_17800"); } }
        public static string RES_TOK_17801
        { get { return RC.GetStr("RES_TOK_17801"); } }
        public static string RES_TOK_17802
        { get { return RC.GetStr("RES_TOK_17802"); } }
        public static string RES_TOK_17803
        { get { return RC.GetStr("RES_TOK_17803"); } }
        public static string RES_TOK_17804
        { get { return RC.GetStr("RES_TOK_17804"); } }
        public static string RES_TOK_17805
        { get { return RC.GetStr("RES_TOK_17805"); } }
        public static string RES_TOK_17806
        { get { return RC.GetStr("RES_TOK_17806"); } }
        public static string RES_TOK_17807
        { get { return RC.GetStr("RES_TOK_17807"); } }
        public static string RES_TOK_17808
        { get { return RC.GetStr("RES_TOK_17808"); } }
        public static string RES_TOK_17809
        { get { return RC.GetStr("RES_TOK_17809"); } }
        public static string RES_TOK_1781
        { get { return RC.GetStr("RES_TOK_1781"); } }
        public static string RES_TOK_17810
        { get { return RC.GetStr("RES_TOK_17810"); } }
        public static string RES_TOK_17811
        { get { return RC.GetStr("RES_TOK_17811"); } }
        public static string RES_TOK_17812
        { get { return RC.GetStr("RES_TOK_17812"); } }
        public static string RES_TOK_17813
        { get { return RC.GetStr("RES_TOK_17813"); } }
        public static string RES_TOK_17814
        { get { return RC.GetStr("RES_TOK_17814"); } }
        public static string RES_TOK_1782
        { get { return RC.GetStr("RES_TOK_1782"); } }
        public static string RES_TOK_1783
        { get { return RC.GetStr("RES_TOK_1783"); } }
        public static string RES_TOK_1784
        { get { return RC.GetStr("RES_TOK_1784"); } }
        public static string RES_TOK_1785
        { get { return RC.GetStr("RES_TOK_1785"); } }
        public static string RES_TOK_1786
        { get { return RC.GetStr("RES_TOK_1786"); } }
        public static string RES_TOK_1787
        { get { return RC.GetStr("RES_TOK_1787"); } }
        public static string RES_TOK_1788
        { get { return RC.GetStr("RES_TOK_1788"); } }
        public static string RES_TOK_1789
        { get { return RC.GetStr("RES_TOK_1789"); } }
        public static string RES_TOK_179
        { get { return RC.GetStr("RES_TOK_179"); } }
        public static string RES_TOK_1790
        { get { return RC.GetStr("RES_TOK_1790"); } }
        public static string RES_TOK_1791
        { get { return RC.GetStr("RES_TOK_1791"); } }
        public static string RES_TOK_1792
        { get { return RC.GetStr("RES_TOK_1792"); } }
        public static string RES_TOK_1793
        { get { return RC.GetStr("RES_TOK_1793"); } }
        public static string RES_TOK_1794
        { get { return RC.GetStr("RES_TOK_1794"); } }
        public static string RES_TOK_1795
        { get { return RC.GetStr("RES_TOK_1795"); } }
        public static string RES_TOK_1796
        { get { return RC.GetStr("RES_TOK_1796"); } }
        public static string RES_TOK_1797
        { get { return RC.GetStr("RES_TOK_1797"); } }
        public static string RES_TOK_1798
        { get { return RC.GetStr("RES_TOK_1798"); } }
        public static string RES_TOK_1799
        { get { return RC.GetStr("RES_TOK_1799"); } }
        public static string RES_TOK_18
        { get { return RC.GetStr("RES_TOK_18"); } }
        public static string RES_TOK_180
        { get { return RC.GetStr("RES_TOK_180"); } }
        public static string RES_TOK_1800
        { get { return RC.GetStr("RES_TOK_1800"); } }
        public static string RES_TOK_1801
        { get { return RC.GetStr("RES_TOK_1801"); } }
        public static string RES_TOK_1802
        { get { return RC.GetStr("RES_TOK_1802"); } }
        public static string RES_TOK_1803
        { get { return RC.GetStr("RES_TOK_1803"); } }
        public static string RES_TOK_1804
        { get { return RC.GetStr("RES_TOK_1804"); } }
        public static string RES_TOK_1805
        { get { return RC.GetStr("RES_TOK_1805"); } }
        public static string RES_TOK_1806
        { get { return RC.GetStr("RES_TOK_1806"); } }
        public static string RES_TOK_1807
        { get { return RC.GetStr("RES_TOK_1807"); } }
        public static string RES_TOK_1808
        { get { return RC.GetStr("RES_TOK_1808"); } }
        public static string RES_TOK_1809
        { get { return RC.GetStr("RES_TOK_1809"); } }
        public static string RES_TOK_181
        { get { return RC.GetStr("RES_TOK_181"); } }
        public static string RES_TOK_1810
        { get { return RC.GetStr("RES_TOK_1810"); } }
        public static string RES_TOK_18100
        { get { return RC.GetStr("RES_TOK_18100"); } }
        public static string RES_TOK_18101
        { get { return RC.GetStr("RES_TOK_18101"); } }
        public static string RES_TOK_18102
        { get { return RC.GetStr("RES_TOK_18102"); } }
        public static string RES_TOK_18103
        { get { return RC.GetStr("RES_TOK_18103"); } }
        public static string RES_TOK_18104
        { get { return RC.GetStr("RES_TOK_18104"); } }
        public static string RES_TOK_18105
        { get { return RC.GetStr("RES_TOK_18105"); } }
        public static string RES_TOK_18106
        { get { return RC.GetStr("RES_TOK_18106"); } }
        public static string RES_TOK_18107
        { get { return RC.GetStr("RES_TOK_18107"); } }
        public static string RES_TOK_18108
        { get { return RC.GetStr("RES_TOK_18108"); } }
    }
}
