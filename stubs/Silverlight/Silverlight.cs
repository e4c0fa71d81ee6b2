// A plain stand-in for the Silverlight runtime, the host that NavFx was written for: it holds only
// the types and members that src/ calls, in Silverlight's own namespaces. It draws nothing and plays
// no real animation; Storyboard.Begin() jumps each animation to its end value at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }
    }

    public class DependencyObject
    {
    }

    public class UIElement : DependencyObject
    {
        public UIElement()
        {
            Opacity = 1;
        }

        public double Opacity { get; set; }

        /// <summary>
        /// This stub runs no layout pass, whereas Silverlight's UpdateLayout does.
        /// </summary>
        public void UpdateLayout()
        {
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public struct Duration
    {
        /// <summary>
        /// The time span is dropped here, so no Duration holds a length.
        /// </summary>
        public Duration(TimeSpan timeSpan)
        {
        }
    }

    public class AssemblyPart : DependencyObject
    {
        public Assembly Load(Stream assemblyStream)
        {
            using (MemoryStream bytes = new MemoryStream())
            {
                assemblyStream.CopyTo(bytes);
                return Assembly.Load(bytes.ToArray());
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
        protected UIElement Content { get; set; }
    }

    public abstract class Panel : UIElement
    {
        private readonly List<UIElement> children = new List<UIElement>();

        public List<UIElement> Children
        {
            get { return children; }
        }
    }

    public class Grid : Panel
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
        internal DependencyObject target;
        internal PropertyPath targetProperty;

        public Duration Duration { get; set; }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }

        public double? To { get; set; }
    }

    public class Storyboard : Timeline
    {
        private readonly List<Timeline> children = new List<Timeline>();

        public List<Timeline> Children
        {
            get { return children; }
        }

        public event EventHandler Completed;

        public static void SetTarget(Timeline element, DependencyObject value)
        {
            element.target = value;
        }

        public static void SetTargetProperty(Timeline element, PropertyPath path)
        {
            element.targetProperty = path;
        }

        public void Begin()
        {
            foreach (DoubleAnimation animation in children)
            {
                if (animation.target != null)
                    animation.target.GetType().GetProperty(animation.targetProperty.Path).SetValue(animation.target, animation.To);
            }
            // Completed is raised synchronously inside Begin in this stub. Silverlight raises it
            // only after the timeline has run its course.
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }

        /// <summary>
        /// This stub's Stop does nothing, whereas Silverlight's halts the storyboard.
        /// </summary>
        public void Stop()
        {
        }
    }
}

namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Shapes
{
    public class Shape
    {
    }
}
