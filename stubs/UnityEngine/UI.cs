/*
 * Stand-in for the game engine's UI and event types (not the engine itself): texts, images,
 * buttons and UnityEvent with up to two arguments. Nothing is drawn; the host reads the values.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>The listener list that the three UnityEvent kinds share.</summary>
    public abstract class UnityEventCalls<TAction> where TAction : Delegate
    {
        protected readonly List<TAction> mCalls = new List<TAction>();

        public void AddListener(TAction call)
        {
            mCalls.Add(call);
        }

        public void RemoveAllListeners()
        {
            mCalls.Clear();
        }
    }

    public class UnityEvent : UnityEventCalls<UnityAction>
    {
        public void Invoke()
        {
            foreach (UnityAction call in mCalls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventCalls<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in mCalls.ToArray())
            {
                call(arg0);
            }
        }
    }

    public class UnityEvent<T0, T1> : UnityEventCalls<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in mCalls.ToArray())
            {
                call(arg0, arg1);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
