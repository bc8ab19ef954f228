// Stand-in for Unity's Component, Behaviour, MonoBehaviour and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        // Fields are copied; what the engine keeps for a running component starts anew.
        internal virtual Component Clone(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.id = ++lastId;
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public IEnumerator body;
            public float resumeTime;
            public int frame;
        }

        // Runs at once up to the first yield; the rest when the engine finds it due.
        public void StartCoroutine(IEnumerator body)
        {
            // Returns nothing here, unlike Unity's StartCoroutine, which returns a Coroutine
            // handle.
            Routine routine = new Routine { body = body };
            if (Advance(routine))
                routines.Add(routine);
        }

        internal static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds waits one frame here, as null does in
            // Unity.
            routine.resumeTime = Time.time + (wait != null ? wait.seconds : 0f);
            routine.frame = Time.frameCount;
            return true;
        }

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone(owner);
            clone.started = false;
            clone.routines = new List<Routine>();
            return clone;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
