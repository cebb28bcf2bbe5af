using System;
using System.IO;
using System.Windows;
using Telerik.Windows.Controls;
using Xunit;

namespace SilverlightApplication1.Tests
{
    // Each test starts the app as the host does, with the user's actions as input.
    public class AppTests
    {
        const string Tile = "RadTileViewItem \"Item 1\" Restored\n        RadFluidContentControl ";
        const string Image = Tile + "Small\n          Image Images/bananas.png\n";

        static string[] Pages(string actions)
        {
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(actions));
            Console.SetOut(output);
            Application.Main();
            // Every printout of the page starts with "MainPage", so index 0 holds output before
            // the first print, 1 the page after startup, and each later index the page after one
            // action.
            return output.ToString().Split("MainPage\n");
        }

        [Fact]
        public void StartShowsThePage()
        {
            Assert.Equal("  Grid\n    Button \"Change small content\"\n    RadTileView\n      " + Tile + "Normal \"Normal\"\n", Pages("")[1]);
        }

        [Fact]
        public void TileStateDrivesFluidContent()
        {
            string[] pages = Pages("tile Item 1 Maximized\ntile Item 1 Minimized\ntile Item 1 Restored\n");
            Assert.Contains("Large \"Large\"", pages[2]);
            Assert.Contains("Normal \"Normal\"", pages[3]);
            Assert.Contains(Tile + "Small \"Small\"", pages[4]);
        }

        [Fact]
        public void ChangeSmallContentOnRestoredTileShowsAtNextRestore()
        {
            string[] pages = Pages("click Change small content\ntile Item 1 Maximized\ntile Item 1 Restored\n");
            // pages[2] is after the click; the restored tile still shows Normal until the next
            // restore, which is pages[4].
            Assert.Contains(Tile + "Normal \"Normal\"", pages[2]);
            Assert.Contains(Image, pages[4]);
        }

        [Fact]
        public void ChangeSmallContentOnMinimizedTileRestoresIt()
        {
            // Index 2 follows the minimize and index 3 the click.
            Assert.Contains(Image, Pages("tile Item 1 Minimized\nclick Change small content\n")[3]);
        }

        [Fact]
        public void ConverterMapsBothWaysWithFallbacks()
        {
            FluidContentStateConverter converter = new FluidContentStateConverter();
            object[] tiles = [TileViewItemState.Restored, TileViewItemState.Maximized, TileViewItemState.Minimized, (TileViewItemState)9];
            object[] fluids = [FluidContentControlState.Small, FluidContentControlState.Large, FluidContentControlState.Normal, (FluidContentControlState)9];
            for (int i = 0; i < tiles.Length; i++)
            {
                // For i = 3 the undefined value 9 expects index 0: Small one way, Restored the
                // other.
                Assert.Equal(fluids[i % 3], converter.Convert(tiles[i], null, null, null));
                Assert.Equal(tiles[i % 3], converter.ConvertBack(fluids[i], null, null, null));
            }
        }

        [Fact]
        public void EscapingErrorIsReportedToThePage()
        {
            // The dispatcher queue is static, so this runs in the startup Run of Main, before the
            // first print, which is why the script line is in pages[0].
            Deployment.Current.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("a\\b \"c\"\r\nd"));
            string[] pages = Pages("tile Item 1 Maximized\n");
            // Expects backslashes doubled, double quotes turned to single, and CR LF written as a
            // literal \n.
            Assert.StartsWith("page script: throw new Error(\"Unhandled Error in Silverlight Application a\\\\b 'c'\\nd   at ", pages[0]);
            Assert.Contains("Large \"Large\"", pages[2]);
        }
    }
}
