/*
 * Hosts a tile view whose items contain fluid content controls and keeps each control's size state
 * in step with its tile. A button click replaces the first tile's small content with an image
 * loaded from a relative path, and restores that tile if it is minimized. The tile-state handler
 * sets the fluid control to Large, Small or Normal for a maximized, restored or minimized tile,
 * the same pairing the converter uses.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }
        void Button_Click(object sender, RoutedEventArgs e)
        {
            Image newSmallContent = new Image();
            newSmallContent.Source = (ImageSource)new ImageSourceConverter().ConvertFromString("Images/bananas.png");

            // Items[0] is read with as, so the first item must itself be a RadTileViewItem
            // container rather than a plain data object.
            RadTileViewItem tvItem = this.myTileView.Items[0] as RadTileViewItem;
            if (tvItem.TileState == TileViewItemState.Minimized)
            {
                // need to keep maximized tileview maximized on anything but animated change of state...
                object maxItem = this.myTileView.MaximizedItem;
                tvItem.ChildrenOfType<RadFluidContentControl>().FirstOrDefault().SmallContent = newSmallContent;
                tvItem.TileState = TileViewItemState.Restored;
                this.myTileView.MaximizedItem = maxItem;
            }
            else
            {
                tvItem.ChildrenOfType<RadFluidContentControl>().FirstOrDefault().SmallContent = newSmallContent;
            }
        }
        private void myTileView_TileStateChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // OriginalSource is used because this routed event can come from any tile, not from
            // the tile view itself.
            RadTileViewItem tvItem = e.OriginalSource as RadTileViewItem;
            if (tvItem != null)
            {
                RadFluidContentControl fluidControl = tvItem.ChildrenOfType<RadFluidContentControl>().FirstOrDefault();
                if (fluidControl != null)
                {
                    switch (tvItem.TileState)
                    {
                        case TileViewItemState.Maximized:
                            fluidControl.State = FluidContentControlState.Large;
                            break;
                        case TileViewItemState.Restored:
                            fluidControl.State = FluidContentControlState.Small;
                            break;
                        case TileViewItemState.Minimized:
                            fluidControl.State = FluidContentControlState.Normal;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void myTileView_Loaded(object sender, RoutedEventArgs e)
        {

        }


    }
}
