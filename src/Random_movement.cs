/*
 * Picks a random horizontal heading once, then moves 0.05 units along it in local space each
 * physics step.
 */
using UnityEngine;

public class Random_movement : MonoBehaviour
{
    private Vector3 dir;

    void Start()
    {
        dir = Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward;
    }

    void FixedUpdate()
    {
        transform.Translate(dir / 20);
    }
}
