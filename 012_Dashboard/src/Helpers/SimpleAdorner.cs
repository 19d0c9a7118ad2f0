/*
 * Adorner that draws a circle crossed by a diagonal line at fixed coordinates on the adorned
 * element, whatever its size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Dashboard.Helpers
{
    public class SimpleAdorner : Adorner
    {
        public SimpleAdorner(UIElement adornedElement) : base(adornedElement) { }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Pen p = new Pen(new BrushConverter().ConvertFrom("#ff3c3c3c") as SolidColorBrush, 4.0);

            Point center = new Point(69, 59);
            drawingContext.DrawEllipse(null, p, center, 10, 10);
            drawingContext.DrawLine(p, new Point(62, 64), new Point(76, 54));

            // The red copy sits one unit left and up of the gray one and is drawn after it, so the
            // gray stroke shows as a shadow to the lower right.
            Pen p_0 = new Pen(new SolidColorBrush(Colors.Red), 4.0);
            Point center_0 = new Point(68, 58);
            drawingContext.DrawEllipse(null, p_0, center_0, 10, 10);
            drawingContext.DrawLine(p_0, new Point(61, 63), new Point(75, 53));
        }
    }
}
