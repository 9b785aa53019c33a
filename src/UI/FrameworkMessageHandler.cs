namespace cytaVio.UI
{
    /// <summary>
    /// Handles a message raised by a control.
    /// </summary>
    /// <param name="message">The message.</param>
    public delegate void FrameworkMessageHandler(FrameworkMessage message);
}
