// Stand-in for WpfAnimatedGif's ImageBehavior: the animated source is shown in the Image control
// (as a still image); the repeat behaviour is kept on the control.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        public static readonly DependencyProperty AnimatedSourceProperty =
            DependencyProperty.RegisterAttached("AnimatedSource", typeof(ImageSource), typeof(ImageBehavior),
                new PropertyMetadata(null, OnAnimatedSourceChanged));

        public static readonly DependencyProperty RepeatBehaviorProperty =
            DependencyProperty.RegisterAttached("RepeatBehavior", typeof(RepeatBehavior), typeof(ImageBehavior),
                new PropertyMetadata(default(RepeatBehavior)));

        public static void SetAnimatedSource(Image image, ImageSource value)
        {
            image.SetValue(AnimatedSourceProperty, value);
        }

        public static void SetRepeatBehavior(Image image, RepeatBehavior value)
        {
            image.SetValue(RepeatBehaviorProperty, value);
        }

        static void OnAnimatedSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Image image = d as Image;
            if (image != null) image.Source = e.NewValue as ImageSource;
        }
    }
}
