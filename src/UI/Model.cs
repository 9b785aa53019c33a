namespace cytaVio.UI
{
    /// <summary>
    /// A part of a control that the renderer draws by its VisualizationClass.
    /// </summary>
    public class Model : FrameworkControl
    {
    }
}
