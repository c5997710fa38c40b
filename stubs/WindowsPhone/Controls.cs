// Stand-in for Silverlight's controls on the phone: what the app's pages hold and call. They
// keep their values; nothing is laid out or drawn.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class ButtonBase : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        // A finger's tap.
        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }

    public class RowDefinition : DependencyObject
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class ProgressBar : Control
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public double Value { get; set; }
    }
}

namespace System.Windows.Documents
{
    // Only named by the pages' using directives; a namespace needs one type to exist.
    public class Run
    {
    }
}

namespace System.Windows.Ink
{
    // Only named by the pages' using directives; a namespace needs one type to exist.
    public class Stroke
    {
    }
}
