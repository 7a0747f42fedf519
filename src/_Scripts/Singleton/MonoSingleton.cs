/*
 * Two singleton bases keyed by the derived type T: the first keeps the earliest instance and
 * destroys later ones, while the second lets the most recent Awake win.
 */
using UnityEngine;

namespace _Scripts.Singleton
{
    /// <summary>
    /// Instance is set by Awake for the first object only; OnEnable and OnDisable also set and
    /// clear it, so it is null while the object is disabled. A duplicate never touches it.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                return instance;
            }
        }

        protected void Awake()
        {
            if (instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                instance = (T)this;
                // Init runs only for the object that registers; a duplicate is destroyed without
                // it.
                Init();
            }
        }

        private void OnDestroy()
        {
            if (instance == this)
                instance = null;
        }

        private void OnDisable()
        {
            if (instance == this)
                instance = null;
        }

        private void OnEnable()
        {
            if (instance == null)
                instance = (T)this;
        }

        protected virtual void Init()
        {
        }
    }


    public abstract class SingletonNotDestroy<T> : MonoBehaviour where T : SingletonNotDestroy<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // Re-finds an object whenever the field is empty, for example after OnDisable
                // cleared it.
                if (!instance)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Always overwrites the field, so the last object to wake becomes Instance; no copy is
        /// destroyed, and DontDestroyOnLoad is not called here.
        /// </summary>
        protected void Awake()
        {
            instance = (T)this;
            Init();
        }
        
        /// <summary>
        /// Clears the field even when another object is registered; the getter then finds one
        /// again.
        /// </summary>
        private void OnDisable()
        {
            instance = null;
        }

        private void OnDestroy()
        {
            instance = null;
        }

        protected virtual void Init()
        {
        }
    }
}
