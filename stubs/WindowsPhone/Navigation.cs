// Stand-in for the phone's navigation: the frame finds the page that an address's XAML file
// names, shows it and keeps a back stack.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }

        public object Content { get; }

        public Uri Uri { get; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<NavigationEventArgs> backStack = new Stack<NavigationEventArgs>();
        NavigationEventArgs current;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // The address keeps its query, such as ?how=start.
        public bool Navigate(Uri source)
        {
            // Unlike Silverlight, where navigation is asynchronous and Navigated comes after
            // Navigate has returned, this stub creates the page, shows it and raises Navigated
            // before returning.
            Assembly app = Application.Current.GetType().Assembly;
            using (Stream xaml = app.GetManifestResourceStream(source.OriginalString.Split('?')[0].TrimStart('/')))
            {
                if (xaml == null)
                {
                    var failed = new NavigationFailedEventArgs(source, new ArgumentException("No page at " + source));
                    NavigationFailed?.Invoke(this, failed);
                    if (!failed.Handled)
                        throw failed.Exception;
                    return false;
                }
                var page = (PhoneApplicationPage)app.GetType(XamlLoader.ClassOf(xaml)).GetConstructor(Type.EmptyTypes)
                    .Invoke(BindingFlags.DoNotWrapExceptions, null, null, null);
                page.NavigationService = new NavigationService(this);
                if (current != null)
                    backStack.Push(current);
                Show(new NavigationEventArgs(page, source));
                return true;
            }
        }

        public void GoBack()
        {
            if (backStack.Count == 0)
                throw new InvalidOperationException("There is no page to go back to.");
            Show(backStack.Pop());
        }

        void Show(NavigationEventArgs e)
        {
            current = e;
            Content = e.Content;
            Navigated?.Invoke(this, e);
        }
    }
}
