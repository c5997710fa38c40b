// The stand-in's own handle for the phone's part (stubs/Phone and the tests): what a finger and
// the passing of time do on the phone. The app's code does not call it.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Phone
{
    public static class Emulator
    {
        public static void Tap(ButtonBase button)
        {
            Run(button.OnClick);
        }

        public static void Wait(TimeSpan time)
        {
            Run(() => CompositionTarget.Advance(time));
        }

        // An exception out of the app reaches Application.UnhandledException; unless a handler
        // marks it Handled, it goes on and ends the app.
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception) when (!Application.Current.OnUnhandledException(exception))
            {
                throw;
            }
        }
    }
}
