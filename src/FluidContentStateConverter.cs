/*
 * Converts a tile's state into a fluid content control's state and back for data binding.
 * Maximized pairs with Large, Restored with Small and Minimized with Normal. Any value outside
 * those falls back to Small in one direction and Restored in the other.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Telerik.Windows.Controls;

namespace SilverlightApplication1
{
    public class FluidContentStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast directly, so a source that is not a TileViewItemState throws here
            // instead of reaching the default branch.
            switch ((TileViewItemState)value)
            {
                case TileViewItemState.Maximized:
                    return FluidContentControlState.Large;
                case TileViewItemState.Restored:
                    return FluidContentControlState.Small;
                case TileViewItemState.Minimized:
                    return FluidContentControlState.Normal;
                default:
                    return FluidContentControlState.Small;
            }
        }

        /// <summary>
        /// This mirrors Convert, so a two-way binding round-trips each of the three named states
        /// unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((FluidContentControlState)value)
            {
                case FluidContentControlState.Large:
                    return TileViewItemState.Maximized;
                case FluidContentControlState.Small:
                    return TileViewItemState.Restored;
                case FluidContentControlState.Normal:
                    return TileViewItemState.Minimized;
                default:
                    return TileViewItemState.Restored;
            }
        }
    }


}
