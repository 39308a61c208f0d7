// Stand-in for Unity's Animator with no controller asset: stored parameters, an entry state, 1 s triggers, bool states, layer weights, and the animation events a builder gives a state (a trigger's state lasts to its last event).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        protected internal RuntimeAnimatorController() { }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float length { get; internal set; }
        public bool IsName(string n) { return name != null && (n == name || n.EndsWith("." + name)); }
    }

    public struct AnimatorTransitionInfo
    {
        public bool anyState { get { return false; } }
    }

    public class Animator : Behaviour
    {
        class Layer { public string state; public float time; public bool returns; public float weight; }

        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        string entry;
        List<(string state, float time, string method)> events = new List<(string, float, string)>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public string HostStateName { get { return L(0).state; } }

        /// <summary>The host's part: a clip event, sent to the object's behaviours when the state reaches the time.</summary>
        public void HostEvent(string state, float time, string method) { events.Add((state, time, method)); }

        float Length(string state)
        {
            float length = 1f;
            foreach (var e in events) if (e.state == state) length = Mathf.Max(length, e.time);
            return length;
        }

        Layer L(int i)
        {
            if (i < 0) i = 0;
            if (!layers.TryGetValue(i, out Layer l)) layers[i] = l = new Layer { state = i == 0 ? entry : null, weight = i == 0 ? 1 : 0 };
            return l;
        }

        void Enter(int layer, string state, bool returns)
        {
            Layer l = L(layer);
            l.state = state;
            l.time = 0;
            l.returns = returns;
        }

        /// <summary>
        /// normalizedTime is ignored and the state always starts at time 0, whereas Unity uses it
        /// to pick the start point within the state.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (entry == null && layer <= 0) entry = stateName;
            Enter(layer, stateName, false);
        }

        /// <summary>
        /// The stub jumps layer 0 straight into a state named like the trigger, and the state
        /// returns to the entry state after its length; in Unity a trigger only sets a parameter
        /// that the controller's transitions consume.
        /// </summary>
        public void SetTrigger(string name)
        {
            Enter(0, name, true);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            // Setting a bool also switches states here, whereas in Unity SetBool only stores the
            // parameter.
            if (value) Enter(0, name, false);
            else if (L(0).state == name) Enter(0, entry, false);
        }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetLayerWeight(int layer, float weight) { L(layer).weight = weight; }
        public float GetLayerWeight(int layer) { return L(layer).weight; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Layer l = L(layer);
            return new AnimatorStateInfo { name = l.state, length = Length(l.state) };
        }

        /// <summary>
        /// Always returns an empty value, so anyState is always false, unlike Unity's info about
        /// the current transition.
        /// </summary>
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return new AnimatorTransitionInfo(); }

        internal override void EngineUpdate()
        {
            foreach (Layer l in layers.Values)
            {
                float was = l.time;
                l.time += Time.deltaTime;
                foreach (var e in events)
                    if (e.state == l.state && e.time > was && e.time <= l.time) EngineLoop.SendMessage(go, e.method);
                if (l.returns && l.time >= Length(l.state)) { l.state = entry; l.time = 0; l.returns = false; }
            }
        }

        internal override void EngineClone(Component source)
        {
            Animator a = (Animator)source;
            bools = new Dictionary<string, bool>(a.bools);
            layers = new Dictionary<int, Layer>();
            foreach (var kv in a.layers) layers[kv.Key] = new Layer { state = kv.Value.state, time = kv.Value.time, returns = kv.Value.returns, weight = kv.Value.weight };
        }
    }
}
