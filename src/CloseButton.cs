/*
 * Each time the object is enabled, hides Ref and shows it again 1.5 seconds later.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour
{
    public GameObject Ref;

    void OnEnable()
    {
        Ref.SetActive(false);
        Invoke("Activate", 1.5f);
    }

    void Activate()
    {
        Ref.SetActive(true);
    }
}
