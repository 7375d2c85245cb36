using System.Windows;
using System.Windows.Media;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Attached properties animated on the result-character label: Rotate sets the angle of its
    /// RotateTransform, ScaleX the size of its ScaleTransform (both directions, so it stays visible).
    /// </summary>
    public static class LabelResultChar
    {
        public static readonly DependencyProperty Rotate = DependencyProperty.RegisterAttached("Rotate", typeof(double), typeof(LabelResultChar), new PropertyMetadata(0.0, OnChanged));
        public static readonly DependencyProperty ScaleX = DependencyProperty.RegisterAttached("ScaleX", typeof(double), typeof(LabelResultChar), new PropertyMetadata(1.0, OnChanged));

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Transform transform = ((UIElement)d).RenderTransform;
            if (e.Property == Rotate && transform is RotateTransform)
                ((RotateTransform)transform).Angle = (double)e.NewValue;
            if (e.Property == ScaleX && transform is ScaleTransform)
                ((ScaleTransform)transform).ScaleX = ((ScaleTransform)transform).ScaleY = (double)e.NewValue;
        }
    }
}
