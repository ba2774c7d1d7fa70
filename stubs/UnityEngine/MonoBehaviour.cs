// Stand-in for UnityEngine.MonoBehaviour and its yield instructions: coroutines, Invoke and
// print. The messages (Awake, Start, Update...) are found and called by Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine) => Loop.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var r = Loop.Invoke(this, methodName, value, out _) as IEnumerator;
            return r == null ? null : Loop.Start(this, r, methodName);
        }

        public void Invoke(string methodName, float time) => Loop.invokes.Add(new Loop.Call { owner = this, method = methodName, due = Time.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Loop.invokes.Add(new Loop.Call { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0 straight to 1 in this stub, while Unity reports values in between
        /// as the operation proceeds.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }
}
