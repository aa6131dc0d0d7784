// Stand-in for Unity's legacy Animation. Any clip name asked for exists (length 1 s unless the host
// sets one); a playing clip moves by deltaTime * speed each frame (a negative speed plays it back
// from its time), and the host can attach an event (a method name) sent to the object when a clip
// reaches its end in the direction it plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public float time;
        public float length = 1;
        public int layer;
        public WrapMode wrapMode = WrapMode.Default;
        public bool enabled;
        internal bool endSent;

        public float normalizedTime
        {
            get { return length == 0 ? 0 : time / length; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        Dictionary<string, string> endEvents = new Dictionary<string, string>();
        /// <summary>
        /// The clip Play() starts; the first clip asked for unless the host names one.
        /// </summary>
        public string clip;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // A name with no state gets a new one, and the first such name becomes the default
                // clip; Unity instead gives null for a clip the component lacks.
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { name = name };
                    states[name] = state;
                    if (clip == null)
                    {
                        clip = name;
                    }
                }
                return state;
            }
        }

        /// <summary>
        /// Host hook: the clip's length and the method sent to this object when it ends.
        /// </summary>
        public void SetClip(string name, float length, string endEvent)
        {
            this[name].length = length;
            if (endEvent != null)
            {
                endEvents[name] = endEvent;
            }
        }

        public bool isPlaying
        {
            get { return states.Values.Any(s => s.enabled); }
        }

        /// <summary>
        /// Host hook: the names of the clips playing now.
        /// </summary>
        public IEnumerable<string> Playing()
        {
            return states.Values.Where(s => s.enabled).Select(s => s.name).ToList();
        }

        public bool IsPlaying(string name)
        {
            AnimationState state;
            return states.TryGetValue(name, out state) && state.enabled;
        }

        public bool Play()
        {
            return clip != null && Play(clip);
        }

        public bool Play(string name)
        {
            return Play(name, PlayMode.StopSameLayer);
        }

        public bool Play(string name, PlayMode mode)
        {
            var state = this[name];
            foreach (var other in states.Values)
            {
                if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
                {
                    other.enabled = false;
                }
            }
            state.enabled = true;
            state.endSent = false;
            // Play always succeeds here, even for a name never set, while Unity returns false when
            // the clip does not exist.
            return true;
        }

        public void Stop()
        {
            foreach (var state in states.Values)
            {
                state.enabled = false;
                state.time = 0;
            }
        }

        public void Stop(string name)
        {
            var state = this[name];
            state.enabled = false;
            state.time = 0;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which applies the current animation states to the
        /// object.
        /// </summary>
        public void Sample()
        {
        }

        internal override void AfterClone()
        {
            states = states.ToDictionary(p => p.Key, p => (AnimationState)p.Value.GetType().GetMethod("MemberwiseClone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(p.Value, null));
            endEvents = new Dictionary<string, string>(endEvents);
        }

        internal static void StepAll()
        {
            foreach (var go in Engine.objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var animation in go.components.OfType<Animation>().ToList())
                {
                    animation.Step();
                }
            }
        }

        void Step()
        {
            foreach (var state in states.Values.ToList())
            {
                if (!state.enabled || state.speed == 0)
                {
                    continue;
                }
                state.time += Time.deltaTime * state.speed;
                bool ended = state.speed > 0 ? state.time >= state.length : state.time <= 0;
                if (!ended)
                {
                    continue;
                }
                if (state.wrapMode == WrapMode.Loop)
                {
                    state.time = state.speed > 0 ? state.time - state.length : state.time + state.length;
                }
                else if (state.wrapMode == WrapMode.ClampForever)
                {
                    state.time = state.speed > 0 ? state.length : 0;
                    if (state.endSent)
                    {
                        continue;
                    }
                    state.endSent = true;
                }
                else
                {
                    // PingPong also ends here as Once does, unlike Unity, which plays it back and
                    // forth.
                    state.enabled = false;
                    state.time = 0;
                }
                string method;
                if (endEvents.TryGetValue(state.name, out method))
                {
                    owner.SendMessage(method);
                }
            }
        }
    }
}
