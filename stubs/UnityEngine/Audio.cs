// Stand-in for Unity's AudioSource and Animator. Unity itself is not here: no sound is played and
// no animation runs. AudioSource knows whether it is playing (clip.length seconds after Play, unless
// it loops). Animator keeps its parameters; the animation events of the game's clips are stood in
// for by AddEvent, registered by the player's builders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        float m_Pitch = 1f;
        bool m_Loop;
        bool m_Playing;
        float m_PlayTime;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        public bool isPlaying
        {
            get { return m_Playing && m_Clip != null && (m_Loop || Time.time < m_PlayTime + m_Clip.length); }
        }

        public void Play()
        {
            m_Playing = true;
            m_PlayTime = Time.time;
        }
    }

    public class Animator : Behaviour
    {
        [Serializable]
        class AnimatorEvent
        {
            public string parameter;
            public bool value;
            public float delay;
            public string message;
        }

        List<string> m_ParamNames = new List<string>();
        List<float> m_ParamValues = new List<float>();
        List<float> m_LayerWeights = new List<float> { 1f };
        string m_State;
        List<AnimatorEvent> m_Events = new List<AnimatorEvent>();
        [NonSerialized] List<float> m_PendingTimes = new List<float>();
        [NonSerialized] List<string> m_PendingMessages = new List<string>();

        float Get(string name)
        {
            int i = m_ParamNames.IndexOf(name);
            return i < 0 ? 0f : m_ParamValues[i];
        }

        void Set(string name, float value)
        {
            int i = m_ParamNames.IndexOf(name);
            if (i < 0) { m_ParamNames.Add(name); m_ParamValues.Add(value); }
            else m_ParamValues[i] = value;
        }

        public bool GetBool(string name) { return Get(name) != 0f; }
        public void SetBool(string name, bool value)
        {
            bool before = GetBool(name);
            Set(name, value ? 1f : 0f);
            if (before == value) return;
            foreach (var e in m_Events)
                if (e.parameter == name && e.value == value)
                {
                    m_PendingTimes.Add(Time.time + e.delay);
                    m_PendingMessages.Add(e.message);
                }
        }
        public void SetFloat(string name, float value) { Set(name, value); }

        public void Play(string stateName) { m_State = stateName; }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            while (m_LayerWeights.Count <= layerIndex) m_LayerWeights.Add(0f);
            m_LayerWeights[layerIndex] = weight;
        }

        /// <summary>Animation-event stand-in: when SetBool turns <paramref name="parameter"/> to
        /// <paramref name="value"/>, <paramref name="delay"/> seconds later (while this animator is
        /// enabled and active) the object gets SendMessage(<paramref name="message"/>).</summary>
        public void AddEvent(string parameter, bool value, float delay, string message)
        {
            m_Events.Add(new AnimatorEvent { parameter = parameter, value = value, delay = delay, message = message });
        }

        void Update()
        {
            for (int i = 0; i < m_PendingTimes.Count; i++)
            {
                if (Time.time + 1e-5f < m_PendingTimes[i]) continue;
                string message = m_PendingMessages[i];
                m_PendingTimes.RemoveAt(i);
                m_PendingMessages.RemoveAt(i);
                i--;
                gameObject.SendMessage(message);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    // Scripts import this namespace without using anything from it.
    internal static class AudioNamespace { }
}
