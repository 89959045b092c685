using UnityEngine;

public class LevelsMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Runs as soon as this menu object starts, so level locks and values refresh every time it
        // is shown.
        UIManager.instance.lockLevels();
        UIManager.instance.CheckValuess();
    }
}
