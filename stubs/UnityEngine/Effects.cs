// Stand-in for Unity's ParticleSystem (with its module structs), for the Cartoon FX package's
// CFX_Demo_Translate and for the Post Processing Stack's PostProcessingBehaviour/Profile. Unity and
// those packages are not here: no particles are simulated; the system keeps its settings and knows
// whether it is playing (Play until main.duration seconds later).

namespace UnityEngine
{
    public enum ParticleSystemStopAction { None, Destroy }

    public sealed class ParticleSystem : Component
    {
        internal MinMaxGradient m_StartColor = Color.white;
        internal MinMaxCurve m_StartSize = 1f;
        internal MinMaxCurve m_StartRotation = 0f;
        internal float m_Duration = 5f;
        internal float m_ShapeRadius = 1f;
        internal MinMaxGradient m_ColorOverLifetime = Color.white;
        internal bool m_RotationOverLifetimeEnabled;
        internal ParticleSystemStopAction m_StopAction;
        /// <summary>Plays when its object becomes active (Unity's default is true; here false unless set).</summary>
        public bool playOnAwake;
        bool m_Playing;
        float m_PlayTime;

        public MainModule main { get { return new MainModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }
        public RotationOverLifetimeModule rotationOverLifetime { get { return new RotationOverLifetimeModule(this); } }

        /// <summary>
        /// Playing always ends duration seconds after Play in this stub, whereas in Unity a looping
        /// system, which is the default, plays on until it is stopped.
        /// </summary>
        public bool isPlaying { get { return m_Playing && Time.time < m_PlayTime + m_Duration; } }

        // As in Unity, Play and Stop act on the child systems too unless told otherwise.
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.m_Playing = true;
                ps.m_PlayTime = Time.time;
                // The object is destroyed duration seconds after Play in this stub, whereas Unity
                // destroys it only once the system has stopped and its last particle has died.
                if (ps.m_StopAction == ParticleSystemStopAction.Destroy) Object.Destroy(ps.gameObject, ps.m_Duration);
            }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            foreach (var ps in Systems(withChildren)) ps.m_Playing = false;
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public struct MainModule
        {
            readonly ParticleSystem m_ParticleSystem;
            internal MainModule(ParticleSystem ps) { m_ParticleSystem = ps; }

            public MinMaxGradient startColor { get { return m_ParticleSystem.m_StartColor; } set { m_ParticleSystem.m_StartColor = value; } }
            public MinMaxCurve startSize { get { return m_ParticleSystem.m_StartSize; } set { m_ParticleSystem.m_StartSize = value; } }
            public MinMaxCurve startRotation { get { return m_ParticleSystem.m_StartRotation; } set { m_ParticleSystem.m_StartRotation = value; } }
            public float duration { get { return m_ParticleSystem.m_Duration; } set { m_ParticleSystem.m_Duration = value; } }
            public ParticleSystemStopAction stopAction { get { return m_ParticleSystem.m_StopAction; } set { m_ParticleSystem.m_StopAction = value; } }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_ParticleSystem;
            internal ShapeModule(ParticleSystem ps) { m_ParticleSystem = ps; }

            public float radius { get { return m_ParticleSystem.m_ShapeRadius; } set { m_ParticleSystem.m_ShapeRadius = value; } }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem m_ParticleSystem;
            internal ColorOverLifetimeModule(ParticleSystem ps) { m_ParticleSystem = ps; }

            public MinMaxGradient color { get { return m_ParticleSystem.m_ColorOverLifetime; } set { m_ParticleSystem.m_ColorOverLifetime = value; } }
        }

        public struct RotationOverLifetimeModule
        {
            readonly ParticleSystem m_ParticleSystem;
            internal RotationOverLifetimeModule(ParticleSystem ps) { m_ParticleSystem = ps; }

            public bool enabled { get { return m_ParticleSystem.m_RotationOverLifetimeEnabled; } set { m_ParticleSystem.m_RotationOverLifetimeEnabled = value; } }
        }

        public struct MinMaxGradient
        {
            Color m_Color;
            Gradient m_Gradient;

            public MinMaxGradient(Color color) { m_Color = color; m_Gradient = null; }
            public MinMaxGradient(Gradient gradient) { m_Color = Color.white; m_Gradient = gradient; }

            public Color color { get { return m_Color; } }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
            public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
        }

        public struct MinMaxCurve
        {
            float m_Constant;

            public MinMaxCurve(float constant) { m_Constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}

// Cartoon FX package: moves an effect along; only switched off by CFX_AutoStopLoopedEffect.
public class CFX_Demo_Translate : UnityEngine.MonoBehaviour { }
