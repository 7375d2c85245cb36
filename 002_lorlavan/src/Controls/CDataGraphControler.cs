using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Draws progress series (values in percent) as lines in a graph area of a canvas.
    /// </summary>
    public class CDataGraphControler
    {
        private const double LEFT = 20, TOP = 260, WIDTH = 200, HEIGHT = 100;
        private static readonly Brush[] COLORS = { Brushes.DodgerBlue, Brushes.Red };

        private List<List<double>> mSeries;
        private List<UIElement> mShapes = new List<UIElement>();

        public CDataGraphControler(List<List<double>> series)
        {
            mSeries = series;
        }

        /// <summary>
        /// Replaces what an earlier Draw put on the canvas: the axes, then one line per series
        /// spread evenly over the width, 0 % at the bottom and 100 % at the top.
        /// </summary>
        public void Draw(Canvas canvas)
        {
            foreach (var shape in mShapes)
            {
                canvas.Children.Remove(shape);
            }
            mShapes.Clear();

            var axes = new Polyline { Stroke = Brushes.Gray, Points = new PointCollection { new Point(LEFT, TOP), new Point(LEFT, TOP + HEIGHT), new Point(LEFT + WIDTH, TOP + HEIGHT) } };
            mShapes.Add(axes);

            for (int s = 0; s < mSeries.Count; s++)
            {
                var values = mSeries[s];
                var line = new Polyline { Stroke = COLORS[s % COLORS.Length], StrokeThickness = 2 };

                for (int i = 0; i < values.Count; i++)
                {
                    double x = values.Count > 1 ? i * WIDTH / (values.Count - 1) : 0;
                    line.Points.Add(new Point(LEFT + x, TOP + HEIGHT * (1 - Math.Min(Math.Max(values[i], 0), 100) / 100)));
                }
                mShapes.Add(line);
            }

            foreach (var shape in mShapes)
            {
                canvas.Children.Add(shape);
            }
        }
    }
}
