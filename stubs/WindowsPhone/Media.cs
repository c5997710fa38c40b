// Stand-in for Silverlight's media on the phone: brushes and images keep their addresses, and the
// phone's clock, which moves only when the phone's part lets time pass, runs the storyboards.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;

namespace System.Windows.Media
{
    public class Brush : DependencyObject
    {
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
    }

    public class ImageSource : DependencyObject
    {
    }

    public static class CompositionTarget
    {
        static readonly TimeSpan Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        public static event EventHandler Rendering;

        internal static TimeSpan Now { get; private set; }

        internal static readonly List<Storyboard> Running = new List<Storyboard>();

        internal static void Reset()
        {
            Rendering = null;
            Running.Clear();
        }

        // Lets time pass, a frame at a time.
        internal static void Advance(TimeSpan time)
        {
            for (TimeSpan end = Now + time; Now < end;)
            {
                Now += TimeSpan.FromTicks(Math.Min(Frame.Ticks, (end - Now).Ticks));
                foreach (Storyboard storyboard in Running.ToList())
                    storyboard.Tick();
                Rendering?.Invoke(null, EventArgs.Empty);
            }
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
        public TimeSpan Duration { get; set; }

        internal string TargetName;

        internal string TargetProperty;
    }

    public class DoubleAnimation : Timeline
    {
        public double From { get; set; }

        public double To { get; set; }
    }

    public class Storyboard : Timeline
    {
        TimeSpan begun;

        public List<Timeline> Children { get; } = new List<Timeline>();

        public event EventHandler Completed;

        public static void SetTargetName(Timeline element, string name)
        {
            element.TargetName = name;
        }

        public static void SetTargetProperty(Timeline element, string path)
        {
            element.TargetProperty = path;
        }

        // Starts the animations from their beginning, also while they run.
        public void Begin()
        {
            begun = CompositionTarget.Now;
            if (!CompositionTarget.Running.Contains(this))
                CompositionTarget.Running.Add(this);
            Tick();
        }

        // Moves each target's property to where its animation stands now; Completed follows once
        // every animation has run its Duration.
        internal void Tick()
        {
            TimeSpan elapsed = CompositionTarget.Now - begun;
            bool done = true;
            foreach (DoubleAnimation animation in Children)
            {
                object target = NameScope[animation.TargetName];
                double progress = Math.Min(1, elapsed / animation.Duration);
                target.GetType().GetProperty(animation.TargetProperty)
                    .SetValue(target, animation.From + (animation.To - animation.From) * progress);
                done &= progress >= 1;
            }
            if (done)
            {
                CompositionTarget.Running.Remove(this);
                Completed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
