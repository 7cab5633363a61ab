/*
 * Bindable roof face that holds its ids, display name, tooltips, gathered notes, a Valbenix items
 * action and an observable list of the images on that face. Views can bind to ImagesList and
 * ValbenixItemsAction. The remaining properties are plain values set at construction or later.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Sketch.Interface;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// One roof face with its images. Only ValbenixItemsAction raises change notifications.
    /// </summary>
    public class ImageInspectionRoofFace : INotifyPropertyChanged
    {
        /// <summary>
        /// Public field behind ValbenixItemsAction. Writing it directly skips the notification.
        /// </summary>
        public Sketch.Interface.RoofFaceValbenixItemsAction _valbenixItemsAction;
        /// <summary>
        /// Id and FaceId are set only by the full constructor. The parameterless constructor leaves
        /// them at 0, and they cannot be changed afterwards.
        /// </summary>
        public int Id { get; }
        public int FaceId { get; }
        public string DisplayName { get; set; }

        public Sketch.Interface.RoofFaceValbenixItemsAction ValbenixItemsAction
        {
            get { return _valbenixItemsAction; }
            set
            {
                _valbenixItemsAction = value;
                this.OnPropertyChanged("ValbenixItemsAction");
            }
        }

        public string ThresholdToolTip { get; set; }
        public string ValbenixItemsActionToolTip { get; set; }

        /// <summary>
        /// Automatically gathered notes
        /// </summary>
        public string AutoNotes { get; set; }

        /// <summary>
        /// Both constructors create the list. It has no setter, so callers fill it in place and
        /// views follow it through collection-change events.
        /// </summary>
        public ObservableCollection<ImageInspectionImageData> ImagesList { get; }

        public ImageInspectionRoofFace()
        {
            this.ImagesList = new ObservableCollection<ImageInspectionImageData>();
        }

        public ImageInspectionRoofFace(int id, int faceId, string displayName, string thresholdToolTip, RoofFaceValbenixItemsAction action, string actionTooltip, string notes)
        {
            Id = id;
            FaceId = faceId;
            DisplayName = displayName;
            ThresholdToolTip = thresholdToolTip;
            // Going through the property raises a ValbenixItemsAction notification during
            // construction, when the event has no subscribers yet.
            ValbenixItemsAction = action;
            ValbenixItemsActionToolTip = actionTooltip;
            AutoNotes = notes;
            ImagesList = new ObservableCollection<ImageInspectionImageData>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so a subclass can extend notification. Handlers are invoked on the calling
        /// thread with no dispatcher marshalling.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
