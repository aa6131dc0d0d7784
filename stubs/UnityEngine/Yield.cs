// Stand-in for Unity's yield instructions; Engine resumes the coroutine when they are met.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Resumes in the next frame's coroutine step.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
