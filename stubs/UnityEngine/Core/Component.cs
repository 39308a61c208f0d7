// Stand-in for Unity's engine (UnityEngine.Component, Behaviour): a part of a GameObject; lookups go to its GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        internal virtual void EngineFixedStep() { }
        internal virtual void EngineUpdate() { }
        internal virtual void EngineClone(Component source) { }
    }

    public class Behaviour : Component
    {
        bool disabledFlag;

        public bool enabled
        {
            get { return !disabledFlag; }
            set
            {
                if (disabledFlag != value) return;
                disabledFlag = !value;
                if (this is MonoBehaviour mb) EngineLoop.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled { get { return !disabledFlag && (object)go != null && go.activeInHierarchy; } }
    }
}
