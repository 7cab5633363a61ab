/*
 * Holds the finished annotations in the order they were committed, draws them in that order and
 * removes them from the end for undo. Scaling moves every annotation about the centres of an old
 * and a new frame. The frames are either two explicit sizes, used when flattening, or a restored
 * AnnotationLayerContext and the current one after a size change. Store and Retrieve write the
 * list to a Bundle as a count plus, for each index, a type tag and the annotation's own data under
 * the same key prefix.
 */
using Android.Graphics;
using Android.OS;
using System;
using System.Collections.Generic;
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.Photos.Annotations
{
    public class AnnotationLayer : IBundleStorage
    {
        /// <summary>
        /// Order matters here: Draw paints later items over earlier ones, and Undo drops the last
        /// one.
        /// </summary>
        private readonly List<IAnnotationDrawable> _list = new List<IAnnotationDrawable>();
        /// <summary>
        /// Only Retrieve sets this field; until then ScaleOnContextChange does nothing.
        /// </summary>
        private AnnotationLayerContext _previousContext;
        private readonly AnnotationLayerContext _currentContext = new AnnotationLayerContext();

        public AnnotationLayerContext LayerContext
        {
            get
            {
                return _currentContext;
            }
        }

        public float CurrentToolSize { get; set; }

        public void Add(IAnnotationDrawable annotation)
        {
            _list.Add(annotation);
        }

        public void Draw(Canvas canvas)
        {
            foreach (var annotation in _list)
            {
                annotation.Draw(canvas);
            }
        }

        public bool Undo()
        {
            if (CanUndo())
            {
                _list.RemoveAt(_list.Count - 1);
                return true;
            }
            return false;
        }

        public bool CanUndo()
        {
            return _list.Count > 0;
        }

        public void Clear()
        {
            _list.Clear();
        }

        public void Scale(float fromWidth, float fromHeight, float toWidth, float toHeight)
        {
            // Example: flattening a 1000x2000 view to 4000x8000 gives a scale of 4 on both axes,
            // with the origin moving from (500,1000) to (2000,4000).
            float scaleX = toWidth / fromWidth;
            float scaleY = toHeight / fromHeight;
            float oldXOrigin = fromWidth / 2f;
            float oldYOrigin = fromHeight / 2f;
            float newXOrigin = toWidth / 2f;
            float newYOrigin = toHeight / 2f;
            foreach (var annotation in _list)
            {
                annotation.Scale(scaleX, scaleY, oldXOrigin, oldYOrigin, newXOrigin, newYOrigin);
            }
        }

        public void ScaleOnContextChange()
        {
            if (_previousContext == null)
            {
                return;
            }

            // The ratios come from the displayed photo rectangles, so a displayed width growing
            // from 720 to 1280 scales x by about 1.78. The origins are the two view centres.
            float scaleX = _currentContext.GetXScaleFromDisplayedImage(_previousContext);
            float scaleY = _currentContext.GetYScaleFromDisplayedImage(_previousContext);
            float oldXOrigin = _previousContext.ImageViewWidth / 2f;
            float oldYOrigin = _previousContext.ImageViewHeight / 2f;
            float newXOrigin = _currentContext.ImageViewWidth / 2f;
            float newYOrigin = _currentContext.ImageViewHeight / 2f;
            foreach (var annotation in _list)
            {
                annotation.Scale(scaleX, scaleY, oldXOrigin, oldYOrigin, newXOrigin, newYOrigin);
            }
        }

        public void Store(Bundle bundle, string uniqueId)
        {
            _currentContext.Store(bundle, uniqueId + "AnnotationLayerContext");
            bundle.PutFloat(uniqueId + "CurrentToolSize", CurrentToolSize);
            bundle.PutInt(uniqueId + "AnnotationCount", _list.Count);
            // The counter save always equals i, and Retrieve reads back using i, so the keys line
            // up.
            int save = 0;
            for (int i = 0; i < _list.Count; i++)
            {
                // The tag depends on an exact type match, so any other type gets no tag, and
                // Retrieve then skips that entry even though the count includes it.
                if (_list[i].GetType() == typeof(FreeformAnnotation))
                {
                    bundle.PutString(uniqueId + save, "freeform");
                }
                else if (_list[i].GetType() == typeof(ArrowAnnotation))
                {
                    bundle.PutString(uniqueId + save, "arrow");
                }
                else if (_list[i].GetType() == typeof(RectangleAnnotation))
                {
                    bundle.PutString(uniqueId + save, "rectangle");
                }
                else if (_list[i].GetType() == typeof(TextAnnotation))
                {
                    bundle.PutString(uniqueId + save, "text");
                }

                (_list[i] as IBundleStorage)?.Store(bundle, uniqueId + save);
                save++;
            }
        }

        public void Retrieve(Bundle bundle, string uniqueId)
        {
            // Clearing first means restored annotations replace any existing ones rather than
            // being appended.
            _list.Clear();
            // The saved context becomes the previous one, so the next size change can rescale from
            // the old layout to the new one.
            _previousContext = new AnnotationLayerContext();
            _previousContext.Retrieve(bundle, uniqueId + "AnnotationLayerContext");
            CurrentToolSize = bundle.GetFloat(uniqueId + "CurrentToolSize");
            var count = bundle.GetInt(uniqueId + "AnnotationCount");
            for (int i = 0; i < count; i++)
            {
                IAnnotationDrawable annotation = null;

                var type = bundle.GetString(uniqueId + i);
                switch (type)
                {
                    case "freeform":
                        annotation = new FreeformAnnotation();
                        break;
                    case "arrow":
                        annotation = new ArrowAnnotation();
                        break;
                    case "rectangle":
                        annotation = new RectangleAnnotation();
                        break;
                    case "text":
                        annotation = new TextAnnotation();
                        break;
                }

                (annotation as IBundleStorage)?.Retrieve(bundle, uniqueId + i);
                // An unknown or missing tag leaves annotation null, so that entry is dropped and
                // the list can end up shorter than the stored count.
                if (annotation != null)
                {
                    _list.Add(annotation);
                }
            }
        }
    }
}
