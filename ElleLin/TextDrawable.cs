/*
 * Renders a short text as an Android Drawable: the fluent builder collects a colour and a size in
 * dp and converts the size to pixels, and the drawable paints the text inside its bounds.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace ElleLin
{
    /// <summary>
    /// Builds a TextDrawable; the size is in dp.
    /// </summary>
    public class TextDrawableBuilder
    {
        private readonly Context _context;
        private readonly string _text;
        private Color _color = Color.Black;
        private int _size = 15;

        public TextDrawableBuilder(Context context, string text)
        {
            _context = context;
            _text = text;
        }

        public TextDrawableBuilder SetColor(Color color)
        {
            _color = color;
            return this;
        }

        public TextDrawableBuilder SetSize(int size)
        {
            _size = size;
            return this;
        }

        public TextDrawable Build()
        {
            // For example, the default 15 on a screen with density 2 gives a text size of 30 px.
            return new TextDrawable(_text, _color, _size * _context.Resources.DisplayMetrics.Density);
        }
    }

    /// <summary>
    /// Draws one line of text at the top left of its bounds.
    /// </summary>
    public class TextDrawable : Drawable
    {
        private readonly Paint _paint = new Paint();

        public TextDrawable(string text, Color color, float textSize)
        {
            Text = text;
            _paint.Color = color;
            _paint.TextSize = textSize;
        }

        public string Text { get; }

        public override void Draw(Canvas canvas)
        {
            // DrawText places the baseline, so adding the text size moves the line down by about
            // its height, keeping the glyphs below the top of the bounds.
            canvas.DrawText(Text, Bounds.Left, Bounds.Top + _paint.TextSize, _paint);
        }

        /// <summary>
        /// Alpha is ignored, so the paint keeps the builder's colour unchanged.
        /// </summary>
        public override void SetAlpha(int alpha)
        {
        }

        /// <summary>
        /// Colour filters are ignored as well.
        /// </summary>
        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }

        // PixelFormat.TRANSLUCENT
        public override int Opacity => -3;
    }
}
