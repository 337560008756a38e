// Stand-in of Unity's Animator (UnityEngine): no animation; bool parameters drive a one-layer state name, advanced once a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // State of the base layer while no bool parameter is on.
        const string DefaultState = "Idle";

        AnimatorControllerParameter[] m_Parameters = new AnimatorControllerParameter[0];
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = DefaultState;
        double stateTime;
        Action<float> step;

        public float speed { get; set; } = 1f;

        // The controller's parameters (bools). The setter is the host's way to give it a controller.
        public AnimatorControllerParameter[] parameters
        {
            get { return (AnimatorControllerParameter[])m_Parameters.Clone(); }
            set
            {
                m_Parameters = value == null ? new AnimatorControllerParameter[0] : (AnimatorControllerParameter[])value.Clone();
                bools = new Dictionary<string, bool>();
                foreach (AnimatorControllerParameter p in m_Parameters)
                    bools[p.name] = false;
            }
        }

        // Only parameters of the controller are kept.
        public void SetBool(string name, bool value)
        {
            if (name == null || !bools.ContainsKey(name)) return;
            bools[name] = value;
            if (value && step == null)
            {
                step = Step;
                Engine.FrameUpdate += step;
            }
        }

        public bool GetBool(string name)
        {
            bool b;
            return name != null && bools.TryGetValue(name, out b) && b;
        }

        public void SetTime(double time) { stateTime = time; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }

        // Once a frame: the state becomes the first parameter whose bool is on, the default state
        // otherwise. A paused (speed 0), disabled or inactive animator does not move.
        void Step(float deltaTime)
        {
            if (this == null)
            {
                Stop();
                return;
            }
            if (!enabled || !gameObject.activeInHierarchy || speed == 0f) return;
            string next = DefaultState;
            foreach (AnimatorControllerParameter p in m_Parameters)
            {
                if (GetBool(p.name))
                {
                    next = p.name;
                    break;
                }
            }
            if (next != state)
            {
                state = next;
                stateTime = 0d;
            }
            else
            {
                stateTime += deltaTime * speed;
            }
            if (state == DefaultState) Stop();
        }

        void Stop()
        {
            if (step == null) return;
            Engine.FrameUpdate -= step;
            step = null;
        }

        // A clone has its own parameter values and starts unsubscribed.
        protected internal override void OnInstantiated(Component source)
        {
            base.OnInstantiated(source);
            bools = new Dictionary<string, bool>(((Animator)source).bools);
            step = null;
            foreach (bool on in bools.Values)
            {
                if (on)
                {
                    step = Step;
                    Engine.FrameUpdate += step;
                    break;
                }
            }
        }
    }
}
