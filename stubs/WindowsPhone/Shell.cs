// Stand-in for Microsoft.Phone.Shell: the app's service and its events, and the phone's Start
// screen, whose tiles last as long as the phone (this process).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        /// <summary>
        /// Nothing here raises these four events, unlike the phone, which raises Launching when the
        /// app starts anew.
        /// </summary>
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public abstract class ShellTileData
    {
    }

    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }

        public Uri BackBackgroundImage { get; set; }

        public int? Count { get; set; }

        public string Title { get; set; }
    }

    public class ShellTile
    {
        static readonly List<ShellTile> tiles = new List<ShellTile>();

        ShellTile(Uri navigationUri, ShellTileData data)
        {
            NavigationUri = navigationUri;
            Data = data;
        }

        /// <summary>
        /// Lists only the created tiles; the phone's list always begins with the app's own tile.
        /// </summary>
        public static IEnumerable<ShellTile> ActiveTiles => tiles.ToList();

        public Uri NavigationUri { get; }

        // The stand-in's own: what the Start screen shows of the tile.
        public ShellTileData Data { get; }

        public static void Create(Uri navigationUri, ShellTileData initialData)
        {
            if (tiles.Any(t => t.NavigationUri == navigationUri))
                throw new InvalidOperationException("A tile with this address is on Start already.");
            tiles.Add(new ShellTile(navigationUri, initialData));
        }

        public void Delete()
        {
            tiles.Remove(this);
        }
    }
}
