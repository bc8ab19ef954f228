// Stand-in for the Unity engine's player loop, the host's handle on it: plays the scene a frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        const float Gravity = 9.81f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        // Told of every GameObject made by a script or by Instantiate.
        public static Action<GameObject> Created;

        // Empties the scene, the assets, the time and the input.
        public static void Reset()
        {
            scene.Clear();
            contacts.Clear();
            Resources.Clear();
            Time.frameCount = 0;
            // The fixed seed makes every run repeat the same random numbers, unlike Unity, which
            // seeds its generator differently at each start.
            Random.InitState(1);
            CFInput.Reset();
        }

        // One frame of Time.deltaTime: Start, FixedUpdate, physics, Update, coroutines, then what was destroyed goes.
        public static void Step()
        {
            // Unlike Unity, which runs FixedUpdate on its own fixed timestep, zero or more times a
            // frame, every step here sends exactly one FixedUpdate and does one physics pass.
            foreach (MonoBehaviour behaviour in Behaviours())
                Wake(behaviour);
            SendToAll("FixedUpdate");
            Physics();
            SendToAll("Update");
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                foreach (MonoBehaviour.Routine routine in behaviour.routines.ToArray())
                {
                    if (routine.frame < Time.frameCount && Time.time >= routine.resumeTime - 0.0001f && !MonoBehaviour.Advance(routine))
                        behaviour.routines.Remove(routine);
                }
            }
            RemoveDestroyed();
            Time.frameCount++;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in scene.ToArray())
            {
                bool active = gameObject.activeInHierarchy && !gameObject.destroying;
                foreach (Component component in gameObject.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour == null || behaviour.destroying)
                        continue;
                    if (active)
                        behaviours.Add(behaviour);
                    else
                        behaviour.routines.Clear();
                }
            }
            return behaviours;
        }

        // Start comes before any other message that a behaviour gets.
        static bool Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.started && behaviour.enabled)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            return behaviour.started;
        }

        static void SendToAll(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && !behaviour.destroying && !behaviour.gameObject.destroying && Wake(behaviour))
                    Send(behaviour, message);
            }
        }

        // Messages are the scripts' private methods, called by name as Unity does.
        static void Send(Component component, string message, object argument = null)
        {
            // Only Start, FixedUpdate, Update, OnTriggerEnter2D and OnCollisionEnter2D ever reach
            // this method, so Awake, OnEnable, OnDestroy and the stay and exit messages that Unity
            // sends are never called here.
            MethodInfo method;
            (Type, string) key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        static void SendToObject(GameObject gameObject, string message, object argument)
        {
            if (gameObject.destroying)
                return;
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroying && Wake(behaviour))
                    Send(behaviour, message, argument);
            }
        }

        // Bodies move by their velocity (gravity first unless kinematic), a falling body lands on a top
        // that it was above (one-way ground), then colliders that touch anew get their enter messages.
        static void Physics()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject gameObject in scene)
            {
                if (!gameObject.activeInHierarchy || gameObject.destroying)
                    continue;
                foreach (Component component in gameObject.components)
                {
                    if (component is Collider2D collider && collider.enabled && !collider.destroying)
                        colliders.Add(collider);
                    if (component is Rigidbody2D body && !body.destroying)
                        bodies.Add(body);
                }
            }
            foreach (Rigidbody2D body in bodies)
                Move(body, colliders);

            HashSet<(int, int)> touching = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Box box = colliders[i].Bounds();
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !box.Touches(b.Bounds()))
                        continue;
                    (int, int) key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    touching.Add(key);
                    if (!contacts.Contains(key))
                        entered.Add((a, b));
                }
            }
            contacts = touching;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                // Enter messages go to any newly touching pair here, while Unity needs a
                // Rigidbody2D on at least one of the two colliders.
                if (a.isTrigger || b.isTrigger)
                {
                    SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                    SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        static void Move(Rigidbody2D body, List<Collider2D> colliders)
        {
            float deltaTime = Time.deltaTime;
            if (!body.isKinematic)
                body.velocity.y -= Gravity * body.gravityScale * deltaTime;
            Collider2D own = null;
            foreach (Collider2D collider in colliders)
            {
                if (collider.gameObject == body.gameObject && !collider.isTrigger)
                    own = collider;
            }
            float bottomBefore = own != null ? own.Bounds().yMin : 0f;
            Transform transform = body.transform;
            transform.position = transform.position + new Vector3(body.velocity.x * deltaTime, body.velocity.y * deltaTime, 0f);
            transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, transform.localRotation.eulerAngles.z + body.angularVelocity * deltaTime));
            // Apart from landing on a top, a body passes through solid colliders here, unlike
            // Unity's physics, which pushes bodies apart from every side.
            if (own == null || body.isKinematic || body.velocity.y > 0f)
                return;
            Box box = own.Bounds();
            foreach (Collider2D ground in colliders)
            {
                if (ground.isTrigger || ground.GetComponent<Rigidbody2D>() != null)
                    continue;
                Box top = ground.Bounds();
                if (bottomBefore >= top.yMax - 0.001f && box.yMin < top.yMax && box.xMin < top.xMax && top.xMin < box.xMax)
                {
                    transform.position = transform.position + new Vector3(0f, top.yMax - box.yMin, 0f);
                    body.velocity.y = 0f;
                    return;
                }
            }
        }

        static void RemoveDestroyed()
        {
            foreach (GameObject gameObject in scene)
            {
                if (gameObject.destroying)
                {
                    gameObject.removed = true;
                    gameObject.components.ForEach(component => component.removed = true);
                    if (gameObject.transform.parent != null && !gameObject.transform.parent.gameObject.destroying)
                        gameObject.transform.parent.children.Remove(gameObject.transform);
                }
                else
                {
                    gameObject.components.RemoveAll(component => component.removed = component.destroying);
                }
            }
            scene.RemoveAll(gameObject => gameObject.removed);
        }
    }
}
