/*
 * Fires six optional particle systems in fixed pairs: funkcija bursts emitNumber1 particles from
 * the first two, funkcija1 bursts emitNumber2 from the next two, and funkcija3 and funkcija4 start
 * the fifth and sixth. Unassigned slots are skipped.
 */
using UnityEngine;

public class EmitParticle : MonoBehaviour
{
    public ParticleSystem sistem1;
    public ParticleSystem sistem2;
    public ParticleSystem sistem3;
    public ParticleSystem sistem4;
    public ParticleSystem sistem5;
    public ParticleSystem sistem6;
    public int emitNumber1 = 3;
    public int emitNumber2 = 2;

    public void funkcija()
    {
        if (sistem1 != null)
        {
            sistem1.Emit(emitNumber1);
        }
        if (sistem2 != null)
        {
            sistem2.Emit(emitNumber1);
        }
    }
    public void funkcija1()
    {
        if (sistem3 != null)
        {
            sistem3.Emit(emitNumber2);
        }
        if (sistem4 != null)
        {
            sistem4.Emit(emitNumber2);
        }
    }
    public void funkcija3()
    {
        if (sistem5 != null)
        {
            sistem5.Play();
        }
    }
    public void funkcija4()
    {
        if (sistem6 != null)
        {
            sistem6.Play();
        }
    }
}
