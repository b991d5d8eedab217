// Stand-in for Android.Graphics of Mono.Android: paths, paints, colours and drawables (nothing is drawn).
namespace Android.Graphics
{
    public struct Color
    {
        readonly int _rgb;

        Color(int rgb)
        {
            _rgb = rgb;
        }

        /// <summary>
        /// No alpha is packed in, whereas Android's Color.Rgb makes an opaque colour with alpha
        /// 255.
        /// </summary>
        public static Color Rgb(int red, int green, int blue) => new Color((red << 16) | (green << 8) | blue);

        public static Color Black => Rgb(0, 0, 0);
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style
        {
            Stroke,
            FillAndStroke,
        }

        public Color Color { get; set; } = Color.Black;

        public float TextSize { get; set; } = 12;

        public void SetStyle(Style style)
        {
        }
    }

    public class Path : Java.Lang.Object
    {
        public enum Direction
        {
            Ccw,
        }

        public void AddRect(float left, float top, float right, float bottom, Direction dir)
        {
        }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top;
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class Canvas : Java.Lang.Object
    {
        public void DrawText(string text, float x, float y, Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public virtual void Draw(Canvas canvas)
        {
        }

        public virtual void SetAlpha(int alpha)
        {
        }

        public virtual void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public virtual int Opacity => -3;
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable()
        {
        }

        public ShapeDrawable(Shapes.Shape shape)
        {
            Shape = shape;
        }

        public Shapes.Shape Shape { get; }

        public Paint Paint { get; } = new Paint();

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] _layers;

        public LayerDrawable(Drawable[] layers)
        {
            _layers = layers;
        }

        public int NumberOfLayers => _layers.Length;

        public Drawable GetDrawable(int index) => _layers[index];

        /// <summary>
        /// The inset is ignored, so layers keep no offsets.
        /// </summary>
        public void SetLayerInset(int index, int l, int t, int r, int b)
        {
        }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public class Shape : Java.Lang.Object
    {
    }

    public class PathShape : Shape
    {
        public PathShape(Path path, float stdWidth, float stdHeight)
        {
        }
    }
}
