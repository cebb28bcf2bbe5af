// Stand-in for the controls library of namespace Telerik.Windows.Controls: tile view and fluid content.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
    }
}

namespace Telerik.Windows.Controls
{
    public enum TileViewItemState { Restored, Maximized, Minimized }

    public enum FluidContentControlState { Small, Normal, Large }

    public enum ContentChangeMode { Manual }

    public static class ChildrenExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this UIElement element) => element.Descendants().OfType<T>();
    }

    public class RadTileView : ItemsControl
    {
        public event EventHandler<RadRoutedEventArgs> TileStateChanged;

        IEnumerable<RadTileViewItem> Tiles => Items.OfType<RadTileViewItem>();

        public object MaximizedItem
        {
            get => Tiles.FirstOrDefault(t => t.TileState == TileViewItemState.Maximized);
            set
            {
                foreach (RadTileViewItem tile in Tiles.Where(t => value == null || t == value))
                {
                    tile.TileState = value == null ? TileViewItemState.Restored : TileViewItemState.Maximized;
                }
            }
        }

        // A maximized tile minimizes the others; a tile restored beside a maximized one restores them all.
        internal void Changed(RadTileViewItem tile)
        {
            bool restoreAll = tile.TileState == TileViewItemState.Restored && MaximizedItem != null;
            foreach (RadTileViewItem other in Tiles.Where(t => t != tile && (restoreAll || tile.TileState == TileViewItemState.Maximized)))
            {
                other.TileState = restoreAll ? TileViewItemState.Restored : TileViewItemState.Minimized;
            }
            TileStateChanged?.Invoke(this, new RadRoutedEventArgs { OriginalSource = tile });
        }
    }

    public class RadTileViewItem : HeaderedContentControl
    {
        public TileViewItemState TileState
        {
            get;
            set
            {
                if (field != value)
                {
                    field = value;
                    (Parent as RadTileView)?.Changed(this);
                }
            }
        }

        internal override string Text => GetType().Name + Quote(Header) + " " + TileState + Quote(Shown);
    }

    public class RadFluidContentControl : ContentControl
    {
        public object SmallContent { get; set; }
        public object LargeContent { get; set; }
        public FluidContentControlState State { get; set; } = FluidContentControlState.Normal;
        /// <summary>
        /// Stored and never read, so content switches only when State is set; in Telerik's control
        /// the Automatic mode sets State from the available size.
        /// </summary>
        public ContentChangeMode ContentChangeMode { get; set; }

        internal override object Shown => new[] { SmallContent, Content, LargeContent }[(int)State];
        internal override string Text => GetType().Name + " " + State + Quote(Shown);
    }
}
