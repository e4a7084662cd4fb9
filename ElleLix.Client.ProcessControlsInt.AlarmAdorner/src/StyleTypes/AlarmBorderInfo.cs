/*
 * Builds a fixed table of thirteen border styles whose positions must follow the AlarmBorderType
 * enum order, because the enum values are used as indexes into it. Each entry holds a normal brush
 * and a blink brush of the same colour, a stroke thickness, a blink speed and a frozen dash
 * pattern. Since the blink brush differs only in alpha, switching between the two brushes on blink
 * ticks hides and shows the border without changing its shape.
 */
using System.Windows.Media;
using ElleLix.Services.BlinkTimer;

namespace ElleLix.Visualization.GlobalSettings.StyleTypes
{
    /// <summary>
    /// How one alarm border is drawn. Unacknowledged borders blink to transparent (severity 1 fast,
    /// 2 medium, 3 and 4 slow), acknowledged ones are steady, returned-to-normal ones are dashed.
    /// Severity colours: 1 red, 2 orange, 3 yellow, 4 blue.
    /// </summary>
    public class AlarmBorderInfo
    {
        /// <summary>
        /// One entry per AlarmBorderType, in the enum's order.
        /// </summary>
        public static readonly AlarmBorderInfo[] AlarmBorderInfos =
        {
            new AlarmBorderInfo(Color.FromArgb(0, 0, 0, 0), 0, BlinkSpeed.None, false),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0x00, 0x00), 3, BlinkSpeed.Fast, false),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0x80, 0x00), 3, BlinkSpeed.Medium, false),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0xFF, 0x00), 3, BlinkSpeed.Slow, false),
            new AlarmBorderInfo(Color.FromRgb(0x00, 0x80, 0xFF), 3, BlinkSpeed.Slow, false),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0x00, 0x00), 3, BlinkSpeed.None, false),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0x80, 0x00), 3, BlinkSpeed.None, false),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0xFF, 0x00), 3, BlinkSpeed.None, false),
            new AlarmBorderInfo(Color.FromRgb(0x00, 0x80, 0xFF), 3, BlinkSpeed.None, false),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0x00, 0x00), 2, BlinkSpeed.None, true),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0x80, 0x00), 2, BlinkSpeed.None, true),
            new AlarmBorderInfo(Color.FromRgb(0xFF, 0xFF, 0x00), 2, BlinkSpeed.None, true),
            new AlarmBorderInfo(Color.FromRgb(0x00, 0x80, 0xFF), 2, BlinkSpeed.None, true)
        };

        /// <summary>
        /// Being private, this constructor limits instances to the entries of the static table.
        /// </summary>
        private AlarmBorderInfo(Color color, double thickness, BlinkSpeed blinkSpeed, bool dashed)
        {
            // Frozen brushes can be read from the blink timer's threads.
            var normalBrush = new SolidColorBrush(color);
            normalBrush.Freeze();
            // Keeps the colour's RGB and sets alpha to 0. For red, FF,00,00, the blink brush is
            // fully transparent red, so a blink tick hides the stroke while its thickness and
            // dashes stay the same.
            var blinkBrush = new SolidColorBrush(Color.FromArgb(0, color.R, color.G, color.B));
            blinkBrush.Freeze();
            this.NormalBrush = normalBrush;
            this.BlinkBrush = blinkBrush;
            this.StrokeThickness = thickness;
            this.BlinkSpeed = blinkSpeed;
            // Dashed entries use dashes and gaps two units long. WPF scales dash array values by
            // the pen thickness, so with thickness 2 each dash and gap is 4 device-independent
            // units. Steady entries get an empty collection, which draws a solid line. Freezing
            // makes the shared collection read-only and readable from other threads.
            this.StrokeDashArray = dashed ? new DoubleCollection { 2, 2 } : new DoubleCollection();
            this.StrokeDashArray.Freeze();
            this.StrokeDashOffset = 0;
            // Flat caps end each dash exactly at its length, so the dashes are not lengthened and
            // the gaps keep their size.
            this.StrokeStartLineCap = PenLineCap.Flat;
            this.StrokeEndLineCap = PenLineCap.Flat;
        }

        public DoubleCollection StrokeDashArray { get; }

        public double StrokeDashOffset { get; }

        public PenLineCap StrokeStartLineCap { get; }

        public PenLineCap StrokeEndLineCap { get; }

        public double StrokeThickness { get; }

        public Brush NormalBrush { get; }

        public Brush BlinkBrush { get; }

        public BlinkSpeed BlinkSpeed { get; }
    }
}
