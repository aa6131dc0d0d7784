// Stand-in for Unity's AudioSource: no sound, only the playing state.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float time;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            time = 0;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
