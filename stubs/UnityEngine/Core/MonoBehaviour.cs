// Stand-in for Unity's engine (UnityEngine.MonoBehaviour): the base of scripts; coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Routines.Start(this, routine); }
        public void StopCoroutine(Coroutine routine) { Routines.Stop(this, routine); }
        public void StopAllCoroutines() { Routines.StopAll(this); }

        public void Invoke(string methodName, float time) { Routines.AddInvoke(this, methodName, time); }
        public void CancelInvoke() { Routines.CancelInvoke(this); }
        public bool IsInvoking() { return Routines.IsInvoking(this); }
    }
}
