// Stand-in for Unity's engine (Coroutine, yield instructions, AsyncOperation, Invoke): stepped by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float waitTime;
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                return Time.realtimeSinceStartup < until;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex = -1;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    internal static class Routines
    {
        internal enum Phase { Fixed, Update, EndOfFrame }
        class Inv { public MonoBehaviour owner; public string method; public float due; public int frame; }
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Inv> invokes = new List<Inv>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                IEnumerator e = co.stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { EngineLoop.Report(ex); co.done = true; break; }
                if (!moved) { co.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner && !(y is CustomYieldInstruction)) { co.stack.Push(inner); continue; }
                co.wait = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
            running.Remove(co);
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.wait;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed && Time.frameCount > co.waitFrame;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update) return false;
            if (w is WaitForSeconds) return Time.time >= co.waitUntil && Time.frameCount > co.waitFrame;
            if (w is CustomYieldInstruction c)
            {
                try { return !c.keepWaiting; }
                catch (Exception ex) { EngineLoop.Report(ex); co.done = true; return false; }
            }
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            return Time.frameCount > co.waitFrame;
        }

        internal static void Run(Phase phase)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (Object.IsNull(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, phase)) Step(co);
            }
            running.RemoveAll(c => c.done);
            if (phase == Phase.Update) RunInvokes();
        }

        internal static void Stop(MonoBehaviour owner, Coroutine c)
        {
            foreach (Coroutine co in running)
                if (co.owner == owner && co == c) co.done = true;
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running) if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Inv { owner = owner, method = method, due = Time.time + time, frame = Time.frameCount });
        }
        internal static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));
        }
        internal static bool IsInvoking(MonoBehaviour owner)
        {
            return invokes.Exists(i => ReferenceEquals(i.owner, owner));
        }
        static void RunInvokes()
        {
            foreach (Inv i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (Object.IsNull(i.owner)) { invokes.Remove(i); continue; }
                if (Time.time < i.due || Time.frameCount <= i.frame) continue;
                invokes.Remove(i);
                // A method name that cannot be found does nothing here, while Unity logs an error
                // that the invoked method couldn't be called.
                EngineLoop.Call(i.owner, i.method);
            }
        }

        internal static void Clear() { running.Clear(); invokes.Clear(); }
    }
}
