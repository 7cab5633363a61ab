/*
 * Checks four behaviours of project business code. Salvage on empty ProjExtendedPriceData is zero
 * even with null arguments. GeneralDataProvider turns a faulted schedule load into a callback with
 * null. Copying QuickLookupGrps and QuickLookupSalv gives totals independent of the original.
 * Dim.GetVariableSubroomNumber reads the number that follows the sketch part of a variable name.
 * FailingGlobalData supplies the faulted task, and its other members throw NotSupportedException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Rules;
using Xunit;

namespace Ixrerio.Tests
{
    public class BusiMendsTests
    {
        [Fact]
        public void SalvageOfPriceDataWithNothingComputedIsZero()
        {
            var data = new ProjExtendedPriceData();

            Assert.Equal(0.0, data.GetSalvage(null, SalvageType.Insured));
            Assert.Equal(0.0, data.GetSalvageTotal(null));
        }

        [Fact]
        public void NfipScheduleCallbackRunsWithNullWhenTheLoadFails()
        {
            var provider = new GeneralDataProvider(new FailingGlobalData(), null, null, null, null, null, null);
            // The callback may run on another thread, so the test waits on an event. The 10 second
            // limit makes a callback that never fires fail the test instead of hanging it.
            var called = new ManualResetEventSlim();
            INfipSchedulesDoc received = null;

            provider.GetNfipSchedulesDocAsync(doc => { received = doc; called.Set(); });

            Assert.True(called.Wait(TimeSpan.FromSeconds(10)));
            Assert.Null(received);
        }

        [Fact]
        public void CopiedQuickLookupsKeepTheirOwnTotals()
        {
            var grps = new QuickLookupGrps();
            // Traced: the original total of 100 for key 7 stays 100 while the copy becomes 100 +
            // 50 = 150. Salvage 40 stays on the original while the copy removes key 3 and drops to
            // 0. Values are compared to 9 decimal places.
            grps.SetTotal(7, 100.0);
            var grpsCopy = new QuickLookupGrps(grps);
            grpsCopy.IncreaseTotal(7, 50.0);

            var salv = new QuickLookupSalv();
            salv.AddSalvage(3, 40.0);
            var salvCopy = new QuickLookupSalv(salv);
            salvCopy.RemoveSalvage(3);

            Assert.Equal(100.0, grps.GetTotal(7), 9);
            Assert.Equal(150.0, grpsCopy.GetTotal(7), 9);
            Assert.Equal(40.0, salv.Total, 9);
            Assert.Equal(0.0, salvCopy.Total, 9);
        }

        [Fact]
        public void SubroomNumberIsReadAfterTheSketchPart()
        {
            // "Wall.SQ12" yields true and 12.
            Assert.True(Dim.GetVariableSubroomNumber("Wall.SQ12", out int subroom));
            Assert.Equal(12, subroom);
        }

        private sealed class FailingGlobalData : IGlobalDataProvider
        {
            public Task<INfipSchedulesDoc> GetNfipSchedulesDocAsync()
            {
                // SetException leaves the task already faulted with InvalidOperationException, so
                // awaiting it throws at once.
                var failed = new TaskCompletionSource<INfipSchedulesDoc>();
                failed.SetException(new InvalidOperationException("load failed"));
                return failed.Task;
            }

            public Task<string> GetCultureCodeAsync() => throw new NotSupportedException();
            public Task<ITranslator> GetTranslatorAsync() => throw new NotSupportedException();
            public Task<ISignatureDoc> GetSignatureDocAsync() => throw new NotSupportedException();
            public Task<IQrRulesDoc> GetQrRulesDocAsync() => throw new NotSupportedException();
            public Task<IPostalTimeZonesDoc> GetPostalTimeZonesAsync() => throw new NotSupportedException();
            public Task<string> GetJobNotSoldReasonAsync(string cultureCode, string profileCompanyCode, int reasonId) => throw new NotSupportedException();
        }
    }
}
