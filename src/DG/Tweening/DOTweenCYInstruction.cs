using UnityEngine;
using DG.Tweening;

namespace DG.Tweening
{
    /// <summary>
    /// Yield instructions that let a coroutine wait on a tween. Each one also stops waiting once
    /// the tween is no longer active, so a killed tween never leaves the coroutine stuck.
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Waits until a Tween's playback is complete.
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForCompletion(Tween tween) { t = tween; }
            public override bool keepWaiting { get { return t.active && !t.IsComplete(); } }
        }

        /// <summary>
        /// Waits until a Tween's playback is rewinded.
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForRewind(Tween tween) { t = tween; }
            public override bool keepWaiting {
                // CompletedLoops() + 1 is at least 1, so the product is positive exactly when
                // position is. Waiting ends once the tween has played at least once and is back at
                // position 0.
                get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); }
            }
        }

        /// <summary>
        /// Waits until a Tween is killed.
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForKill(Tween tween) { t = tween; }
            public override bool keepWaiting { get { return t.active; } }
        }

        /// <summary>
        /// Waits until a Tween has elapsed the given amount of loops.
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }
            /// <summary>
            /// An elapsedLoops of 0 or less ends the wait at once.
            /// </summary>
            public override bool keepWaiting { get { return t.active && t.CompletedLoops() < elapsedLoops; } }
        }

        /// <summary>
        /// Waits until a Tween has reached the given playback position (loops included, delays excluded)
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }
            /// <summary>
            /// The compared value is position times (completed loops + 1). For example, position
            /// 0.5 after two completed loops gives 0.5 × 3 = 1.5.
            /// </summary>
            public override bool keepWaiting { get { return t.active && t.position * (t.CompletedLoops() + 1) < position; } }
        }

        /// <summary>
        /// Waits until a Tween's playback is started.
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForStart(Tween tween) { t = tween; }
            public override bool keepWaiting { get { return t.active && !t.playedOnce; } }
        }
    }
}
