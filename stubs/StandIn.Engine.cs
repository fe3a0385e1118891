// The stand-in's frame loop, in place of the Unity player: each frame calls Start once, then
// Update, steps the coroutines, runs the OnGUI passes (one per queued input event, then a
// repaint), and carries out the destructions asked for during the frame. The host (the example
// or a test) drives it, sets the input and reads what was drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public sealed record Drawing(string Kind, Rect Rect, string Text, Color Color, GUIStyle Style);

    public static class Engine
    {
        internal static readonly List<Object> pendingDestroy = new();
        internal static readonly List<Coroutine> coroutines = new();
        private static readonly Queue<Event> inputEvents = new();

        public static int FrameCount { get; private set; }

        /// <summary>What the OnGUI passes of the last frame drew.</summary>
        public static List<Drawing> Drawn { get; } = new();

        internal static void Draw(string kind, Rect rect, string text, Color color, GUIStyle style = null) => Drawn.Add(new Drawing(kind, rect, text, color, style));

        public static void QueueEvent(EventType type, Vector2 mousePosition) => inputEvents.Enqueue(new Event { type = type, mousePosition = mousePosition });

        public static void PressMouseButton(int button) => Input.buttonsDown.Add(button);

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void Frame(float deltaTime = 1f / 60f)
        {
            FrameCount++;
            Drawn.Clear();
            Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in Live())
                Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.steppedFrame != FrameCount && (c.waitingFor == null || c.waitingFor.done))
                    c.Step();
            coroutines.RemoveAll(c => c.done);
            inputEvents.Enqueue(new Event { type = EventType.Repaint });
            while (inputEvents.Count > 0)
            {
                Event.current = inputEvents.Dequeue();
                foreach (MonoBehaviour b in Live())
                    Send(b, "OnGUI");
            }
            Event.current = null;
            Input.buttonsDown.Clear();
            foreach (Object o in pendingDestroy.ToList())
                if (!o.destroyed)
                    o.DestroyNow();
            pendingDestroy.Clear();
        }

        /// <summary>Runs frames until the condition holds; false if it still fails after the limit.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
                Frame();
            return condition();
        }

        /// <summary>Destroys every object and forgets every routine, for a fresh world.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent is null).ToList())
                go.DestroyNow();
            coroutines.Clear();
            pendingDestroy.Clear();
            inputEvents.Clear();
            Input.buttonsDown.Clear();
            Input.axes.Clear();
            Drawn.Clear();
        }

        private static List<MonoBehaviour> Live() => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed).ToList();

        private static void Send(MonoBehaviour b, string message)
        {
            if (b.destroyed || !b.isActiveAndEnabled)
                return;
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(b, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }

        internal static void NotifyActivation(List<Component> before, List<Component> after)
        {
            foreach (Component c in before.Except(after))
                c.OnDisableInternal();
            foreach (Component c in after.Except(before))
                c.OnEnableInternal();
        }
    }
}
