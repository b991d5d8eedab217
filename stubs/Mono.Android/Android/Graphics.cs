// Stand-in for Android.Graphics of Mono.Android: paths, paints, colours and drawables (nothing is drawn).
using System.Collections.Generic;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static Color Black => new Color(0, 0, 0);

        public static Color White => new Color(255, 255, 255);

        public static Color Transparent => new Color(0, 0, 0, 0);
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style
        {
            Fill,
            Stroke,
            FillAndStroke,
        }

        public Paint()
        {
        }

        public Color Color { get; set; } = Color.Black;

        public float TextSize { get; set; } = 12;

        public Style CurrentStyle { get; private set; }

        public void SetStyle(Style style) => CurrentStyle = style;

        public float MeasureText(string text) => (text ?? "").Length * TextSize * 0.5f;
    }

    public class Path : Java.Lang.Object
    {
        public enum Direction
        {
            Cw,
            Ccw,
        }

        public List<float[]> Rects { get; } = new List<float[]>();

        public void AddRect(float left, float top, float right, float bottom, Direction dir) =>
            Rects.Add(new[] { left, top, right, bottom });
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    /// <summary>Records what is drawn on it, so a drawable's text can be read.</summary>
    public class Canvas : Java.Lang.Object
    {
        public List<string> Texts { get; } = new List<string>();

        public void DrawText(string text, float x, float y, Paint paint) => Texts.Add(text);
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public abstract void Draw(Canvas canvas);

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        public abstract int Opacity { get; }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds.Left = left;
            Bounds.Top = top;
            Bounds.Right = right;
            Bounds.Bottom = bottom;
        }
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

        public int[] Padding { get; private set; } = new int[4];

        public void SetPadding(int left, int top, int right, int bottom) => Padding = new[] { left, top, right, bottom };

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public override int Opacity => -3;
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

        public void SetLayerInset(int index, int l, int t, int r, int b)
        {
        }

        public override void Draw(Canvas canvas)
        {
            foreach (var layer in _layers)
                layer.Draw(canvas);
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public override int Opacity => -3;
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
            Path = path;
        }

        public Path Path { get; }
    }
}
