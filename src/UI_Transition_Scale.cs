/*
 * Tweens this transform's local scale with DOTween between two stored vectors and fires
 * UnityEvents when a tween finishes. MoveToEnd snaps to StartPosition and scales to EndPosition;
 * MoveToStart does the reverse. Flags let enabling or disabling the object invoke wired events,
 * and context-menu items capture or apply the scales in the editor.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(AudioSource))]
public class UI_Transition_Scale : MonoBehaviour {
	public Vector3 StartPosition;
	public Vector3 EndPosition;
	public bool PerformOnEnable = false;
	public bool PerformOnDisable= false;
	public float Duration;
	public UnityEvent ReachEndAction;
	public UnityEvent ReachStartAction;
	public UnityEvent EnableAction, DisableAction;
	public AudioClip[]Clips;

	void OnEnable(){

		if (PerformOnEnable) {
			EnableAction.Invoke ();
		}
	}

	void OnDisable(){
		if (PerformOnDisable) {
			DisableAction.Invoke ();

		}
	}

	[ContextMenu("MoveToEnd")]
	public void MoveToEnd(){
		// Sets DOTween's global default ease, which also applies to any later tween elsewhere that
		// sets no ease of its own.
		DOTween.defaultEaseType = Ease.InOutExpo;
		InitState ();
		transform.DOScale (EndPosition, Duration).OnComplete(OnReachEndAction);
	}

	[ContextMenu("MoveToStart")]
	public void MoveToStart(){
		DOTween.defaultEaseType = Ease.InOutExpo;
		EndState ();
		transform.DOScale (StartPosition, Duration).OnComplete(OnReachStartAction);
	}

	public void OnReachStartAction(){
		if (ReachStartAction != null) {
			ReachStartAction.Invoke ();
		}
	}

	public void OnReachEndAction(){
		if (ReachEndAction != null) {
			ReachEndAction.Invoke ();
		}
	}

	[ContextMenu("FetchStart")]
	public void FetchStart(){
		StartPosition = transform.localScale;
	}

	[ContextMenu("FetchEnd")]
	public void FetchEnd(){
		EndPosition = transform.localScale;
	}

	[ContextMenu("Init")]
	public void InitState(){
		transform.localScale = StartPosition;
	}

	/// <summary>
	/// Needs an index within Clips.
	/// </summary>
	public void PlaySound(int index){
		GetComponent<AudioSource> ().PlayOneShot (Clips[index]);
	}

	[ContextMenu("EndState")]
	public void EndState(){
		transform.localScale = EndPosition;
	}

}
