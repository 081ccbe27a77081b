/*
 * Gives each MonoBehaviour type T one shared component, found in the loaded scene or created on
 * first access.
 */
using UnityEngine;

namespace OneP.Samples
{
    public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T singleton;

        /// <summary>
        /// Checks only the cached field, so it stays false until Instance has been read, even if a
        /// T already exists in the scene.
        /// </summary>
        public static bool IsInstanceValid()
        {
            return singleton != null;
        }

        private void Reset()
        {
            gameObject.name = typeof(T).Name;
        }

        public static T Instance
        {
            get
            {
                if (singleton == null)
                {
                    // An existing T in the scene is preferred; a new GameObject named
                    // "[@TypeName]" is built only when none is found.
                    singleton = (T)FindObjectOfType(typeof(T));
                    if (singleton == null)
                    {
                        GameObject holder = new GameObject();
                        holder.name = "[@" + typeof(T).Name + "]";
                        singleton = holder.AddComponent<T>();
                    }
                }
                return singleton;
            }
        }

        public static T instance
        {
            get { return Instance; }
        }
    }
}
