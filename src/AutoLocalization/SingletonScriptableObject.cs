// SingletonScriptableObject: one shared asset per type,
// loaded from Resources under the type's name on first use.
using UnityEngine;

namespace AutoLocalization
{
    public abstract class SingletonScriptableObject<T> : ScriptableObject where T : SingletonScriptableObject<T>
    {
        private static T _entity;

        public static T Entity
        {
            get
            {
                // Loaded on first access. When nothing is found, _entity stays null, so every
                // later access tries Resources again and logs the error again.
                if (_entity == null)
                {
                    _entity = Resources.Load<T>(typeof(T).Name);
                    if (_entity == null)
                    {
                        Debug.LogError(string.Format("No asset found in Resources.(Name : {0})", typeof(T).Name));
                        return null;
                    }
                    // Init runs once per successful load, before any caller gets the instance.
                    _entity.Init();
                }

                return _entity;
            }
        }

        protected virtual void Init() { }
    }
}
