/*
 * Builds an XCMIL package with one department in a fresh temporary folder and writes its header
 * file. The header is read back through the path constructor, and the test checks the country, the
 * instance id and the lookup of department index paths. A second case clears the recipients before
 * writing and expects the reader to throw.
 */
using System;
using System.IO;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class XCMILSmartObjectTests
    {
        /// <summary>
        /// Compared as is after the header round trip.
        /// </summary>
        private const string Instance = "20240101000042";

        // Writes an XCMIL package the way XactContents builds one: a department index attached as
        // "<name>.001", the catalog as "<name>.000" and the header.
        private static XCMILSmartObject WritePackage(string dir, string indexContent)
        {
            var package = new XCMILSmartObject(Instance, CountryType.USA);
            File.WriteAllText(Path.Combine(dir, XCMILSmartObject.XCMIL_NAME + ".001"), indexContent);
            package.Files.Add(new AttachedFile(XCMILSmartObject.FormulateZipFileName("DRY"), "ZIP", "001", false, false));
            package.DepartmentsDoc.Add(new XCMILUpdateDepartmentDoc("DRY", "Drywall", false, false, false, indexContent.Length, "", ""));
            return package;
        }

        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "xcmil-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void PackageReadFromItsHeaderGivesCountryInstanceAndDepartmentIndexPath()
        {
            var dir = NewDir();
            // CreateHeaderFile writes the header into dir; the path constructor below reads it
            // back from HEADER_NAME.
            WritePackage(dir, "lucene index").CreateHeaderFile(dir);

            var received = new XCMILSmartObject(Path.Combine(dir, XCMILSmartObject.HEADER_NAME));

            Assert.Equal(CountryType.USA, received.Country);
            Assert.Equal(Instance, received.InstanceID);
            // The catalog is taken off the attachments; the department's path is its attachment.
            Assert.Null(received.Files[XCMILSmartObject.CATALOG_EXTENSION]);
            // The department was added as "DRY", so a lowercase lookup must still find its index
            // file.
            var path = received.GetPathForDepartment("dry");
            Assert.Equal("lucene index", File.ReadAllText(path));
            Assert.Null(received.GetPathForDepartment("PNT"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HeaderWithoutTheXCMILRecipientIsRefused()
        {
            var dir = NewDir();
            // With no recipients the written header lacks the XactContents recipient tag that the
            // reader requires.
            var package = WritePackage(dir, "x");
            package.Recipients.Clear();
            package.CreateHeaderFile(dir);

            var e = Assert.Throws<XCMILSmartObjectException>(() => new XCMILSmartObject(Path.Combine(dir, XCMILSmartObject.HEADER_NAME)));
            Assert.Equal("No XactContents recipient tag", e.ErrorMessage);
            Directory.Delete(dir, true);
        }
    }
}
