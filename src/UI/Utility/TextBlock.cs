using System;

namespace cytaVio.UI.Utility
{
    /// <summary>
    /// A container for text, compatible with the FrameworkControl tree.
    /// </summary>
    public class TextBlock : FrameworkControl
    {
        /// <summary>
        /// The text to display.
        /// </summary>
        public String Text;

        public TextBlock()
        {
            // Starts as an empty string, so an unset block holds no null text.
            Text = String.Empty;
        }
    }
}
