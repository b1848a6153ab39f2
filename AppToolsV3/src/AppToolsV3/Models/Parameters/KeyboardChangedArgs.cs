/*
 * Carries keyboard visibility and height for KeyboardChanged messages; the height is -1 when the
 * keyboard was hidden.
 */
namespace AppToolsV3.Models.Parameters
{
    public class KeyboardChangedArgs
    {
        public bool IsDisplayed { get; }
        public double KeyboardHeight { get; }

        public KeyboardChangedArgs(bool isDisplayed, double keyboardHeight)
        {
            IsDisplayed = isDisplayed;
            KeyboardHeight = keyboardHeight;
        }
    }
}
