// Stand-in for the ad service: the game sends "ShowAdd" to the main camera, and this script on it
// logs that an ad was shown.
using UnityEngine;

public class AdService : MonoBehaviour
{
    void ShowAdd() { Debug.Log("Ad shown"); }
}
