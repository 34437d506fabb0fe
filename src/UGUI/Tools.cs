using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// UI helpers.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// The object's T, added when it has none.
        /// </summary>
        public static T AddMissingComponent<T>(GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }
    }
}
