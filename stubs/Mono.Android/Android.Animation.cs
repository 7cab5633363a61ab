// A plain stand-in of the Android API (Mono.Android's Android.Animation and Android.Views.Animations namespaces) for
// running the app's own code under Mono: there is no frame clock, so an animation started ends at once (its listeners
// hear start and end, an animator's update listeners hear its last value).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject { }

    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();
        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;
        public virtual long Duration { get; set; } = 300;
        public virtual long StartDelay { get; set; }
        public bool IsRunning { get; private set; }
        public bool IsStarted { get; private set; }
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        /// <summary>
        /// The interpolator is ignored here, unlike Android, where it shapes the animated fraction.
        /// </summary>
        public virtual void SetInterpolator(ITimeInterpolator value) { }
        public void AddListener(IAnimatorListener listener) => listeners.Add(listener);
        public void RemoveListener(IAnimatorListener listener) => listeners.Remove(listener);
        public void RemoveAllListeners() => listeners.Clear();
        protected virtual void Run() { }
        public virtual void Start()
        {
            IsStarted = IsRunning = true;
            foreach (var l in listeners.ToArray()) l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Run();
            // Start ends the animation at once, with its listeners hearing start and then end,
            // unlike Android, where an animator runs over its Duration on frame callbacks and ends
            // later.
            End();
        }
        public virtual void End()
        {
            if (!IsRunning) return;
            IsStarted = IsRunning = false;
            foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Cancel()
        {
            if (!IsRunning) return;
            foreach (var l in listeners.ToArray()) l.OnAnimationCancel(this);
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            End();
        }
        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    public class ValueAnimator : Animator
    {
        readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();
        float[] floats = new float[0];
        int[] ints = new int[0];
        public event EventHandler<AnimatorUpdateEventArgs> Update;
        public Java.Lang.Object AnimatedValue { get; private set; }
        public float AnimatedFraction { get; private set; }
        public ValueAnimatorRepeatMode RepeatMode { get; set; }
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { floats = values };
        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { ints = values };
        public void SetFloatValues(params float[] values) => floats = values;
        public void SetIntValues(params int[] values) => ints = values;
        public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        public void AddUpdateListener(IAnimatorUpdateListener listener) => updateListeners.Add(listener);
        public void RemoveAllUpdateListeners() => updateListeners.Clear();
        public void RemoveUpdateListener(IAnimatorUpdateListener listener) => updateListeners.Remove(listener);
        protected override void Run()
        {
            AnimatedFraction = 1;
            // Only the fraction 1 and the last given value are reported, and a float animator's
            // value is a Java.Lang.Double here, where Android's ofFloat gives a Float.
            AnimatedValue = floats.Length > 0 ? new Java.Lang.Double(floats[floats.Length - 1]) : ints.Length > 0 ? new Java.Lang.Integer(ints[ints.Length - 1]) : null;
            foreach (var l in updateListeners.ToArray()) l.OnAnimationUpdate(this);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }
        public interface IAnimatorUpdateListener : IJavaObject { void OnAnimationUpdate(ValueAnimator animation); }
        public class AnimatorUpdateEventArgs : EventArgs { public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; } public ValueAnimator Animation { get; } }
    }

    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public sealed class ObjectAnimator : ValueAnimator
    {
        /// <summary>
        /// The target and property name are ignored in this stub, unlike Android, where the
        /// animator sets that property on the target for each frame.
        /// </summary>
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) { var a = new ObjectAnimator(); a.SetFloatValues(values); return a; }
        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) { var a = new ObjectAnimator(); a.SetIntValues(values); return a; }
        /// <summary>Animates colour values (as OfInt; the values are ARGB ints).</summary>
        public static ObjectAnimator OfArgb(Java.Lang.Object target, string propertyName, params int[] values) => OfInt(target, propertyName, values);
        public new ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }
    }

    public sealed class AnimatorSet : Animator
    {
        readonly List<Animator> items = new List<Animator>();
        public void PlayTogether(params Animator[] items) => this.items.AddRange(items);
        public Builder Play(Animator anim) { items.Add(anim); return new Builder(this); }
        public new AnimatorSet SetDuration(long duration) { Duration = duration; return this; }
        /// <summary>
        /// Each added animator starts in list order, one after another; the Builder calls below
        /// only add to the list, so With, Before and After give no ordering as they do on Android.
        /// </summary>
        protected override void Run() { foreach (var a in items) a.Start(); }
        public sealed class Builder : Java.Lang.Object
        {
            readonly AnimatorSet set;
            internal Builder(AnimatorSet set) { this.set = set; }
            public Builder With(Animator anim) { set.items.Add(anim); return this; }
            public Builder Before(Animator anim) { set.items.Add(anim); return this; }
            public Builder After(Animator anim) { set.items.Add(anim); return this; }
        }
    }
    public class LayoutTransition : Java.Lang.Object { }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator { }
    public class AccelerateInterpolator : Java.Lang.Object, IInterpolator { public AccelerateInterpolator() { } public AccelerateInterpolator(float factor) { } }
    public class DecelerateInterpolator : Java.Lang.Object, IInterpolator { public DecelerateInterpolator() { } public DecelerateInterpolator(float factor) { } }
    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator { }
    public class OvershootInterpolator : Java.Lang.Object, IInterpolator { public OvershootInterpolator() { } public OvershootInterpolator(float tension) { } }

    public enum Dimension { Absolute = 0, RelativeToSelf = 1 }

    public enum ContentZorder { Normal = 0, Top = 1, Bottom = -1 }

    public abstract class Animation : Java.Lang.Object
    {
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        IAnimationListener listener;
        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }
        public bool FillBefore { get; set; }
        public bool FillEnabled { get; set; }
        public RepeatMode RepeatMode { get; set; }
        public IInterpolator Interpolator { get; set; }
        public virtual ContentZorder ZAdjustment { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }
        public void SetAnimationListener(IAnimationListener listener) => this.listener = listener;
        public void Reset() { HasStarted = HasEnded = false; }
        /// <summary>
        /// Cancel only marks the animation ended and calls no listener, unlike Android, where
        /// canceling a started animation reports its end.
        /// </summary>
        public void Cancel() => HasEnded = true;
        public void Start() => Run();
        /// <summary>Runs at once: start, then end.</summary>
        internal void Run()
        {
            HasStarted = true;
            listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }
        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }
        public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }

    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
    }
    public class AlphaAnimation : Animation { public AlphaAnimation(float fromAlpha, float toAlpha) { } }
    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) { }
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }
    public class AnimationSet : Animation
    {
        readonly List<Animation> animations = new List<Animation>();
        public AnimationSet(bool shareInterpolator) { }
    }
    public static class AnimationUtils
    {
        /// <summary>
        /// The resource id is ignored, and an alpha animation from 1 to 1 is returned instead of
        /// the animation Android inflates from that resource.
        /// </summary>
        public static Animation LoadAnimation(Android.Content.Context context, int id) => new AlphaAnimation(1, 1);
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum ShowSoftInputFlags { None = 0, Implicit = 1, Forced = 2 }

    /// <summary>There is no soft keyboard: showing and hiding it only answer.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
        public bool ShowSoftInput(View view, ShowFlags flags) => true;
        public bool ShowSoftInput(View view, ShowSoftInputFlags flags) => true;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
        public bool IsActive => false;
    }
}
