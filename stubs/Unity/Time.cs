// Stand-in for the Unity engine's Time, written for this project from its calls; not Unity's code.
// The clock is driven by the host's frame loop: one frame is 1/60 s of game time, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private const float FrameSeconds = 1f / 60f;

        /// <summary>Game time in seconds since the start (sum of the frames' deltaTime).</summary>
        public static float time { get; private set; }

        /// <summary>Game time of one frame: 1/60 s times timeScale.</summary>
        public static float deltaTime => FrameSeconds * timeScale;

        public static float timeScale { get; set; } = 1f;

        /// <summary>End of a frame: the clock moves on by deltaTime.</summary>
        internal static void Advance() { time += deltaTime; }

        internal static void Reset()
        {
            time = 0f;
            timeScale = 1f;
        }
    }
}
