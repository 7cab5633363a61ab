/*
 * Exposes an attachments form control to the UI: a command that sends the images-window request
 * through the estimate's messenger with the model's folder, the model's image count, and an icon.
 * The form view model raises the ImageCount change after the image browser closes.
 */
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Drawing;
using Core.Sys.Windows;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;
using System.Windows.Media;
using Jalterel.Core.Project.CustomForms.Json;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlAttachmentsViewModel : JsonControlBaseViewModel
    {
        private readonly JsonControlAttachmentsModel _attachmentsModel;
        /// <summary>
        /// Copied from the model once at construction, so the command does not see a later change
        /// to the model's FolderId.
        /// </summary>
        private readonly string _folderId;

        public JsonControlAttachmentsViewModel([NotNull] JsonControlAttachmentsModel model, JsonGroupViewModel parentGroup, EstData estData)
            :base(model, parentGroup, estData)
        {
            _attachmentsModel = model;
            _folderId = model.FolderId;
        }

        public RelayCommand OpenImagesWindowCommand
        {
            get
            {
                // A new command is built on every read of this property. Each run sends a
                // DisplayImagesWindowMessage carrying the folder ID.
                return new RelayCommand(() =>
                {
                    var message = new DisplayImagesWindowMessage { DefaultFolderId = _folderId };
                    EstimateMessenger.GetMessenger(_estData).Send(message);
                });
            }
        }

        public int ImageCount
        {
            get { return _attachmentsModel.ImageCount; }
        }

        public ImageSource ImagesIcon
        {
            get
            {
                // The resource is read and decoded into a new image on every get.
                var image = RC.GetImageResource("_16.Images.png");
                return XImage.GetBitmapImageFromByteArray(image);
            }
        }

        /// <summary>
        /// Empty override, so ValidateAnswerCommand on this control neither validates the model nor
        /// raises RequiredAlertApplies.
        /// </summary>
        protected override void ValidateAnswer()
        { }
    }
}
