/*
 * Loads estimate data for a project preview through a chain of asynchronous calls. The public
 * entry point first makes sure the shared state uses the requested profile, switching it if
 * needed. It then fetches the estimate data and the sketch options, builds a sketch document over
 * the estimate, and only then hands the estimate to the caller's callback. The state passed to the
 * constructor is used for every step, so a profile switch made here also changes that shared
 * state.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using global::Sketch.CoreInterface;


namespace Ixrerio.MP.Proj.Model.App {
    public class OnlineProjectPreviewModel: IProjectPreviewModel, IModel {
        public OnlineProjectPreviewModel([NotNull]IXm8State state) {
            XState=state;
        }

        [NotNull]
        private IXm8State XState { get; set; }

        public void GetEstimateDataAsync([NotNull] string projectUserCode, [NotNull] string profile,
            [NotNull] string projectCode, [NotNull] EstimateDataRetrieved onComplete) {
            // With no profile or project code there is nothing to look up, so the callback runs at
            // once with a null estimate and the caller's arguments echoed back.
            if(string.IsNullOrEmpty(profile) || string.IsNullOrEmpty(projectCode)) {
                onComplete(null, projectUserCode, profile, projectCode);
                return;
            }
            if(XState.ProfileCode==profile) {
                OnProfileIsCorrect(projectUserCode, profile, projectCode, onComplete);
            } else {
                // The profile must match before the estimate lookup. When the switch reports a
                // non-empty error, the method returns without calling onComplete, so the caller
                // gets no answer at all.
                XState.ChangeProfileAsync(profile, error => {
                    if(!string.IsNullOrEmpty(error)) //something went wrong
                        return;
                    OnProfileIsCorrect(projectUserCode, profile, projectCode, onComplete);
                });
            }
        }

        private void OnProfileIsCorrect([NotNull] string projectUserCode, [NotNull] string profile,
            [NotNull] string projectCode, [NotNull] EstimateDataRetrieved onComplete) {
            // The lookup's result and reason are not examined; the sketch options are fetched next
            // and both values are passed on together.
            EstData.SelectEstDataAsync(XState, profile, projectCode, (result, estData, reason) => {
                                                                         XState.GetSketchOptionsAsync(options=> {
                                                                             OnSketchAndEstDocRetrieved(projectUserCode,
                                                                                 profile, projectCode, options, estData, onComplete);
                                                                         });
            });
        }

        private void OnSketchAndEstDocRetrieved([NotNull] string projectUserCode, [NotNull] string profile,
            [NotNull] string projectCode, [NotNull] Dictionary<string, object> sketchOpts, [NotNull] EstData estData,
            [NotNull] EstimateDataRetrieved onComplete) {
            var args=new StateVariables {
                ProfileCode=XState.ProfileCode,
                UserPrefs=sketchOpts
                // Translator and CoreState: 286's StateVariables (the one built) holds neither.
            };

            // External references are removed before a new sketch document is attached.
            estData.RemoveAllExternalReferences();

            // The sketch document is built from the current profile and the sketch options just
            // retrieved.
            estData.SketchDocument=Hook.GetDocModule().CreateAppDocument(args, estData.SketchHost);
            // The sketch document opens from the DOM's bytes, as EstData itself does.
            byte[] domBytes;
            estData.GetDOM().Write(out domBytes, false, true);
            estData.SketchDocument.OpenDocument(domBytes);
            onComplete(estData, projectUserCode, profile, projectCode);
        }

        public string GetUserCode() {
            return XState.UserCode;
        }

        /// <summary>
        /// Either of the two view permissions is enough.
        /// </summary>
        public bool UserCanViewAnyEstimate() {
            return XState.IsAvailable(AvailableEnum.InspectorView)||XState.IsAvailable(AvailableEnum.AdjusterView);
        }
    }
}
