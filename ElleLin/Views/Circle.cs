/*
 * A BoxView drawn as a circle, where Size chooses between a proportional, centred layout and a
 * fixed diameter.
 */
using Xamarin.Forms;

namespace ElleLin.Views
{
    /// <summary>
    /// A round BoxView. A Size up to 1 is a proportion of its AbsoluteLayout parent, centred;
    /// a larger Size is the diameter in units.
    /// </summary>
    public class Circle : BoxView
    {
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(double), typeof(Circle), 1d, propertyChanged: OnSizeChanged);

        public Circle()
        {
            ApplySize();
        }

        public double Size
        {
            get { return (double)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        static void OnSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Circle)bindable).ApplySize();
        }

        void ApplySize()
        {
            if (Size <= 1)
            {
                // With flags All, x, y, width and height are all proportions: 0.5, 0.5 centres the
                // circle, and Size 0.5 makes it half the parent's width and height.
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.5, 0.5, Size, Size));
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.All);
                // -1 clears any fixed size left over from an earlier Size above 1.
                WidthRequest = -1;
                HeightRequest = -1;
            }
            else
            {
                WidthRequest = Size;
                HeightRequest = Size;
                // Half the diameter rounds the box into a circle; for example, Size 40 gives a
                // radius of 20.
                CornerRadius = Size / 2;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (Size <= 1 && width > 0 && height > 0)
            {
                // A proportional size is known only after layout, so the radius is set here as
                // half the smaller side.
                CornerRadius = System.Math.Min(width, height) / 2;
            }
        }
    }
}
