/*
 * Keeps a minimap marker directly over a parent transform at height 250, with an optional fixed
 * rotation, and can fade its material's alpha, grow its scale and destroy it after a set life.
 * Start uses the object's own parent when no ParentTransform is assigned, moves the marker once
 * and schedules destruction. When MoveAsNeeded is set, both Update and LateUpdate repeat the move
 * each frame.
 */
using UnityEngine;

[System.Serializable]
public class MinimapObject : MonoBehaviour {
	public Transform ParentTransform;
	public bool MoveAsNeeded = true;
	public bool MoveOnStart = true;
	public bool FixRotation = true;
	public Material TheMaterial;
	public float FadeOutPerSecond = 0;
	public int FadeWait = 0;
	public float ScaleOutPerSecond = 0;
	public int MaxLife = -1;

	private Transform TheTransform;
	/// <summary>
	/// Set to 1 while fnMove runs and back to 0 before it returns, so it only blocks a call made
	/// during a move.
	/// </summary>
	int ifnMoveSate = 0;
	Renderer TheRender;
	bool bFirstFadeOut = true;

	/// <summary>
	/// Seconds of Update time since start, checked against FadeWait before fading begins.
	/// </summary>
	float iSinceUpdate = 0.001f;

	public void fnMove() {
		if(TheTransform == null) {TheTransform = transform;}
		if(ifnMoveSate == 0 && TheTransform != null) {
			ifnMoveSate = 1;
			if(TheTransform.position != ParentTransform.position) {TheTransform.position = ParentTransform.position;}
			Vector3 pos = TheTransform.position; pos.y = 250; TheTransform.position = pos;
			if(FixRotation) {
				TheTransform.eulerAngles = new Vector3(270,0,270);
			}
			ifnMoveSate = 0;
		}
	}

	public void LateUpdate() {
		if(ParentTransform && MoveAsNeeded) {fnMove();}
	}

	public void Update() {
		iSinceUpdate = iSinceUpdate + 1 * Time.deltaTime;

		if(ParentTransform && MoveAsNeeded) {fnMove();}
		if(FadeOutPerSecond > 0) {
			if(TheRender == null && GetComponent<Renderer>()) {TheRender = GetComponent<Renderer>();}
			// The first fade frame forces alpha to 1, so fading always starts from opaque.
			if(bFirstFadeOut) {bFirstFadeOut = false; Color startColor = TheRender.material.color; startColor.a = 1; TheRender.material.color = startColor;}
			
			// Example: FadeWait 2 and FadeOutPerSecond 0.5 keep the marker opaque for 2 seconds,
			// then take alpha to 0 over the next 2 seconds and hold it at 0.
			if(FadeWait <= 0 || iSinceUpdate >= FadeWait) {
				Color fadeColor = TheRender.material.color; fadeColor.a = fadeColor.a - FadeOutPerSecond * Time.deltaTime; TheRender.material.color = fadeColor;
				if(TheRender.material.color.a >= 1){Color maxColor = TheRender.material.color; maxColor.a = 1; TheRender.material.color = maxColor;} 
				else if(TheRender.material.color.a < 0){Color minColor = TheRender.material.color; minColor.a = 0; TheRender.material.color = minColor;}
			}
		}
		if(ScaleOutPerSecond > 0) {
			if(TheTransform == null) {TheTransform = transform;}
			Vector3 scale = TheTransform.localScale;
			// Each axis grows by the same amount, so a scale of 2 growing at 1 per second reaches
			// 3 after one second.
			scale.x = scale.x + ScaleOutPerSecond * Time.deltaTime;
			scale.y = scale.y + ScaleOutPerSecond * Time.deltaTime;
			scale.z = scale.z + ScaleOutPerSecond * Time.deltaTime;
			TheTransform.localScale = scale;
		}
	}

	public void Start() {
		TheTransform = transform;
		if(ParentTransform == null) {
			ParentTransform = TheTransform.parent;
		}
		if(ParentTransform && MoveOnStart) {fnMove();}
		// MaxLife is in seconds; zero or negative means the object is never destroyed here.
		if(MaxLife > 0) {Destroy(this.gameObject, MaxLife);}
	}
}
