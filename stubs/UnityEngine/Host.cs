// Stand-in for the Unity engine's player loop: the host (example/, tests/) runs each frame and
// sends the application's events. Not a Unity API.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();

        /// <summary>
        /// Start (for behaviours not yet started), Update, Start again, LateUpdate, the Invokes
        /// that are due, then the Destroys of the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            StartPass();
            Send("Update");
            StartPass();
            Send("LateUpdate");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(invoke);
                invoke.target.Send(invoke.method);
            }
            foreach (GameObject g in destroying.ToList())
            {
                g.DestroyNow();
            }
            destroying.Clear();
        }

        public static void ApplicationFocus(bool focus)
        {
            Send("OnApplicationFocus", focus);
        }

        public static void ApplicationQuit()
        {
            Send("OnApplicationQuit");
        }

        public static void SetNetwork(NetworkReachability reachability)
        {
            Application.internetReachability = reachability;
        }

        public static void ClearScene()
        {
            foreach (GameObject root in GameObject.roots.ToList())
            {
                root.DestroyNow();
            }
            destroying.Clear();
            Time.time = 0f;
        }

        /// <summary>
        /// Starts what is not yet started; Unity does so before the physics step too, so the host
        /// calls it before it delivers contacts.
        /// </summary>
        public static void StartPass()
        {
            foreach (MonoBehaviour b in MonoBehaviour.all.ToList())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
        }

        static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour b in MonoBehaviour.all.ToList())
            {
                if (b.live)
                {
                    b.Send(message, args);
                }
            }
        }
    }
}
