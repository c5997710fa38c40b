/*
 * Drives the whole app through the stubbed phone. Each test starts App with Phone.Program.Start,
 * then taps buttons and lets time pass through Emulator. It then checks the shown page, the tiles
 * on Start, and the console text where the message box and sound lines land. The constructor runs
 * before each test: it points Console at a fresh writer and deletes every tile, because the tile
 * list is static and outlives each App. Find and Image read the page that the root frame shows at
 * the moment of the call, so they follow whatever navigation the test has just caused.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Kalambury;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Xunit;

// The phone's clock and Start screen are one for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kalambury.Tests
{
    // Each test starts the app as stubs/Phone does, and taps and waits as its user would.
    public class AppTests
    {
        /// <summary>
        /// Collects every console line this test's app writes, such as "(sound plays, ...)" and
        /// "[caption] text", so the assertions can search it.
        /// </summary>
        readonly StringWriter screen = new StringWriter();

        public AppTests()
        {
            Console.SetOut(screen);
            // ActiveTiles hands back a copy of the list, so deleting tiles while looping over it
            // does not disturb the loop.
            foreach (ShellTile tile in ShellTile.ActiveTiles)
                tile.Delete();
        }

        static T Find<T>(App app, string name)
        {
            // FindName looks in the names registered from the page's XAML; an unknown name gives
            // null, and a wrong T throws InvalidCastException.
            return (T)((PhoneApplicationPage)app.RootFrame.Content).FindName(name);
        }

        static string Image(App app, string button)
        {
            // Follows Background to ImageBrush, then BitmapImage, then UriSource; a button without
            // an image brush throws here.
            return ((BitmapImage)((ImageBrush)Find<HyperlinkButton>(app, button).Background).ImageSource).UriSource.OriginalString;
        }

        [Fact]
        public void StartShowsMainPageWithBothPins()
        {
            App app = Phone.Program.Start(null);

            Assert.IsType<MainPage>(Assert.IsType<PhoneApplicationFrame>(app.RootVisual).Content);
            Assert.Equal("Images/pin.png", Image(app, "pinPrzyslowia"));
            Assert.Equal("Images/pin.png", Image(app, "pinFilmy"));
        }

        [Theory]
        [InlineData("PrzyslowiaButton", "przyslowia.txt")]
        [InlineData("FilmyButton", "filmy.txt")]
        public void PhraseComesFromThePagesListAndTheMinuteEndsWithSoundAndMessage(string button, string list)
        {
            App app = Phone.Program.Start(null);
            Emulator.Tap(Find<HyperlinkButton>(app, button));
            string[] phrases = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, list));

            // Taps twice, so that a second, newly drawn phrase must also be a line of that list.
            for (int i = 0; i < 2; i++)
            {
                Emulator.Tap(Find<Button>(app, "GenerujHaslo"));
                Assert.Contains(Find<TextBlock>(app, "haslo").Text, phrases);
            }
            // Checks 59 seconds and then 1 more, so the end message must come no sooner than a
            // full minute after the last phrase.
            Emulator.Wait(TimeSpan.FromSeconds(59));
            Assert.DoesNotContain("Koniec czasu", screen.ToString());
            Emulator.Wait(TimeSpan.FromSeconds(1));

            // Dropping "\r" lets the check hold with either line ending; the sound line must come
            // directly before the message.
            Assert.Contains("(sound plays, 0.5 s)\n[Koniec czasu]\n", screen.ToString().Replace("\r", ""));
        }

        [Fact]
        public void NewPhraseStartsTheMinuteOver()
        {
            App app = Phone.Program.Start(null);
            Emulator.Tap(Find<HyperlinkButton>(app, "PrzyslowiaButton"));
            Emulator.Tap(Find<Button>(app, "GenerujHaslo"));
            Emulator.Wait(TimeSpan.FromSeconds(40));

            Emulator.Tap(Find<Button>(app, "GenerujHaslo"));
            // After 40 seconds, a new phrase must put the bar back at 0 and restart the minute: 40
            // + 59 seconds pass with no message.
            Assert.Equal(0, Find<ProgressBar>(app, "ProgressBar").Value);
            Emulator.Wait(TimeSpan.FromSeconds(59));
            Assert.DoesNotContain("Koniec czasu", screen.ToString());
            Emulator.Wait(TimeSpan.FromSeconds(1));
            Assert.Contains("Koniec czasu", screen.ToString());
        }

        [Theory]
        [InlineData("pinPrzyslowia", "/Przyslowia.xaml?how=start", "Kalambury - przysłowia", "Images/PrzyslowiaTile.png", "Images/PrzyslowiaBackTile.png")]
        [InlineData("pinFilmy", "/Filmy.xaml?how=start", "Kalambury - filmy", "Images/FilmyTile.png", "Images/FilmyBackTile.png")]
        public void PinMakesTileAndSecondTapRemovesIt(string pin, string address, string title, string front, string back)
        {
            App app = Phone.Program.Start(null);

            Emulator.Tap(Find<HyperlinkButton>(app, pin));
            // Single holds only because the constructor cleared every earlier tile.
            ShellTile tile = Assert.Single(ShellTile.ActiveTiles);
            var data = (StandardTileData)tile.Data;
            Assert.Equal(address, tile.NavigationUri.OriginalString);
            Assert.Equal((title, front, back), (data.Title, data.BackgroundImage.OriginalString, data.BackBackgroundImage.OriginalString));
            Assert.Equal("Images/remove.png", Image(app, pin));
            // A second App started in this process still sees the tile, so its page must show the
            // remove icon too; only the file name is checked.
            Assert.EndsWith("/remove.png", Image(Phone.Program.Start(null), pin));

            Emulator.Tap(Find<HyperlinkButton>(app, pin));
            Assert.Empty(ShellTile.ActiveTiles);
            Assert.Equal("Images/pin.png", Image(app, pin));
        }

        [Fact]
        public void TileAddressStartsTheAppAtItsPage()
        {
            App app = Phone.Program.Start("/Przyslowia.xaml?how=start");

            Assert.IsType<Przyslowia>(Assert.IsType<PhoneApplicationFrame>(app.RootVisual).Content);
        }
    }
}
