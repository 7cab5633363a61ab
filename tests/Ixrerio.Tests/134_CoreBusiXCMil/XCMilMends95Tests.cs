using System;
using System.IO;
using Core.Busi.VelmeRo;
using Core.Busi.XCMil;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Busi.XCMil's request config and the XactNet handshake answer (Core.Busi.VelmeRo).
    /// </summary>
    public class XCMilMends95Tests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "xcmil-mends95-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (System.IO.Directory.Exists(_root))
                System.IO.Directory.Delete(_root, true);
        }

        [Fact]
        public void RequestConfig_CountryWithoutDefaultLanguage_IsSavedAndLoadedAgain()
        {
            System.IO.Directory.CreateDirectory(_root);
            var config = new XCRequestConfig();
            config.AddConfig(CountryType.USA, "20260101120000", true, null);
            config.Save(_root);

            var loaded = new XCRequestConfig();
            loaded.Load(_root);
            Assert.Equal(CountryType.USA, Assert.Single(loaded.CountryConfigs).CountryType);
        }

        [Fact]
        public void RequestConfig_OfAnotherForm_StartsWithNoCountries()
        {
            System.IO.Directory.CreateDirectory(_root);
            File.WriteAllText(Path.Combine(_root, "Config.xml"), "<Other />");
            var config = new XCRequestConfig();
            config.Load(_root);
            Assert.Equal(0, config.Count);
        }

        [Fact]
        public void HandshakeAnswerToAnEmptyStamp_IsTheAnswerToZero()
        {
            Assert.Equal("000000000", VelmeRoUtils.ConvertStamp("", null));
        }
    }
}
