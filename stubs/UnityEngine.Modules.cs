// Stand-in for Unity's UI, events, event system, scene manager and analytics modules: only the
// members the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Component
    {
        public float minValue, maxValue = 1;
        float current;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Scrollbar : Component
    {
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        /// <summary>The object of the button the player tapped last.</summary>
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Engine.activeScene.name;
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent == null).ToArray();
    }

    /// <summary>A load takes effect at the end of the current frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(s => s.index == sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(s => s.name == sceneName);
        /// <summary>
        /// Unity's LoadSceneAsync returns an AsyncOperation; this stub returns nothing and just
        /// requests the load.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene();
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>No analytics service here: an event writes its name and values.</summary>
    public static class Analytics
    {
        /// <summary>
        /// These calls only log and return nothing, unlike Unity Analytics, which returns an
        /// AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName) => Debug.Log("Analytics: " + customEventName);
    }

    public static class AnalyticsEvent
    {
        public static void LevelComplete(string levelName, int levelIndex) => Debug.Log($"Analytics: {levelName} {levelIndex}");
        public static void LevelFail(string levelName, int levelIndex) => Debug.Log($"Analytics: {levelName} {levelIndex}");
    }
}
