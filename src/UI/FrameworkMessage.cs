namespace cytaVio.UI
{
    /// <summary>
    /// A message raised by a control.
    /// </summary>
    public class FrameworkMessage
    {
        /// <summary>The name of the message.</summary>
        public string Name;

        /// <summary>The control that raised it.</summary>
        public FrameworkControl Sender;
    }
}
