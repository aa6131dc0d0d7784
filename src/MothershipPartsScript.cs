/*
 * Reports particle hits on a mothership part to its grandparent by sending a "ChildCollision"
 * message with a two-item array holding the part's name and the tag of the hitting object.
 */
using UnityEngine;
using System.Collections;

public class MothershipPartsScript : MonoBehaviour
{
    private bool hit = false;
    private GameObject stuntxt;
    private GameObject insttext;
    private GameObject cann;
    private int WeaponDmg;
    public GameObject expPreff;

    public int getWeaponDmg()
    {
        return WeaponDmg;
    }

    public void setWeaponDmg(int val)
    {
        WeaponDmg = val;
    }

    public void SuperIce()
    {
    }

    void Start()
    {
    }

    IEnumerator OnParticleCollision(GameObject other)
    {

        // While hit is true, further calls send nothing, so several collisions within 0.01 seconds
        // of a report produce only one message.
        if (!hit)
        {
            hit = true;
            string[] par = new string[2];
            par[0] = transform.name;
            par[1] = other.tag;
            transform.parent.parent.SendMessage("ChildCollision", par);
            yield return new WaitForSeconds(0.01f);
            hit = false;
        }
        yield return new WaitForSeconds(0.00001f);
    }

}
