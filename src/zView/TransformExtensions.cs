namespace cytaVio.zView
{
    using UnityEngine;

    /// <summary>
    /// Extension methods for Transform.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Sets the transform's position, rotation and local scale from the matrix, so that nothing
        /// of an earlier frame is kept.
        /// </summary>
        public static void FromMatrix4x4(this Transform transform, Matrix4x4 matrix)
        {
            transform.position = matrix.GetPosition();
            transform.rotation = matrix.rotation;
            transform.localScale = matrix.lossyScale;
        }
    }
}
