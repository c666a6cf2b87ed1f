/*
 * A TextBox that keeps only digit characters. Key presses other than digits and a few editing keys
 * are blocked before they reach the box, and any text that still gets in is filtered whenever it
 * changes. Value reads the result as an int.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LorroTra.X;
using ViColor = System.Windows.Media.Color;
using ViPoint = System.Windows.Point;
using ViSize = System.Windows.Size;
using System.Windows.Input;

namespace LorroTra
{
    public class NumericTextBox : TextBox
    {
        #region Properties

        public int Value
        {
            get
            {
                int value = 0;

                // Text that doesn't parse reads as 0, including a number too large for int such as
                // 99999999999.
                if (int.TryParse(Text, out value))
                    return value;
                else
                    return 0;
            }
            set
            {
                this.Text = value.ToString();
            }
        }


 
        #endregion

        #region Class Methods

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // An emptied box is refilled with a string from the table instead of being left blank.
            if (string.IsNullOrEmpty(this.Text))
                this.Text = Protection.StringTable.Get(26892);
            else
            {
                string str = "";

                foreach (char c in this.Text.ToCharArray())
                {
                    // Every non-numeric character is dropped, so pasting "12a3" leaves "123".
                    if (char.IsNumber(c))
                        str += c;
                }
                this.Text = str;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.Key == System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right)
                e.Handled = false;
            else if (e.Key == System.Windows.Input.Key.Delete || e.Key == System.Windows.Input.Key.End || e.Key == System.Windows.Input.Key.Home)
                e.Handled = false;
            else
                e.Handled = (e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9) ? false : true;
        }

        #endregion
    }
}
