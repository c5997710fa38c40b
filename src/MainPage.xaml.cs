/*
 * Home page that navigates to the two game pages and pins or unpins a Start tile for each of them.
 * A tile counts as present when any active tile's navigation URI contains the page's file name.
 * Each pin button's image brush is swapped between a pin icon and a remove icon to show that
 * state. The constructor sets the icon on load, and each click handler toggles the tile and the
 * icon together.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Kalambury
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
         // The pin buttons' Background must be an ImageBrush in the XAML, or this cast throws.
         // When a tile already exists, the brush's image is replaced so the button shows the
         // remove icon.
         if (ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("Przyslowia.xaml")) != null) {
                ImageBrush brush = (ImageBrush)pinPrzyslowia.Background;
                brush.ImageSource = new BitmapImage(new Uri("images/remove.png",
                    UriKind.Relative));
                pinPrzyslowia.Background = brush;
            }
            if (ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("Filmy.xaml")) != null)
            {
                ImageBrush brush = (ImageBrush)pinFilmy.Background;
                brush.ImageSource = new BitmapImage(new Uri("images/remove.png",
                    UriKind.Relative));
                pinFilmy.Background = brush;
            }
            
        }
        private void PrzyslowiaButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Przyslowia.xaml", UriKind.Relative));
        }

        private void FilmyButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Filmy.xaml", UriKind.Relative));
        }

        private void pinPrzyslowia_click(object sender, RoutedEventArgs e)
        {
            // The substring test matches the tiles created below, since
            // "/Przyslowia.xaml?how=start" contains "Przyslowia.xaml".
            ShellTile oldTile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().
                Contains("Przyslowia.xaml"));

            if (oldTile == null)
            {

                // A Count of 0 shows no number badge on the tile. Setting both front and back
                // images makes the tile flip between them.
                StandardTileData TileData = new StandardTileData
                {
                    BackBackgroundImage = new Uri("Images/PrzyslowiaBackTile.png", UriKind.Relative),
                    BackgroundImage = new Uri("Images/PrzyslowiaTile.png", UriKind.Relative),
                    Count = 0,
                    Title = "Kalambury - przysłowia"
                };

                ImageBrush brush = (ImageBrush)pinPrzyslowia.Background;
                brush.ImageSource = new BitmapImage(new Uri("Images/remove.png",
                    UriKind.Relative));
                pinPrzyslowia.Background = brush;

                // The icon is switched before this call; creating a secondary tile takes the user
                // to the Start screen.
                ShellTile.Create(new Uri("/Przyslowia.xaml?how=start", UriKind.Relative), TileData);
            } else {
                // Deleting removes the tile from Start, and the button returns to the pin icon so
                // the next click pins again.
                oldTile.Delete();
                ImageBrush brush = (ImageBrush)pinPrzyslowia.Background;
                brush.ImageSource = new BitmapImage(new Uri("Images/pin.png",
                    UriKind.Relative));
                pinPrzyslowia.Background = brush;
            }
        }
        /// <summary>
        /// Follows the same toggle as the Przyslowia handler, with the Filmy tile images, title and
        /// navigation URI.
        /// </summary>
        private void pinFilmy_click(object sender, RoutedEventArgs e)
        {
            ShellTile oldTile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("Filmy.xaml"));

            if (oldTile == null)
            {

                StandardTileData TileData = new StandardTileData
                {
                    BackgroundImage = new Uri("Images/FilmyTile.png", UriKind.Relative),
                    BackBackgroundImage = new Uri("Images/FilmyBackTile.png", UriKind.Relative),
                    Count = 0,
                    Title = "Kalambury - filmy"
                };

                ImageBrush brush = (ImageBrush)pinFilmy.Background;
                brush.ImageSource = new BitmapImage(new Uri("Images/remove.png",
                    UriKind.Relative));
                pinFilmy.Background = brush;


                ShellTile.Create(new Uri("/Filmy.xaml?how=start", UriKind.Relative), TileData);
            } else {
                oldTile.Delete();
                ImageBrush brush = (ImageBrush)pinFilmy.Background;
                brush.ImageSource = new BitmapImage(new Uri("Images/pin.png",
                    UriKind.Relative));
                pinFilmy.Background = brush;
            }
        }
    }
}
