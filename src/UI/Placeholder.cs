namespace cytaVio.UI
{
    /// <summary>
    /// A control that holds a place in the layout for content shown by other means.
    /// </summary>
    public class Placeholder : FrameworkControl
    {
    }
}
