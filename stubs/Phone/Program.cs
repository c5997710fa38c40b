// Stand-in for the phone: creates the app as the phone does, starts it at the manifest's
// DefaultTask page or at the address given (as a pinned tile does), then reads the user's
// commands from standard input, one a line, and prints the screen after each:
//   tap NAME      taps the element of that x:Name on the shown page
//   wait SECONDS  lets time pass
//   back          the hardware Back key; on the first page the app ends
//   tile N        taps the Nth tile on Start: the app starts anew at its address
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Kalambury;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                App app = Start(args.Length > 0 ? args[0] : null);
                PrintScreen(app);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    Console.WriteLine("> " + line);
                    string[] command = line.Trim().Split(' ', 2);
                    var tiles = ShellTile.ActiveTiles.ToList();
                    var page = app.RootFrame.Content as PhoneApplicationPage;
                    if (command[0] == "tap" && command.Length == 2 && page?.FindName(command[1]) is ButtonBase button)
                        Emulator.Tap(button);
                    else if (command[0] == "wait" && command.Length == 2 && double.TryParse(command[1], CultureInfo.InvariantCulture, out double seconds))
                        Emulator.Wait(TimeSpan.FromSeconds(seconds));
                    else if (command[0] == "tile" && command.Length == 2 && int.TryParse(command[1], out int n) && n >= 1 && n <= tiles.Count)
                        app = Start(tiles[n - 1].NavigationUri.OriginalString);
                    else if (command[0] == "back")
                    {
                        try
                        {
                            app.RootFrame.GoBack();
                        }
                        catch (InvalidOperationException)
                        {
                            Console.WriteLine("(the app ends)");
                            return 0;
                        }
                    }
                    else
                    {
                        Console.Error.WriteLine("no such command or element here: " + line);
                        continue;
                    }
                    if (!tiles.SequenceEqual(ShellTile.ActiveTiles))
                        PrintStart();
                    PrintScreen(app);
                }
                return 0;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("The app ended on an unhandled exception: " + exception);
                return 1;
            }
        }

        // Creates the app and navigates its frame, as the phone starts it.
        public static App Start(string address)
        {
            if (address == null)
            {
                string manifest = Path.Combine(AppContext.BaseDirectory, "WMAppManifest.xml");
                var task = XDocument.Load(manifest).Descendants().First(e => e.Name.LocalName == "DefaultTask");
                address = "/" + (string)task.Attribute("NavigationPage");
            }
            var app = new App();
            Emulator.Run(() => app.RootFrame.Navigate(new Uri(address, UriKind.Relative)));
            return app;
        }

        static void PrintStart()
        {
            Console.WriteLine("=== Start ===");
            var tiles = ShellTile.ActiveTiles.ToList();
            if (tiles.Count == 0)
                Console.WriteLine("(no tiles)");
            for (int i = 0; i < tiles.Count; i++)
            {
                var data = (StandardTileData)tiles[i].Data;
                Console.WriteLine($"{i + 1}. {data.Title} -> {tiles[i].NavigationUri} ({data.BackgroundImage}, back {data.BackBackgroundImage})");
            }
        }

        static void PrintScreen(App app)
        {
            if (app.RootVisual == null)
            {
                Console.WriteLine("=== (splash screen) ===");
                return;
            }
            Console.WriteLine("=== " + app.RootFrame.Content?.GetType().Name + " ===");
            Print(app.RootFrame.Content);
        }

        static void Print(object element)
        {
            switch (element)
            {
                case TextBlock text when !string.IsNullOrEmpty(text.Text):
                    Console.WriteLine(text.Text);
                    break;
                case ProgressBar bar:
                    Console.WriteLine($"[{bar.Name}] {bar.Value.ToString("0.##", CultureInfo.InvariantCulture)} of {bar.Maximum}");
                    break;
                case ButtonBase button:
                    var image = ((button.Background as ImageBrush)?.ImageSource as BitmapImage)?.UriSource;
                    Console.WriteLine($"[{button.Name}] {button.Content}" + (image == null ? "" : $"({image})"));
                    break;
                case Panel panel:
                    foreach (var child in panel.Children)
                        Print(child);
                    break;
                case ContentControl control:
                    Print(control.Content);
                    break;
            }
        }
    }
}
