/*
 * Validates TLS server certificates through a callback with the shape of .NET's
 * RemoteCertificateValidationCallback, and adds public-key pinning for hosts whose name contains
 * one of three listed domain strings. The host application must assign two static Func<bool> hooks
 * before the first call, or PinPublicKey throws. Together with IsCertificatePinningOverridden,
 * these hooks decide whether a matching host is pinned or only checked for ordinary policy errors.
 * When pinning applies, a key from the presented chain must contain one of the hard-coded moduli,
 * and there must be no policy errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


namespace Shared.Networking.Config
{
    public class CertificatePinningValidator
    {
        private const string SecureHypertextTransferProtocol = "https";

        /// <summary>
        /// Hex-encoded key moduli, compared as substrings of the output of
        /// X509Certificate.GetPublicKeyString. These first two are accepted whenever pinning runs,
        /// whatever the chain length.
        /// </summary>
        private const string Jalterel_DigiCertIntermediatePublicKeyModulus  =
            "B6E02FC22406C86D045FD7EF0A6406B27D22266516AE42409BCEDC9F9F76073EC330558719B94F940E5A941F5556B4C2022AAFD098EE0B40D7C4D03B72C8149EEF90B111A9AED2C8B8433AD90B0BD5D595F540AFC81DED4D9C5F57B786506899F58ADAD2C7051FA897C9DCA4B182842DC6ADA59CC71982A6850F5E44582A378FFD35F10B0827325AF5BB8B9EA4BD51D027E2DD3B4233A30528C4BB28CC9AAC2B230D78C67BE65E71B74A3E08FB81B71616A19D23124DE5D79208AC75A49CBACD17B21E4435657F532539D11C0A9A631B199274680A37C2C25248CB395AA2B6E15DC1DDA020B821A293266F144A2141C7ED6D9BF2482FF303F5A26892532F5EE3";

        private const string Seldatra_ThawteIntermediatePublicKeyModulus      =
            "C639E098F8557AD0B46FFA336D825DCCE054035B0CA20E3BD37D1C00FF8FDB700D50DF20AD71022FC3610C417817547DB4BD3063499FENSALIX7691D1AEE561A9E5C6DC16A35B36B869E7C83B3A98E0ACEBA7B0DB0DD8113AFA4DBD78C608E9BB580616D01E7B06A290EF45B9DF21C462534B09FCC5E3647CA556A43D8BE2F14DDFA14D8317A294AE9A138CA4806033365A244E9EA134E2C06290F249D2C03CACEE25243B242119E8EF920CACB021D5CBA0C4E7A71B81286486F3C3564E8DC21C238699010289ADB2A9D3C38E02EA9C4898363C102FCB8CAA3F2B3AF94C82F88170703BC6DCBEEFFB982CDE994BB56AD7F17F95585539FE5E8FA8D976607CE6FENSALIX56D";

        /// <summary>
        /// The five moduli from here down join the accepted set only when the chain has no
        /// elements. In that case the leaf certificate's own key is checked against all seven.
        /// </summary>
        private const string G0Prod_ThawtePublicKeyModulus              =
            "F272EE8A2998C5DC91163C8769490B58D8D3531ED58B4E065FC5661B894B3CDC263B1EECCBE93179FFB89BB87E9CDB1497668DEE353CC6DD278C0C3FABF8E55797B702CE78247408D979E062CB3AD0A010F06ED0F24712C27AADE008819A161EE2DE60ADCC0E20C85E1635AFFED1229AB3A180A9A979E2CE619C6C0EC7A0F3936310C1E58B6A6161ED582CD99E814801E2C0E3E006E0C122745FFECC3AB6C08904C064A7E123176E9F729FC930AA0F266189F4D8798BC19D7590C713CE2D989A51359A1C21727D63493BFBA541CE608F0BF8681B47970DCD19672B8C5A765083DE9909F92778FBD7AA7FFD8836389F4C15D16343BDCA358D122DB97E37EE49E3";

        private const string G0Beta_ThawtePublicKeyModulus              =
            "DC048BA221617A70990BDCB044D80FFF5941C03D6DDDF86E1F2887289184377940765387FCB5E590CE104A919B972F20293B1491D11A3C50593B31FA7FEFAB543593D3F9B0789E5E22619684459A03522755BD289C82E0D2DCB98364E244DD40B6D612180C08AE5FB01CD41431992EF20BD9A146CEDC4E9D64763D06F502D305371FFBF22101246D58D0B057EB52073943FF2DF03F7FCAC18604C66FE1B766F4B183122FA6AB90E473038DCDF239024A093A55EFBBFB734E97F40B7A3844B757F8CFF845E3629E911B634CD873DCBEE616803EF387B0F61CA3B330B888F43381DE9D16CA7B015EA948F910F07B6689DC62505B9D77FD4C2244657AACB9596EED";

        private const string G1Prod_ThawtePublicKeyModulus              =
            "A19A8E8CD3B9FF81E4AB5FD259E283B5C93655E0E72B4925BA1BD8D00145037C08775627C8F5BC0D52EC9BC22C6B719ED7A0C22B03973D75B278D8BF3B22872A1CC06C41AF3E86F3837DD8ECB121D74813A53DC95DC5504AF5C27A1805A257BA225DFB27E92F98DE9A758F72D52410207A515449242C3BC7CC99FE6BB44AD46D737142E85E4DD311E1ECF39B1D534CEE77B868F6E469ABDB1501446BF322C4B826D88011A18D82E79FBF137DA8EFC69A5D164010DC046CE1696F7E54E6324A21EDF945E9EA958549CCE7F91902D3385DB61AFA67D6C421B5B0FF4152C1E9376160491D79EAAE059FE44C5D86A17D88834CB97762A31161887C6779FBADDC7787";

        private const string G1Beta_ThawtePublicKeyModulus              =
            "C3E831904D168552E29B5C2CD832B7973BCD88ECF96AE17D6AB5066CE991874975006ECE134B7A818091962371E375AA9740083FFFA8D3C3BF5664EB185B15E79B759F8D44BC2BB116C174DA4C8FFBFA3E28DCE85AFE36C53DEDA51B8524389870774735E0142B109CF37DEAD27F2A401DE24AEE19C2C652352BEC4D6B96A1B067C210897A19A8BB2A1DB114E123140AED368C9CC9EAB7F1DA050C416C4DBFC68E5365CB9E3141A8163668BCDF4DC5EC7071606493E21C0B2CC65C0E06F84D9453EEDF7034CE78A283A9F7487C943029F488AA6EC1C83D80277BB4D79CFFFE965B99A72E7DB114FF0148E4ACD7165017D8C16AEBD2750200877F2FB7DAFB72E9";

        private const string G2_ThawtePublicKeyModulus                 =
            "EA82BC1F2B976CB1E72C3F3A9C6A15233760631A471977C6654D32163C8608D2B7B61D9A56CAF807BED52CDDDD13878D78FFA7ED086CA895B861B577FE5A56CCB2DF61EF97F7F62F1C29A95189F779B7A45FDC85F19C40C8C184B0FE3930FA943F6F9D066C91F5F937BA4B043D2F078C66BB45DF0A85E17338603C20C1FD65FEC278A0A8C2322CD14B6956144B0088657D73B7F1358E4AE1F33ABB0EB58A3E3C95846E64F6176349089625D5F2F3BF8607296A17D2275F6A5A165D7F55ED55B79F64A198407D83B697D280CDD439E89FBF928809310943F79EEB01BF0F280584F41CE76D7EE533FD4D76599EB63E40EDA901CCF50215E3589E201CC382627835";




        /// <summary>
        /// Both hooks are read during a call and must be non-null. Because they are functions, they
        /// are evaluated again on each validation, so a change in what they return takes effect on
        /// the next call.
        /// </summary>
        public static Func<bool> IsCertificatePinningEnabled { get; set; }
        public static Func<bool> IsHTTPSProxyEnabled { get; set; }
        public static bool IsCertificatePinningOverridden { get; set; }
        /// <summary>
        /// Reset to false at the start of each call that gets past the hook check. It is set true
        /// by the null or empty input check and by any rejection on the pinning path, including one
        /// caused there by sslPolicyErrors. Rejections on the other paths leave it false.
        /// </summary>
        public static bool CertificatePinningFailed { get; private set; }

        public static bool PinPublicKey(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (CertificatePinningValidator.IsCertificatePinningEnabled == null || CertificatePinningValidator.IsHTTPSProxyEnabled == null)
            {
                throw new NotImplementedException("IsCertificatePinningEnabled and IsHTTPSProxyEnabled callbacks both need to be set inorder to use the CertificatePinningValidator");
            }

            CertificatePinningFailed = false;

            // && binds tighter than ||. So a null certificate is rejected here only when pinning
            // is enabled, while a null chain, a null sender or an empty sender string is rejected
            // whatever the settings.
            if (certificate == null && CertificatePinningValidator.IsCertificatePinningEnabled() ||
               chain == null ||
               sender == null || (sender is string && string.IsNullOrEmpty(sender as string)))
            {
                CertificatePinningFailed = true;
                return false;
            }

            // A string sender is treated as a host name or URI. Any other sender is read as a
            // WebRequest, and the host of its RequestUri is used.
            var host = sender is string ? CertificatePinningValidator.MakeAbsoluteUri(sender as string).Host : (sender as WebRequest).RequestUri.Host;
            // Matching is by substring, so any host containing one of these strings, such as a
            // subdomain, takes the pinning branch. Every other host falls through to the plain
            // policy check at the end.
            if (host.Contains("estimating-suite.example") ||
                host.Contains("parent-group.example")    ||
                host.Contains("vendor-software.example"))
            {
                // Pinning is skipped when it is overridden, when it is disabled, or when an HTTPS
                // proxy is on. In those cases sslPolicyErrors alone decides.
                if (CertificatePinningValidator.IsCertificatePinningOverridden == true ||
                    CertificatePinningValidator.IsCertificatePinningEnabled() == false ||
                    CertificatePinningValidator.IsHTTPSProxyEnabled() == true)
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                }
                else
                {
                    string publicKey = String.Empty;
                    var validPublicKeys = new List<string>();
                    validPublicKeys.Add(CertificatePinningValidator.Jalterel_DigiCertIntermediatePublicKeyModulus);
                    validPublicKeys.Add(CertificatePinningValidator.Seldatra_ThawteIntermediatePublicKeyModulus);

                    // Chooses which key to compare. With zero or one chain element the leaf
                    // certificate's key is used. With two or more, the key of element 1, the
                    // certificate right after the leaf, is used instead.
                    if (chain.ChainElements.Count <= 1)
                    {
                        publicKey = certificate.GetPublicKeyString();
                        if (chain.ChainElements.Count == 0)
                        {
                            validPublicKeys.Add(CertificatePinningValidator.G0Beta_ThawtePublicKeyModulus);
                            validPublicKeys.Add(CertificatePinningValidator.G0Prod_ThawtePublicKeyModulus);
                            validPublicKeys.Add(CertificatePinningValidator.G1Beta_ThawtePublicKeyModulus);
                            validPublicKeys.Add(CertificatePinningValidator.G1Prod_ThawtePublicKeyModulus);
                            validPublicKeys.Add(CertificatePinningValidator.G2_ThawtePublicKeyModulus);
                        }
                    }
                    else
                    {
                        var certificate2 = chain.ChainElements[1].Certificate;
                        publicKey = certificate2.GetPublicKeyString();
                    }

                    // The chosen key must contain one of the accepted moduli and the platform must
                    // report no policy errors. A matching pin does not override a chain or name
                    // error.
                    if (sslPolicyErrors == SslPolicyErrors.None && validPublicKeys.Any(modulus => publicKey.Contains(modulus)))
                    {
                        return true;
                    }
                    else
                    {
                        CertificatePinningFailed = true;
                        return false;
                    }
                }
            }

            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Turns a sender string into a Uri so its Host can be read. A bare name such as "host1" is
        /// not a well-formed absolute URI, so it becomes an https Uri whose Host is "host1". A full
        /// absolute URI is parsed as given.
        /// </summary>
        private static Uri MakeAbsoluteUri(string uri)
        {
            if (!Uri.IsWellFormedUriString(uri, UriKind.Absolute))
            {
                var b = new UriBuilder();
                b.Scheme = SecureHypertextTransferProtocol;
                b.Host = uri;
                return b.Uri;
            }
            return new Uri(uri);
        }
    }
}
