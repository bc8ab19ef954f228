// Stand-in for Unity's camera, assets, animation, sprites and sound: they hold their values, nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        // The first camera made.
        public static Camera main
        {
            // Unlike Unity, which returns the first enabled camera tagged MainCamera, this stub
            // ignores tag and enabled state and returns the first camera in scene order.
            get
            {
                foreach (GameObject gameObject in Engine.scene)
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera)
                        return camera;
                }
                return null;
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset as T : null;
        }

        // The host's part: a GameObject registered here is a prefab and leaves the scene.
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            GameObject prefab = asset as GameObject;
            if (prefab != null)
                Engine.scene.RemoveAll(item => IsPartOf(item.transform, prefab.transform));
        }

        internal static void Clear()
        {
            assets.Clear();
        }

        static bool IsPartOf(Transform item, Transform root)
        {
            return item == root || (item.parent != null && IsPartOf(item.parent, root));
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sets the named trigger parameter.
        /// </summary>
        public void SetTrigger(string name)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }

    // No animation states are played, so no state has a name.
    public struct AnimatorStateInfo
    {
        public bool IsName(string name)
        {
            return false;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }
}
