using System;

namespace cytaVio.UI
{
    /// <summary>
    /// A control that the user activates with a click.
    /// </summary>
    public class Button : FrameworkControl
    {
        /// <summary>
        /// Message raised when a user clicks the button.
        /// </summary>
        public const string MessageButtonActivated = "ButtonActivated";

        /// <summary>
        /// The text on the button.
        /// </summary>
        public String Text = String.Empty;

        /// <summary>
        /// Message raised when a user clicks the button.
        /// </summary>
        public event FrameworkMessageHandler Activated
        {
            add
            {
                AddMessageHandler(MessageButtonActivated, value);
            }
            remove
            {
                RemoveMessageHandler(MessageButtonActivated, value);
            }
        }

        public override void NotifyPointerClicked(PointerMessage pointerMessage)
        {
            RaiseMessage(MessageButtonActivated);
        }
    }
}
