// Stand-in for Unity's ParticleSystem and legacy ParticleEmitter: each emission is one ray along
// the emitter's facing, and the first other collider it meets gets OnParticleCollision (Engine.Shoot).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startRotation;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Shoot(this);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Emit(int count)
        {
            for (var i = 0; i < count; i++)
            {
                Engine.Shoot(this);
            }
        }
    }

    public class ParticleEmitter : Component
    {
        public void Emit()
        {
            Engine.Shoot(this);
        }

        public void Emit(int count)
        {
            for (var i = 0; i < count; i++)
            {
                Engine.Shoot(this);
            }
        }
    }
}
