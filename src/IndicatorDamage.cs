/*
 * Rotates a UI indicator toward the source of a hit and shows it for two seconds after
 * indicatorArrow is called. Update turns it every frame from the stored source transform and the
 * player's facing.
 */
using UnityEngine.UI;

using System.Collections;

using UnityEngine;




public class IndicatorDamage : MonoBehaviour

{

    public static IndicatorDamage GlobalRefrence;

    public RectTransform indicator;

    private Transform otherTransform;

    public Transform player;

    public bool useDirection;

    float angle;

    public static IndicatorDamage instance

    {

        get

        {

            if (GlobalRefrence == null)

            {

                GlobalRefrence = FindObjectOfType<IndicatorDamage>();



            }

            return GlobalRefrence;

        }

    }

    

    void Update()

    {

        // When true, the source's facing is used as the incoming direction. When false, the line
        // from the source to the player is used.
        if (useDirection == true)
        {
            if (otherTransform == null)
                return;
            angle = GetHitAngle(player, otherTransform.forward);
            indicator.rotation = Quaternion.Euler(0f, 0f, (-angle));
        }
        else if (useDirection == false)
        {

            if (otherTransform == null)
                return;
            angle = GetHitAngle(player, (player.position - otherTransform.position).normalized);
            indicator.rotation = Quaternion.Euler(0f, 0f, -angle);
        }

        

    }

    /// <summary>
    /// Reverses the incoming direction on the ground plane and measures its signed angle around up
    /// from the player's flattened forward. For example, with the player facing +z and the source
    /// at +x in the false branch, the incoming direction is (-1,0,0), reversed to (1,0,0), which
    /// gives an angle of 90 and an indicator rotation of -90.
    /// </summary>
    public float GetHitAngle(Transform player, Vector3 incomingDir)

    {

        Vector3 dir = new Vector3(-incomingDir.x, 0, -incomingDir.z);

        Vector3 flatForward = Vector3.ProjectOnPlane(player.forward, Vector3.up);

        return Vector3.SignedAngle(flatForward, dir, Vector3.up);

    }

    public void indicatorArrow(Transform obj)
    {
        otherTransform = obj;
        StartCoroutine(IndicatorCoroutine());
    }
    IEnumerator IndicatorCoroutine()
    {
        yield return new WaitForSeconds(0);
        indicator.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        indicator.gameObject.SetActive(false);

    }
}
