/*
 * Slides a UI element between two stored world positions with DOTween and fires UnityEvents at
 * either end. MoveToEnd snaps to the start before tweening to the end, and MoveToStart does the
 * reverse, so each plays the full path wherever the element was. The FetchStart and FetchEnd
 * context-menu commands capture the current position into those fields while editing. The enable
 * and disable events fire only when their flags are set, and PlaySound uses the AudioSource that
 * the attribute requires.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class UI_Transition_Motion : MonoBehaviour {


    public Vector3 StartPosition;
    public Vector3 EndPosition;
    public bool PerformOnEnable;
    public bool PerformOnDisable;
    public float Duration;
    public UnityEvent ReachEndAction;
    public UnityEvent ReachStartAction;
    public UnityEvent EnableAction;
    public UnityEvent DisableAction;
    public AudioClip[] Clips;
    void OnEnable()
    {
        if (PerformOnEnable)
        {
            EnableAction.Invoke();
        }
    }
    void OnDisable()
    {
        if (PerformOnDisable)
        {
            DisableAction.Invoke();
        }
    }
    [ContextMenu("MoveToEnd")]
    public void MoveToEnd()
    {
        // Sets DOTween's global default ease, which also applies to any later tween created
        // elsewhere without its own ease.
        DOTween.defaultEaseType = Ease.InOutExpo;

        InitState();
       
        transform.DOMove(EndPosition, Duration).OnComplete(OnReachEndAction);
        
    }
    [ContextMenu("MoveToStart")]
    public void MoveToStart()
    {
        DOTween.defaultEaseType = Ease.InOutExpo;
        
        EndState();

        transform.DOMove(StartPosition, Duration).OnComplete(OnReachStartAction);
       
    }

    public void OnReachStartAction()
    {
        if (ReachStartAction != null)
        {
            ReachStartAction.Invoke();
        }
    }
    public void OnReachEndAction()
    {
        if (ReachEndAction != null)
        {
            ReachEndAction.Invoke();
        }
    }

    [ContextMenu("FetchStart")]
    public void FetchStart()
    {
        StartPosition = transform.GetComponent<RectTransform>().position;
    }
    [ContextMenu("FetchEnd")]
    public void FetchEnd()
    {
        EndPosition = transform.GetComponent<RectTransform>().position;
    }

    [ContextMenu("Init")]
    public void InitState()
    {
        transform.GetComponent<RectTransform>().position = StartPosition ;
    }
    public void PlaySound(int index)
    {
        GetComponent<AudioSource>().PlayOneShot(Clips[index]);
    }
    [ContextMenu("EndState")]
    public void EndState()
    {
        transform.GetComponent<RectTransform>().position =EndPosition;
    }
}
