/*
 * Sends a custom analytics event, named after the currently selected UI object, whenever any
 * listed button is clicked; listeners are attached once in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class AnalyticsManager : MonoBehaviour
{
    public Button[] Buttons;

    void Awake()
    {
        foreach (var item in Buttons)
        {
            item.onClick.AddListener(AnalyticsEvent);
        }
    }
    
    public void AnalyticsEvent()
    {
        Analytics.CustomEvent(EventSystem.current.currentSelectedGameObject.name);
    }
}
