/*
 * Turns claim numbers into ECS project entries: it validates single claim numbers, picks the ECS
 * button caption, and loads project names from an Excel file into checked ECSItem view models.
 * LoadECSDataFromFileAsync reads the sheet, flattens and reformats the names with
 * GetECSProjectNamesFromDataArray, and validates every name concurrently through
 * ValidateProjectNameAsync. Each validation result arrives in a callback that, under one lock,
 * drops duplicates and rejected statuses and builds items with CreateECSDetailsFromProjName. The
 * caller's setBusy callback is set true before the load and false on both return paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.ViewModel;
using Jalterel.Core.Project;
using Core.Busi;
using Core.Sys;
using Core.Interface.ITables;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using ProjectType = Ixrerio.Data.ProjDoc.ProjectType;

namespace Ixrerio.MP.Proj.Presenter
{
    public static class ECSHelper
    {
        #region Public static methods

        public static ProjectTypeItem CreateNewECSProjectTypeItem() =>
            new ProjectTypeItem(ProjectType.Standard, RS.ESTIMATE_MULTI_ECS_DOWNLOAD);

        /// <summary>
        /// The claim number is stripped of its mask first, but the raw project text is what gets
        /// checked for inner spaces.
        /// </summary>
        public static bool ValidateECS(IXm8State state, ProjectTypeItem type, string project)
        {
            var claimNumber = StripProjectMask(state, type, project);

            return ClaimNumberMatchesECSPattern(type.Type, project, claimNumber);
        }

        public static string GetAppropriateECSButtonText(IXm8State state, string profileCode,
            string projectName)
            => DoesEstimateAlreadyExist(state, profileCode, projectName) ? RS.ADDITIONAL_ECS : RS.INSPECT_ECS;

        public static async Task<List<ViewModel.ECSItem>> LoadECSDataFromFileAsync(
            IXm8State state, 
            string profileCode,
            string filePath, 
            Action<bool> setBusy)
        {
            var localState = state;
            var localProfileCode = profileCode;
            setBusy?.Invoke(true);

            var newItems = new List<ViewModel.ECSItem>();
            string[][] data;
            // If the file cannot be read, busy is cleared and an empty list comes back, so callers
            // never see null.
            if (!ExcelUtils.ReadInExcelData(filePath, out data)) 
            {
                setBusy?.Invoke(false);

                return newItems;
            }

            var allNames = GetECSProjectNamesFromDataArray(localState, data);
            var errors = new List<string>();
            var duplicateCheck = new List<string>();

            // Names are validated concurrently, so the callbacks may run on other threads; the
            // lock guards duplicateCheck, errors and newItems, and items are appended in the order
            // the callbacks take the lock.
            await Task.WhenAll(from projName in allNames
                               select ValidateProjectNameAsync(localState, projName, localProfileCode, (status, error) =>
            {
              lock (duplicateCheck)
              {
                // Only the first callback for a name is kept; any later repeat goes to errors,
                // even when the first one was valid.
                if (duplicateCheck.Contains(projName))
                {
                    errors.Add(projName);

                    return;
                }
                duplicateCheck.Add(projName);

                switch (status)
                {
                    case ProjectNameStatusEnum.Empty:
                        return;

                    case ProjectNameStatusEnum.Invalid:
                    case ProjectNameStatusEnum.MaxLength:
                    case ProjectNameStatusEnum.Validating:
                        errors.Add(projName);

                        return;

                    // Any status not listed above counts as acceptable and yields an item that is
                    // checked by default.
                    default:
                        var item = CreateECSDetailsFromProjName(projName);

                        newItems.Add(item);

                        break;
                }
              }
            }));

            setBusy?.Invoke(false);

            return newItems;
        }

        public static ViewModel.ECSItem CreateECSDetailsFromProjName(string projName, bool checkedStatus = true)
        {
            // Hyphens are removed for the claim number, e.g. "12-345-678" gives "12345678", while
            // the original text is kept for display.
            var claimNumber = projName.Replace("-", string.Empty);
            var details = new ECSProjDetails
            {
                ClaimNumber = claimNumber,
                OriginalProjectName = projName
            };

            return new ViewModel.ECSItem(details, checkedStatus);
        }

        #endregion

        #region Private static methods

        private static bool ClaimNumberMatchesECSPattern(ProjectType type, string project, string claimNum)
        {
            var mask = project;
            // For Claim projects the last character is dropped before the space check, and an
            // empty project stays empty.
            if (type == ProjectType.Claim) mask = project.Length > 0 ? project.Substring(0, project.Length - 1) : string.Empty;

            // Valid only if the claim number is exactly 9 characters and the text, once trailing
            // blanks are trimmed, has no space; "123456789" passes, "1234 5678" fails.
            return (claimNum.Length == 9 && !mask.TrimEnd().Contains(" "));
        }

        /// <summary>
        /// Checks whether or not a given claimnumber exists
        /// </summary>
        /// <returns>
        /// True, if the claimnumber exists, otherwise False
        /// </returns>        
        private static bool DoesEstimateAlreadyExist(IXm8State state, string profileCode, string projectName)
            => state.Xm8Tables.Estimate.Exists(profileCode, projectName.Trim());

        /// <summary>
        /// Removes the mask character for display purposes
        /// </summary>
        /// <param name="maskedText">Masked text</param>
        /// <returns>Text without the mask</returns>
        private static string StripProjectMask(IXm8State state, ProjectTypeItem type, string maskedText)
        {
            // Stripping happens only for non-empty text when RemoveHyphenFromClaimNumber is
            // available; otherwise only trailing blanks are trimmed and null stays null.
            if (string.IsNullOrEmpty(maskedText) == false && ((ICoreState)state).IsAvailable(AvailableEnum.RemoveHyphenFromClaimNumber))
            {
                // Other types carry one trailing character that is cut first, so "123-456-789X"
                // becomes "123-456-789" and then "123456789".
                if (type.Description != RS.GLOBAL_ESTIMATE && type.Description != RS.GLOBAL_FEMA_FLOOD && type.Description != RS.ESTIMATE_MULTI_ECS_DOWNLOAD)
                    maskedText = maskedText.Substring(0, maskedText.Length - 1);

                maskedText = maskedText.Replace("-", string.Empty).TrimEnd();
            }

            return maskedText?.TrimEnd();
        }

        /// <summary>
        /// Each inner array is one column; null or empty cells are dropped, the rest are
        /// reformatted in place through the ref call and appended column by column, with duplicates
        /// kept.
        /// </summary>
        public static List<string> GetECSProjectNamesFromDataArray(IXm8State state, string[][] data)
        {
            var result = new List<string>();
            foreach (var column in data)
            {
                var cleanedColumn = column.Where(c => !c.IsNullOrEmpty()).ToList();
                for (var i = 0; i < cleanedColumn.Count; i++)
                {
                    var currentName = cleanedColumn[i];
                    ValidProjData.SetProjNameCurrentFormat(ref currentName, state);
                    cleanedColumn[i] = currentName;
                }
                result.AddRange(cleanedColumn);
            }

            return result;
        }

        private static async Task ValidateProjectNameAsync(
             IXm8State state, 
             string name, 
             string profileCode,
             Action<ProjectNameStatusEnum, string> onComplete)
        {
            var formattedProjectName = name;

            // An empty name reports Empty at once and starts no background work.
            if (string.IsNullOrEmpty(formattedProjectName))
            {
                SysAction.RunAction(onComplete, ProjectNameStatusEnum.Empty, RS.NEW_PROJECT_PROJECT_EMPTY);
                return;
            }

            // Validation is started on the thread pool; its callback passes only the status and
            // reason on to onComplete, ignoring the newProject argument.
            await Task.Run(() =>
            {
                ProjectNameValidation.ValidateProjectNameAsync(false, formattedProjectName, profileCode, state,
                    (status, newProject, reason) => SysAction.RunAction(onComplete, status, reason));
            });
        }       

        #endregion
    }
}
