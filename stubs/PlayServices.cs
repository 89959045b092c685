// Stand-in for the games sign-in service: there is no account here, so an unlocked achievement
// is written, not sent.
using UnityEngine;

public class PlayServicesManager
{
    public static PlayServicesManager Instance { get; } = new PlayServicesManager();

    public void UnlockAchievement(string id) => Debug.Log("Achievement: " + id);
}
