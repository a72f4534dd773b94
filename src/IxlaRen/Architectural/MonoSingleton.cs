using UnityEngine;

namespace IxlaRen.Architectural {
    /// <summary>
    /// Base for a component of which one instance is shared and reached through Instance.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
        private static T instance;

        /// <summary>
        /// The T that a level holds, registered when it wakes; else a new GameObject named after T
        /// with a T added. Either one is kept across level loads.
        /// </summary>
        public static T Instance {
            get {
                if (instance == null) {
                    GameObject go = new GameObject(typeof(T).Name);
                    instance = go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }

        void Awake() {
            // The first one registered stays; a later level's copy goes with its level.
            if (instance == null) {
                instance = (T)this;
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}
