// Stand-in for the in-app store component that the StartUpGameObject prefab carries. There is no
// billing service: every purchase answers unpaid, credits nothing and never reports back.
using UnityEngine;

public class InAppStore : MonoBehaviour
{
    void Buy(string sku)
    {
        Debug.Log("InAppStore.Buy(" + sku + "): not paid");
    }
}
