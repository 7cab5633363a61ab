/*
 * Writes report images as files in a per-report temp folder and hands back their file URIs. Create
 * builds the folder, clearing any earlier one with the same name. It returns a
 * FailedWebResourceFactory when a name is null or the folder can't be made. MakeImageResource then
 * writes each image into that folder.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources
{
    using System;
    using System.IO;
    using Core.Sys;
    using Core.Sys.Functional;
    using Ixrerio.Busi.Windows.Files;

    public class FileSystemResourceFactory : IWebResourceFactory
    {
        private readonly string _resourcesRoot;

        private FileSystemResourceFactory(string resourcePath)
        {
            this._resourcesRoot = resourcePath;
        }

        public Option<string> ResourcesRoot => Option<string>.Some(this._resourcesRoot);

        public ImageResource MakeImageResource(string imageName, byte[] image)
        {
            try
            {
                // Path and write errors are caught below, logged and turned into the failed image,
                // so one bad image doesn't stop the report.
                string resourceName = this.ToValidFilename(imageName);
                string resourceFile = Path.Combine(this._resourcesRoot, resourceName)
                    .Map(NamesFiles.Uniqueify);
                File.WriteAllBytes(resourceFile, image);
                return new ImageResource { Src = new Uri(resourceFile) };
            }
            catch (Exception e)
            {
                Logging.LogException(e);
                return ImageResource.FailedImageResource;
            }
        }

        public static IWebResourceFactory Create(string estimateName, string reportName)
        {
            if (estimateName == null)
            {
                Logging.LogNullArgument(nameof(Create), nameof(estimateName));
                return new FailedWebResourceFactory();
            }

            if (reportName == null)
            {
                Logging.LogNullArgument(nameof(Create), nameof(reportName));
                return new FailedWebResourceFactory();
            }

            Result<string> resourcesRootResult = MakeWorkingDirectory(estimateName, reportName);

            if (resourcesRootResult.IsSuccess)
            {
                return new FileSystemResourceFactory(resourcesRootResult.Value);
            }

            return new FailedWebResourceFactory();
        }

        private string ToValidFilename(string input)
        {
            char[] invalidPathChars = System.IO.Path.GetInvalidFileNameChars();
            // Invalid characters split the name, runs of them collapse to one underscore, and
            // leading or trailing ones vanish; for example, /a/b//c becomes a_b_c.
            var result = String.Join("_", input.Split(invalidPathChars, StringSplitOptions.RemoveEmptyEntries));
            return result;
        }

        private static Result<string> MakeWorkingDirectory(string estimateName, string reportName)
        {
            // Every space is stripped from the folder name; the temp path itself is kept as is.
            string resourcesDir = System.IO.Path
                .Combine(
                System.IO.Path.GetTempPath(),
                $"{estimateName}.Reports.{reportName}".Replace(" ", ""));

            try
            {
                // An existing folder is deleted with all its contents first, so rerunning a report
                // for the same estimate starts empty. For example, estimate Job 12 with report
                // Full Report maps to Job12.Reports.FullReport.
                if (Directory.Exists(resourcesDir))
                {
                    Directory.Delete(resourcesDir, true);
                }

                Directory.CreateDirectory(resourcesDir);

                return resourcesDir.ToResult();
            }
            catch (Exception e)
            {
                Logging.LogException(e);
                // Any failure here makes Create return a FailedWebResourceFactory.
                return Result<string>.Fail();
            }
        }
    }
}
