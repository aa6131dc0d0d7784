/*
 * Plays the legacy Animation on the object's first child when AnimPlay is called.
 */
using UnityEngine;

public class AnimationPlay : MonoBehaviour
{
    public void AnimPlay()
    {
        transform.GetChild(0).GetComponent<Animation>().Play();
    }
}
