using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace AntiplagiarismApp
{
    /// <summary>
    /// A ring whose arc shows Value (0 to 100) as a share of the whole circle, with Text in its
    /// middle.
    /// </summary>
    public class CircularProgressBar : UserControl
    {
        private const double DIAMETER = 100;
        private const double RING_THICKNESS = 8;

        private readonly Path _arc = new Path { Stroke = Brushes.SteelBlue, StrokeThickness = RING_THICKNESS };
        private readonly TextBlock _text = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        private double _value;

        public CircularProgressBar()
        {
            var grid = new Grid { Width = DIAMETER, Height = DIAMETER, Margin = new Thickness(5) };
            grid.Children.Add(new Ellipse { Stroke = Brushes.LightGray, StrokeThickness = RING_THICKNESS });
            grid.Children.Add(_arc);
            grid.Children.Add(_text);
            Content = grid;
        }

        public double Value
        {
            get => _value;
            set
            {
                _value = Math.Max(0, Math.Min(100, value));
                _arc.Data = CreateArc(_value);
            }
        }

        public string Text
        {
            get => _text.Text;
            set => _text.Text = value;
        }

        /// <summary>
        /// The arc starts at the top and runs clockwise. One arc cannot close a circle, so 100
        /// stops just short of it.
        /// </summary>
        private static Geometry CreateArc(double value)
        {
            var radius = (DIAMETER - RING_THICKNESS) / 2;
            var center = DIAMETER / 2;
            var angle = Math.Min(value, 99.99) * 2 * Math.PI / 100;
            var end = new Point(center + radius * Math.Sin(angle), center - radius * Math.Cos(angle));
            var figure = new PathFigure { StartPoint = new Point(center, center - radius) };
            figure.Segments.Add(new ArcSegment(end, new Size(radius, radius), 0, angle > Math.PI, SweepDirection.Clockwise, true));
            return new PathGeometry(new[] { figure });
        }
    }
}
