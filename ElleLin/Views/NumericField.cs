using Xamarin.Forms;

namespace ElleLin.Views
{
    /// <summary>
    /// An EditField for numbers.
    /// </summary>
    public class NumericField : EditField
    {
        public NumericField()
        {
            Keyboard = Keyboard.Numeric;
        }
    }
}
