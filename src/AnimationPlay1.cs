/*
 * Public hooks that start the logo effects: particles, sounds gated by the static soundOn setting,
 * and the glow clip slowed to 0.7 speed.
 */
using UnityEngine;

public class AnimationPlay1 : MonoBehaviour
{
    public void AnimPlay()
    {
        transform.GetComponentInChildren<ParticleSystem>().Play();
        if (BeginScript.soundOn)
        {
                // Sounds are looked up by scene object name on every call, so an object with that
                // exact name must exist.
                GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Play();
        }
    }

    public void AnimPlay3()
    {
        if (BeginScript.soundOn)
        {

            GameObject.Find("LogoHitSounds").GetComponent<AudioSource>().Play();
        }
    }

    public void AnimPlay2()
    {
        // A speed of 0.7 stretches the clip to about 1.43 times its authored length.
        transform.FindChild("triGlow_0").GetComponent<Animation>()["logoglowmainanim"].speed = 0.7f;
        transform.FindChild("triGlow_0").GetComponent<Animation>().Play("logoglowmainanim");
        
    }
}
