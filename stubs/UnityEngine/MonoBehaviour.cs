// Stand-in for Unity's MonoBehaviour and its yield instructions: life cycle by method name, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// OnActivated sends Awake only on its first call and registers the behaviour with PlayerLoop,
    /// then sends OnEnable if the behaviour is enabled and was not destroyed or deactivated during
    /// Awake. Deactivation stops the behaviour's coroutines, and destruction also cancels its
    /// invokes and sends OnDestroy. PlayerLoop keeps the coroutines and invokes for each owner.
    /// LifeCycle looks up a message by name on the type and its bases below MonoBehaviour, caching
    /// parameterless lookups. It logs exceptions thrown by the message rather than passing them on,
    /// and runs a returned enumerator as a coroutine while the object is active.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal Coroutine() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awakened, m_Started;

        // Awake once, then OnEnable when enabled; Start waits for the next frame.
        internal void OnActivated()
        {
            if (!m_Awakened)
            {
                m_Awakened = true;
                PlayerLoop.s_Behaviours.Add(this);
                LifeCycle.Send(this, "Awake");
                if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
            }
            if (m_Enabled) LifeCycle.Send(this, "OnEnable");
        }

        // Awake alone, for a behaviour whose object is inactive now but was active when it would have woken.
        internal void Awoken()
        {
            m_Awakened = true;
            PlayerLoop.s_Behaviours.Add(this);
            LifeCycle.Send(this, "Awake");
        }

        internal void OnDeactivated()
        {
            if (m_Awakened && m_Enabled) LifeCycle.Send(this, "OnDisable");
            PlayerLoop.StopCoroutines(this, null);
        }

        internal void EnabledChanged()
        {
            if (!m_Awakened) return;
            LifeCycle.Send(this, m_Enabled ? "OnEnable" : "OnDisable");
        }

        internal void OnDestroyed()
        {
            if (m_Destroyed) return;
            PlayerLoop.StopCoroutines(this, null);
            PlayerLoop.CancelInvokes(this, null);
            if (m_Awakened) LifeCycle.Send(this, "OnDestroy");
            m_Destroyed = true;
            PlayerLoop.s_Behaviours.Remove(this);
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = LifeCycle.FindMessage(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var routine = (IEnumerator)LifeCycle.Call(this, m, m.GetParameters().Length == 0 ? null : new[] { value });
            return routine == null ? null : PlayerLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => PlayerLoop.StopCoroutines(this, c => c.m_MethodName == methodName);
        public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopCoroutines(this, c => c.m_Routine == routine);
        public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutines(this, c => c == routine);
        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this, null);

        // ---- invoke by name ----
        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time);
        public void CancelInvoke() => PlayerLoop.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvokes(this, methodName);
        public bool IsInvoking() => PlayerLoop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    // Finds and calls the engine's messages by name (private or public), as Unity does.
    internal static class LifeCycle
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> s_Plain = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (s_Plain.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            return s_Plain[(type, name)] = m;
        }

        // A method for SendMessage: one taking the value when there is one (a number widened to the
        // parameter's number type, as the invoke converts it), else one without parameters.
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    else if (ps.Length == 1 && one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)
                        || ps[0].ParameterType.IsPrimitive && value.GetType().IsPrimitive)) one = m;
                }
            return value != null ? one ?? none : none ?? one;
        }

        internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m;
            if (args.Length == 0) m = Find(target.GetType(), name);
            else m = FindMessage(target.GetType(), name, args[0]);
            if (m == null) return;
            var result = Call(target, m, m.GetParameters().Length == 0 ? null : args);
            if (result is IEnumerator e && target.m_GameObject != null && target.m_GameObject.activeInHierarchy)
                PlayerLoop.StartCoroutine(target, e, null);
        }
    }
}
