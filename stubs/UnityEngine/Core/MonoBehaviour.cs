// Stand-in for Unity's engine (UnityEngine.MonoBehaviour): the base of scripts; coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Routines.Start(this, routine); }
        public void StopCoroutine(Coroutine routine) { Routines.Stop(this, routine, null); }
        public void StopCoroutine(IEnumerator routine) { Routines.Stop(this, null, routine); }
        public void StopAllCoroutines() { Routines.StopAll(this); }

        public void Invoke(string methodName, float time) { Routines.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Routines.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Routines.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Routines.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Routines.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Routines.IsInvoking(this, methodName); }
    }
}
