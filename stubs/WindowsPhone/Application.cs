// Stand-in for Silverlight's System.Windows on the phone: the members that the app calls, with
// the element base that the XAML loader fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public Application()
        {
            // A new app is a new process on the phone: nothing of the last one runs on.
            Current = this;
            CompositionTarget.Reset();
        }

        // Reads a file of the app's package, the folder beside its assembly.
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string folder = Path.GetDirectoryName(Current.GetType().Assembly.Location);
            string path = Path.Combine(folder, uriResource.OriginalString);
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }

        // Fills component from the XAML embedded at "/Assembly;component/NAME.xaml".
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (Stream xaml = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                XamlLoader.Load(component, xaml);
            }
        }

        // Answers whether a handler marked the exception Handled.
        internal bool OnUnhandledException(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs(exception);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public enum MessageBoxButton
    {
        OK
    }

    public enum MessageBoxResult
    {
        OK
    }

    public static class MessageBox
    {
        // The screen is standard output; the user answers OK.
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine(("[" + caption + "] " + messageBoxText).TrimEnd());
            return MessageBoxResult.OK;
        }
    }

    public class DependencyObject
    {
        // The names of the XAML file this object was loaded from.
        internal Dictionary<string, object> NameScope = new Dictionary<string, object>();
    }

    public class UIElement : DependencyObject
    {
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public object FindName(string name)
        {
            return NameScope.TryGetValue(name, out object element) ? element : null;
        }
    }
}
