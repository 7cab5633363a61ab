using System;
using Core.Sys;

namespace Core.Rpt.Res
{
	/// <summary>
	/// String resources
	/// </summary>
    public static partial class RS
    {
        [NotNull]
        public static string RES_TOK_17410
        {
            get
            {
                return RC.GetStr("RES_TOK_17410");
            }
        }

        [NotNull]
        public static string RES_TOK_17411
        {
            get
            {
                return RC.GetStr("RES_TOK_17411");
            }
        }

        [NotNull]
        public static string RES_TOK_17412
        {
            get
            {
                return RC.GetStr("RES_TOK_17412");
            }
        }

        [NotNull]
        public static string RES_TOK_17413
        {
            get
            {
                return RC.GetStr("RES_TOK_17413");
            }
        }

        [NotNull]
        public static string RES_TOK_17414
        {
            get
            {
                return RC.GetStr("RES_TOK_17414");
            }
        }

        [NotNull]
        public static string RES_TOK_17415
        {
            get
            {
                return RC.GetStr("RES_TOK_17415");
            }
        }

        [NotNull]
        public static string RES_TOK_17416
        {
            get
            {
                return RC.GetStr("RES_TOK_17416");
            }
        }

        [NotNull]
        public static string RES_TOK_17417
        {
            get
            {
                return RC.GetStr("RES_TOK_17417");
            }
        }

        [NotNull]
        public static string RES_TOK_17418
        {
            get
            {
                return RC.GetStr("RES_TOK_17418");
            }
        }

        [NotNull]
        public static string RES_TOK_17419
        {
            get
            {
                return RC.GetStr("RES_TOK_17419");
            }
        }

        [NotNull]
        public static string RES_TOK_1742
        {
            get
            {
                return RC.GetStr("RES_TOK_1742");
            }
        }

        [NotNull]
        public static string RES_TOK_17420
        {
            get
            {
                return RC.GetStr("RES_TOK_17420");
            }
        }

        [NotNull]
        public static string RES_TOK_17421
        {
            get
            {
                return RC.GetStr("RES_TOK_17421");
            }
        }

        [NotNull]
        public static string RES_TOK_17422
        {
            get
            {
                return RC.GetStr("RES_TOK_17422");
            }
        }

        [NotNull]
        public static string RES_TOK_17423
        {
            get
            {
                return RC.GetStr("RES_TOK_17423");
            }
        }

        [NotNull]
        public static string RES_TOK_17424
        {
            get
            {
                return RC.GetStr("RES_TOK_17424");
            }
        }

        [NotNull]
        public static string RES_TOK_17425
        {
            get
            {
                return RC.GetStr("RES_TOK_17425");
            }
        }

        [NotNull]
        public static string RES_TOK_17426
        {
            get
            {
                return RC.GetStr("RES_TOK_17426");
            }
        }

        [NotNull]
        public static string RES_TOK_17427
        {
            get
            {
                return RC.GetStr("RES_TOK_17427");
            }
        }

        [NotNull]
        public static string RES_TOK_17428
        {
            get
            {
                return RC.GetStr("RES_TOK_17428");
            }
        }

        [NotNull]
        public static string RES_TOK_17429
        {
            get
            {
                return RC.GetStr("RES_TOK_17429");
            }
        }

        [NotNull]
        public static string RES_TOK_1743
        {
            get
            {
                return RC.GetStr("RES_TOK_1743");
            }
        }

        [NotNull]
        public static string RES_TOK_17430
        {
            get
            {
                return RC.GetStr("RES_TOK_17430");
            }
        }

        [NotNull]
        public static string RES_TOK_17431
        {
            get
            {
                return RC.GetStr("RES_TOK_17431");
            }
        }

        [NotNull]
        public static string RES_TOK_17432
        {
            get
            {
                return RC.GetStr("RES_TOK_17432");
            }
        }

        [NotNull]
        public static string RES_TOK_17433
        {
            get
            {
                return RC.GetStr("RES_TOK_17433");
            }
        }

        [NotNull]
        public static string RES_TOK_17434
        {
            get
            {
                return RC.GetStr("RES_TOK_17434");
            }
        }

        [NotNull]
        public static string RES_TOK_17435
        {
            get
            {
                return RC.GetStr("RES_TOK_17435");
            }
        }

        [NotNull]
        public static string RES_TOK_17436
        {
            get
            {
                return RC.GetStr("RES_TOK_17436");
            }
        }

        [NotNull]
        public static string RES_TOK_17437
        {
            get
            {
                return RC.GetStr("RES_TOK_17437");
            }
        }

        [NotNull]
        public static string RES_TOK_17438
        {
            get
            {
                return RC.GetStr("RES_TOK_17438");
            }
        }

        [NotNull]
        public static string RES_TOK_17439
        {
            get
            {
                return RC.GetStr("RES_TOK_17439");
            }
        }

        [NotNull]
        public static string RES_TOK_1744
        {
            get
            {
                return RC.GetStr("RES_TOK_1744");
            }
        }

        [NotNull]
        public static string RES_TOK_17440
        {
            get
            {
                return RC.GetStr("RES_TOK_17440");
            }
        }

        [NotNull]
        public static string RES_TOK_17441
        {
            get
            {
                return RC.GetStr("RES_TOK_17441");
            }
        }

        [NotNull]
        public static string RES_TOK_17442
        {
            get
            {
                return RC.GetStr("RES_TOK_17442");
            }
        }

        [NotNull]
        public static string RES_TOK_17443
        {
            get
            {
                return RC.GetStr("RES_TOK_17443");
            }
        }

        [NotNull]
        public static string RES_TOK_17444
        {
            get
            {
                return RC.GetStr("RES_TOK_17444");
            }
        }

        [NotNull]
        public static string RES_TOK_17445
        {
            get
            {
                return RC.GetStr("RES_TOK_17445");
            }
        }

        [NotNull]
        public static string RES_TOK_17446
        {
            get
            {
                return RC.GetStr("RES_TOK_17446");
            }
        }

        [NotNull]
        public static string RES_TOK_17447
        {
            get
            {
                return RC.GetStr("RES_TOK_17447");
            }
        }

        [NotNull]
        public static string RES_TOK_17448
        {
            get
            {
                return RC.GetStr("RES_TOK_17448");
            }
        }

        [NotNull]
        public static string RES_TOK_17449
        {
            get
            {
                return RC.GetStr("RES_TOK_17449");
            }
        }

        [NotNull]
        public static string RES_TOK_1745
        {
            get
            {
                return RC.GetStr("RES_TOK_1745");
            }
        }

        [NotNull]
        public static string RES_TOK_17450
        {
            get
            {
                return RC.GetStr("RES_TOK_17450");
            }
        }

        [NotNull]
        public static string RES_TOK_17451
        {
            get
            {
                return RC.GetStr("RES_TOK_17451");
            }
        }

        [NotNull]
        public static string RES_TOK_17452
        {
            get
            {
                return RC.GetStr("RES_TOK_17452");
            }
        }

        [NotNull]
        public static string RES_TOK_17453
        {
            get
            {
                return RC.GetStr("RES_TOK_17453");
            }
        }

        [NotNull]
        public static string RES_TOK_17454
        {
            get
            {
                return RC.GetStr("RES_TOK_17454");
            }
        }

        [NotNull]
        public static string RES_TOK_17455
        {
            get
            {
                return RC.GetStr("RES_TOK_17455");
            }
        }

        [NotNull]
        public static string RES_TOK_17456
        {
            get
            {
                return RC.GetStr("RES_TOK_17456");
            }
        }

        [NotNull]
        public static string RES_TOK_17457
        {
            get
            {
                return RC.GetStr("RES_TOK_17457");
            }
        }

        [NotNull]
        public static string RES_TOK_17458
        {
            get
            {
                return RC.GetStr("RES_TOK_17458");
            }
        }

        [NotNull]
        public static string RES_TOK_17459
        {
            get
            {
                return RC.GetStr("RES_TOK_17459");
            }
        }

        [NotNull]
        public static string RES_TOK_1746
        {
            get
            {
                return RC.GetStr("RES_TOK_1746");
            }
        }

        [NotNull]
        public static string RES_TOK_17460
        {
            get
            {
                return RC.GetStr("RES_TOK_17460");
            }
        }

        [NotNull]
        public static string RES_TOK_17461
        {
            get
            {
                return RC.GetStr("RES_TOK_17461");
            }
        }

        [NotNull]
        public static string RES_TOK_17462
        {
            get
            {
                return RC.GetStr("RES_TOK_17462");
            }
        }

        [NotNull]
        public static string RES_TOK_17463
        {
            get
            {
                return RC.GetStr("RES_TOK_17463");
            }
        }

        [NotNull]
        public static string RES_TOK_17464
        {
            get
            {
                return RC.GetStr("RES_TOK_17464");
            }
        }

        [NotNull]
        public static string RES_TOK_17465
        {
            get
            {
                return RC.GetStr("RES_TOK_17465");
            }
        }

        [NotNull]
        public static string RES_TOK_17466
        {
            get
            {
                return RC.GetStr("RES_TOK_17466");
            }
        }

        [NotNull]
        public static string RES_TOK_17468
        {
            get
            {
                return RC.GetStr("RES_TOK_17468");
            }
        }

        [NotNull]
        public static string RES_TOK_17469
        {
            get
            {
                return RC.GetStr("RES_TOK_17469");
            }
        }

        [NotNull]
        public static string RES_TOK_1747
        {
            get
            {
                return RC.GetStr("RES_TOK_1747");
            }
        }

        [NotNull]
        public static string RES_TOK_17470
        {
            get
            {
                return RC.GetStr("RES_TOK_17470");
            }
        }

        [NotNull]
        public static string RES_TOK_17471
        {
            get
            {
                return RC.GetStr("RES_TOK_17471");
            }
        }

        [NotNull]
        public static string RES_TOK_17472
        {
            get
            {
                return RC.GetStr("RES_TOK_17472");
            }
        }

        [NotNull]
        public static string RES_TOK_1748
        {
            get
            {
                return RC.GetStr("RES_TOK_1748");
            }
        }

        [NotNull]
        public static string RES_TOK_1749
        {
            get
            {
                return RC.GetStr("RES_TOK_1749");
            }
        }

        [NotNull]
        public static string RES_TOK_175
        {
            get
            {
                return RC.GetStr("RES_TOK_175");
            }
        }

        [NotNull]
        public static string RES_TOK_1750
        {
            get
            {
                return RC.GetStr("RES_TOK_1750");
            }
        }

        [NotNull]
        public static string RES_TOK_1751
        {
            get
            {
                return RC.GetStr("RES_TOK_1751");
            }
        }

        [NotNull]
        public static string RES_TOK_1752
        {
            get
            {
                return RC.GetStr("RES_TOK_1752");
            }
        }

        [NotNull]
        public static string RES_TOK_1753
        {
            get
            {
                return RC.GetStr("RES_TOK_1753");
            }
        }

        [NotNull]
        public static string RES_TOK_1754
        {
            get
            {
                return RC.GetStr("RES_TOK_1754");
            }
        }

        [NotNull]
        public static string RES_TOK_1755
        {
            get
            {
                return RC.GetStr("RES_TOK_1755");
            }
        }

        [NotNull]
        public static string RES_TOK_1756
        {
            get
            {
                return RC.GetStr("RES_TOK_1756");
            }
        }

        [NotNull]
        public static string RES_TOK_1757
        {
            get
            {
                return RC.GetStr("RES_TOK_1757");
            }
        }

        [NotNull]
        public static string RES_TOK_1758
        {
            get
            {
                return RC.GetStr("RES_TOK_1758");
            }
        }

        [NotNull]
        public static string RES_TOK_1759
        {
            get
            {
                return RC.GetStr("RES_TOK_1759");
            }
        }

        [NotNull]
        public static string RES_TOK_176
        {
            get
            {
                return RC.GetStr("RES_TOK_176");
            }
        }

        [NotNull]
        public static string RES_TOK_1760
        {
            get
            {
                return RC.GetStr("RES_TOK_1760");
            }
        }

        [NotNull]
        public static string RES_TOK_17600
        {
            get
            {
                return RC.GetStr("RES_TOK_17600");
            }
        }

        [NotNull]
        public static string RES_TOK_17601
        {
            get
            {
                return RC.GetStr("RES_TOK_17601");
            }
        }

        [NotNull]
        public static string RES_TOK_17602
        {
            get
            {
                return RC.GetStr("RES_TOK_17602");
            }
        }

        [NotNull]
        public static string RES_TOK_17603
        {
            get
            {
                return RC.GetStr("RES_TOK_17603");
            }
        }

        [NotNull]
        public static string RES_TOK_17604
        {
            get
            {
                return RC.GetStr("RES_TOK_17604");
            }
        }

        [NotNull]
        public static string RES_TOK_17605
        {
            get
            {
                return RC.GetStr("RES_TOK_17605");
            }
        }

        [NotNull]
        public static string RES_TOK_17606
        {
            get
            {
                return RC.GetStr("RES_TOK_17606");
            }
        }

        [NotNull]
        public static string RES_TOK_1761
        {
            get
            {
                return RC.GetStr("RES_TOK_1761");
            }
        }

        [NotNull]
        public static string RES_TOK_1762
        {
            get
            {
                return RC.GetStr("RES_TOK_1762");
            }
        }

        [NotNull]
        public static string RES_TOK_1763
        {
            get
            {
                return RC.GetStr("RES_TOK_1763");
            }
        }

        [NotNull]
        public static string RES_TOK_1764
        {
            get
            {
                return RC.GetStr("RES_TOK_1764");
            }
        }

        [NotNull]
        public static string RES_TOK_17640
        {
            get
            {
                return RC.GetStr("RES_TOK_17640");
            }
        }

        [NotNull]
        public static string RES_TOK_17641
        {
            get
            {
                return RC.GetStr("RES_TOK_17641");
            }
        }

        [NotNull]
        public static string RES_TOK_17642
        {
            get
            {
                return RC.GetStr("RES_TOK_17642");
            }
        }

        [NotNull]
        public static string RES_TOK_17643
        {
            get
            {
                return RC.GetStr("RES_TOK_17643");
            }
        }

        [NotNull]
        public static string RES_TOK_17644
        {
            get
            {
                return RC.GetStr("RES_TOK_17644");
            }
        }

        [NotNull]
        public static string RES_TOK_17645
        {
            get
            {
                return RC.GetStr("RES_TOK_17645");
            }
        }

        [NotNull]
        public static string RES_TOK_17646
        {
            get
            {
                return RC.GetStr("RES_TOK_17646");
            }
        }

        [NotNull]
        public static string RES_TOK_17647
        {
            get
            {
                return RC.GetStr("RES_TOK_17647");
            }
        }

        [NotNull]
        public static string RES_TOK_17648
        {
            get
            {
                return RC.GetStr("RES_TOK_17648");
            }
        }

        [NotNull]
        public static string RES_TOK_17649
        {
            get
            {
                return RC.GetStr("RES_TOK_17649");
            }
        }

        [NotNull]
        public static string RES_TOK_1765
        {
            get
            {
                return RC.GetStr("RES_TOK_1765");
            }
        }

        [NotNull]
        public static string RES_TOK_17650
        {
            get
            {
                return RC.GetStr("RES_TOK_17650");
            }
        }

        [NotNull]
        public static string RES_TOK_17651
        {
            get
            {
                return RC.GetStr("RES_TOK_17651");
            }
        }

        [NotNull]
        public static string RES_TOK_17652
        {
            get
            {
                return RC.GetStr("RES_TOK_17652");
            }
        }

        [NotNull]
        public static string RES_TOK_17653
        {
            get
            {
                return RC.GetStr("RES_TOK_17653");
            }
        }

        [NotNull]
        public static string RES_TOK_17654
        {
            get
            {
                return RC.GetStr("RES_TOK_17654");
            }
        }

        [NotNull]
        public static string RES_TOK_17655
        {
            get
            {
                return RC.GetStr("RES_TOK_17655");
            }
        }

        [NotNull]
        public static string RES_TOK_17656
        {
            get
            {
                return RC.GetStr("RES_TOK_17656");
            }
        }

        [NotNull]
        public static string RES_TOK_17657
        {
            get
            {
                return RC.GetStr("RES_TOK_17657");
            }
        }

        [NotNull]
        public static string RES_TOK_17658
        {
            get
            {
                return RC.GetStr("RES_TOK_17658");
            }
        }

        [NotNull]
        public static string RES_TOK_17659
        {
            get
            {
                return RC.GetStr("RES_TOK_17659");
            }
        }

        [NotNull]
        public static string RES_TOK_1766
        {
            get
            {
                return RC.GetStr("RES_TOK_1766");
            }
        }

        [NotNull]
        public static string RES_TOK_17660
        {
            get
            {
                return RC.GetStr("RES_TOK_17660");
            }
        }

        [NotNull]
        public static string RES_TOK_17661
        {
            get
            {
                return RC.GetStr("RES_TOK_17661");
            }
        }

        [NotNull]
        public static string RES_TOK_17662
        {
            get
            {
                return RC.GetStr("RES_TOK_17662");
            }
        }

        [NotNull]
        public static string RES_TOK_17663
        {
            get
            {
                return RC.GetStr("RES_TOK_17663");
            }
        }

        [NotNull]
        public static string RES_TOK_17664
        {
            get
            {
                return RC.GetStr("RES_TOK_17664");
            }
        }

        [NotNull]
        public static string RES_TOK_17665
        {
            get
            {
                return RC.GetStr("RES_TOK_17665");
            }
        }

        [NotNull]
        public static string RES_TOK_17666
        {
            get
            {
                return RC.GetStr("RES_TOK_17666");
            }
        }

        [NotNull]
        public static string RES_TOK_17667
        {
            get
            {
                return RC.GetStr("RES_TOK_17667");
            }
        }

        [NotNull]
        public static string RES_TOK_1767
        {
            get
            {
                return RC.GetStr("RES_TOK_1767");
            }
        }

        [NotNull]
        public static string RES_TOK_1768
        {
            get
            {
                return RC.GetStr("RES_TOK_1768");
            }
        }

        [NotNull]
        public static string RES_TOK_1769
        {
            get
            {
                return RC.GetStr("RES_TOK_1769");
            }
        }

        [NotNull]
        public static string RES_TOK_177
        {
            get
            {
                return RC.GetStr("RES_TOK_177");
            }
        }

        [NotNull]
        public static string RES_TOK_1770
        {
            get
            {
                return RC.GetStr("RES_TOK_1770");
            }
        }

        [NotNull]
        public static string RES_TOK_1771
        {
            get
            {
                return RC.GetStr("RES_TOK_1771");
            }
        }

        [NotNull]
        public static string RES_TOK_1772
        {
            get
            {
                return RC.GetStr("RES_TOK_1772");
            }
        }

        [NotNull]
        public static string RES_TOK_1773
        {
            get
            {
                return RC.GetStr("RES_TOK_1773");
            }
        }

        [NotNull]
        public static string RES_TOK_1774
        {
            get
            {
                return RC.GetStr("RES_TOK_1774");
            }
        }

        [NotNull]
        public static string RES_TOK_1775
        {
            get
            {
                return RC.GetStr("RES_TOK_1775");
            }
        }

        [NotNull]
        public static string RES_TOK_1776
        {
            get
            {
                return RC.GetStr("RES_TOK_1776");
            }
        }

        [NotNull]
        public static string RES_TOK_1777
        {
            get
            {
                return RC.GetStr("RES_TOK_1777");
            }
        }

        [NotNull]
        public static string RES_TOK_1778
        {
            get
            {
                return RC.GetStr("RES_TOK_1778");
            }
        }

        [NotNull]
        public static string RES_TOK_1779
        {
            get
            {
                return RC.GetStr("RES_TOK_1779");
            }
        }

        [NotNull]
        public static string RES_TOK_178
        {
            get
            {
                return RC.GetStr("RES_TOK_178");
            }
        }

        [NotNull]
        public static string RES_TOK_1780
        {
            get
            {
                return RC.GetStr("RES_TOK_1780");
            }
        }

        [NotNull]
        public static string RES_TOK_17800
        {
            get
            {
                return RC.GetStr("RES_TOK_17800");
            }
        }

        [NotNull]
        public static string RES_TOK_17801
        {
            get
            {
                return RC.GetStr("RES_TOK_17801");
            }
        }

        [NotNull]
        public static string RES_TOK_17802
        {
            get
            {
                return RC.GetStr("RES_TOK_17802");
            }
        }

        [NotNull]
        public static string RES_TOK_17803
        {
            get
            {
                return RC.GetStr("RES_TOK_17803");
            }
        }

        [NotNull]
        public static string RES_TOK_17804
        {
            get
            {
                return RC.GetStr("RES_TOK_17804");
            }
        }

        [NotNull]
        public static string RES_TOK_17805
        {
            get
            {
                return RC.GetStr("RES_TOK_17805");
            }
        }

        [NotNull]
        public static string RES_TOK_17806
        {
            get
            {
                return RC.GetStr("RES_TOK_17806");
            }
        }

        [NotNull]
        public static string RES_TOK_17807
        {
            get
            {
                return RC.GetStr("RES_TOK_17807");
            }
        }

        [NotNull]
        public static string RES_TOK_17808
        {
            get
            {
                return RC.GetStr("RES_TOK_17808");
            }
        }

        [NotNull]
        public static string RES_TOK_17809
        {
            get
            {
                return RC.GetStr("RES_TOK_17809");
            }
        }

        [NotNull]
        public static string RES_TOK_1781
        {
            get
            {
                return RC.GetStr("RES_TOK_1781");
            }
        }

        [NotNull]
        public static string RES_TOK_17810
        {
            get
            {
                return RC.GetStr("RES_TOK_17810");
            }
        }

        [NotNull]
        public static string RES_TOK_17811
        {
            get
            {
                return RC.GetStr("RES_TOK_17811");
            }
        }

        [NotNull]
        public static string RES_TOK_17812
        {
            get
            {
                return RC.GetStr("RES_TOK_17812");
            }
        }

        [NotNull]
        public static string RES_TOK_17813
        {
            get
            {
                return RC.GetStr("RES_TOK_17813");
            }
        }

        [NotNull]
        public static string RES_TOK_17814
        {
            get
            {
                return RC.GetStr("RES_TOK_17814");
            }
        }

        [NotNull]
        public static string RES_TOK_1782
        {
            get
            {
                return RC.GetStr("RES_TOK_1782");
            }
        }

        [NotNull]
        public static string RES_TOK_1783
        {
            get
            {
                return RC.GetStr("RES_TOK_1783");
            }
        }

        [NotNull]
        public static string RES_TOK_1784
        {
            get
            {
                return RC.GetStr("RES_TOK_1784");
            }
        }

        [NotNull]
        public static string RES_TOK_1785
        {
            get
            {
                return RC.GetStr("RES_TOK_1785");
            }
        }

        [NotNull]
        public static string RES_TOK_1786
        {
            get
            {
                return RC.GetStr("RES_TOK_1786");
            }
        }

        [NotNull]
        public static string RES_TOK_1787
        {
            get
            {
                return RC.GetStr("RES_TOK_1787");
            }
        }

        [NotNull]
        public static string RES_TOK_1788
        {
            get
            {
                return RC.GetStr("RES_TOK_1788");
            }
        }

        [NotNull]
        public static string RES_TOK_1789
        {
            get
            {
                return RC.GetStr("RES_TOK_1789");
            }
        }

        [NotNull]
        public static string RES_TOK_179
        {
            get
            {
                return RC.GetStr("RES_TOK_179");
            }
        }

        [NotNull]
        public static string RES_TOK_1790
        {
            get
            {
                return RC.GetStr("RES_TOK_1790");
            }
        }

        [NotNull]
        public static string RES_TOK_1791
        {
            get
            {
                return RC.GetStr("RES_TOK_1791");
            }
        }

        [NotNull]
        public static string RES_TOK_1792
        {
            get
            {
                return RC.GetStr("RES_TOK_1792");
            }
        }

        [NotNull]
        public static string RES_TOK_1793
        {
            get
            {
                return RC.GetStr("RES_TOK_1793");
            }
        }

        [NotNull]
        public static string RES_TOK_1794
        {
            get
            {
                return RC.GetStr("RES_TOK_1794");
            }
        }

        [NotNull]
        public static string RES_TOK_1795
        {
            get
            {
                return RC.GetStr("RES_TOK_1795");
            }
        }

        [NotNull]
        public static string RES_TOK_1796
        {
            get
            {
                return RC.GetStr("RES_TOK_1796");
            }
        }

        [NotNull]
        public static string RES_TOK_1797
        {
            get
            {
                return RC.GetStr("RES_TOK_1797");
            }
        }

        [NotNull]
        public static string RES_TOK_1798
        {
            get
            {
                return RC.GetStr("RES_TOK_1798");
            }
        }

        [NotNull]
        public static string RES_TOK_1799
        {
            get
            {
                return RC.GetStr("RES_TOK_1799");
            }
        }

        [NotNull]
        public static string RES_TOK_18
        {
            get
            {
                return RC.GetStr("RES_TOK_18");
            }
        }

        [NotNull]
        public static string RES_TOK_180
        {
            get
            {
                return RC.GetStr("RES_TOK_180");
            }
        }

        [NotNull]
        public static string RES_TOK_1800
        {
            get
            {
                return RC.GetStr("RES_TOK_1800");
            }
        }

        [NotNull]
        public static string RES_TOK_1801
        {
            get
            {
                return RC.GetStr("RES_TOK_1801");
            }
        }

        [NotNull]
        public static string RES_TOK_1802
        {
            get
            {
                return RC.GetStr("RES_TOK_1802");
            }
        }

        [NotNull]
        public static string RES_TOK_1803
        {
            get
            {
                return RC.GetStr("RES_TOK_1803");
            }
        }

        [NotNull]
        public static string RES_TOK_1804
        {
            get
            {
                return RC.GetStr("RES_TOK_1804");
            }
        }

        [NotNull]
        public static string RES_TOK_1805
        {
            get
            {
                return RC.GetStr("RES_TOK_1805");
            }
        }

        [NotNull]
        public static string RES_TOK_1806
        {
            get
            {
                return RC.GetStr("RES_TOK_1806");
            }
        }

        [NotNull]
        public static string RES_TOK_1807
        {
            get
            {
                return RC.GetStr("RES_TOK_1807");
            }
        }

        [NotNull]
        public static string RES_TOK_1808
        {
            get
            {
                return RC.GetStr("RES_TOK_1808");
            }
        }

        [NotNull]
        public static string RES_TOK_1809
        {
            get
            {
                return RC.GetStr("RES_TOK_1809");
            }
        }

        [NotNull]
        public static string RES_TOK_181
        {
            get
            {
                return RC.GetStr("RES_TOK_181");
            }
        }

        [NotNull]
        public static string RES_TOK_1810
        {
            get
            {
                return RC.GetStr("RES_TOK_1810");
            }
        }

        [NotNull]
        public static string RES_TOK_18100
        {
            get
            {
                return RC.GetStr("RES_TOK_18100");
            }
        }

        [NotNull]
        public static string RES_TOK_18101
        {
            get
            {
                return RC.GetStr("RES_TOK_18101");
            }
        }

        [NotNull]
        public static string RES_TOK_18102
        {
            get
            {
                return RC.GetStr("RES_TOK_18102");
            }
        }

        [NotNull]
        public static string RES_TOK_18103
        {
            get
            {
                return RC.GetStr("RES_TOK_18103");
            }
        }

        [NotNull]
        public static string RES_TOK_18104
        {
            get
            {
                return RC.GetStr("RES_TOK_18104");
            }
        }

        [NotNull]
        public static string RES_TOK_18105
        {
            get
            {
                return RC.GetStr("RES_TOK_18105");
            }
        }

        [NotNull]
        public static string RES_TOK_18106
        {
            get
            {
                return RC.GetStr("RES_TOK_18106");
            }
        }

        [NotNull]
        public static string RES_TOK_18107
        {
            get
            {
                return RC.GetStr("RES_TOK_18107");
            }
        }

        [NotNull]
        public static string RES_TOK_18108
        {
            get
            {
                return RC.GetStr("RES_TOK_18108");
            }
        }

        [NotNull]
        public static string RES_TOK_18109
        {
            get
            {
                return RC.GetStr("RES_TOK_18109");
            }
        }

        [NotNull]
        public static string RES_TOK_1811
        {
            get
            {
                return RC.GetStr("RES_TOK_1811");
            }
        }

        [NotNull]
        public static string RES_TOK_18110
        {
            get
            {
                return RC.GetStr("RES_TOK_18110");
            }
        }
    }
}
