// The stand-in's own calls, not the engine's: the host plays the built scene, steps its frames and
// throws it away before the next scene is built.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool playing;

        // Objects built before the scene plays get Awake now, in the order they were made.
        public static void Play()
        {
            playing = true;
            foreach (Component c in components.ToArray()) c.Wake();
        }

        // One frame: physics, then Start and Update, then the coroutines that were running before it.
        public static void Step()
        {
            Time.time += Time.deltaTime;
            Coroutine[] running = coroutines.ToArray();
            foreach (Rigidbody body in Active<Rigidbody>()) body.Step();
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
            {
                if (!script.enabled || !script.awoken) continue;
                if (!script.started)
                {
                    script.started = true;
                    script.Send("Start");
                }
                script.Send("Update");
            }
            foreach (Coroutine coroutine in running)
            {
                // A routine stopped earlier in this frame does not run on.
                if (coroutines.Contains(coroutine) && !coroutine.waiting() && !coroutine.Advance()) coroutines.Remove(coroutine);
            }
        }

        // Runs until the game waits for the player: no coroutine running and every body asleep for one
        // simulated second, or ten simulated minutes at the most.
        public static void RunUntilIdle()
        {
            float idle = 0;
            for (int frame = 0; frame < 36000 && idle < 1f; frame++)
            {
                Step();
                bool resting = coroutines.Count == 0 && Active<Rigidbody>().All(body => body.IsSleeping());
                idle = resting ? idle + Time.unscaledDeltaTime : 0;
            }
        }

        public static void Clear()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            playing = false;
            Time.time = 0;
            Time.timeScale = 1f;
        }

        internal static IEnumerable<T> Active<T>() where T : Component
        {
            return components.ToArray().OfType<T>().Where(c => c.gameObject.active);
        }
    }
}
