/*
 * Opens the shop portal as soon as this object starts.
 */
using UnityEngine;

public class VoidBossScript : MonoBehaviour
{
    void Start()
    {
        Talente.SpawnShopPortal();
    }
}
