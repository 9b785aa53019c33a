using System;
using UnityEngine;

namespace cytaVio.Common
{
    /// <summary>
    /// Extension methods for Vector3.
    /// </summary>
    public static class Vector3Extensions
    {
        /// <summary>
        /// Whether any component is infinite.
        /// </summary>
        public static bool IsInfinite(this Vector3 vector)
        {
            return Single.IsInfinity(vector.x) || Single.IsInfinity(vector.y) || Single.IsInfinity(vector.z);
        }
    }
}
