/*
 * Moves a UI element between the current positions of two marker Transforms with DOTween. The
 * markers are read at each call, so moving one changes the next path. Each move snaps to its
 * starting marker first, then tweens over Duration and invokes the UnityEvent for the end it
 * reaches. The snap methods use the RectTransform, so the object must be a UI element, and both
 * markers must be assigned.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class UI_Transition_MotionTransform : MonoBehaviour {

    public Transform StartPosition;
    public Transform EndPosition;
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
    public void MoveToEnd()
    {
        // Changes DOTween's default ease globally, not only for this tween.
        DOTween.defaultEaseType = Ease.InOutExpo;

        InitState();
        transform.DOMove(EndPosition.position, Duration).OnComplete(OnReachEndAction);
    }
    public void MoveToStart()
    {
        DOTween.defaultEaseType = Ease.InOutExpo;
        EndState();
        transform.DOMove(StartPosition.position, Duration).OnComplete(OnReachStartAction);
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

    [ContextMenu("Init")]
    public void InitState()
    {
        transform.GetComponent<RectTransform>().position = StartPosition.position;
    }
    public void PlaySound(int index)
    {
        GetComponent<AudioSource>().PlayOneShot(Clips[index]);
    }
    [ContextMenu("EndState")]
    public void EndState()
    {
        transform.GetComponent<RectTransform>().position = EndPosition.position;
    }
}
