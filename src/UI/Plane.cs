namespace cytaVio.UI
{
    /// <summary>
    /// A flat Model.
    /// </summary>
    public class Plane : Model
    {
    }
}
