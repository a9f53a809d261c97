/*
 * Gem component that carries its GEM_TYPE and offers delayed switches for its animation and mesh
 * renderers. Start points the forwarders on its view/@model child at this root object, so triggers
 * on the model reach the gem.
 */
using System.Collections;
using UnityEngine;

public class GemScript : MonoBehaviour {
	public GEM_TYPE type = GEM_TYPE.NONE;
	
	void Start() {
		Transform view = transform.FindChild("view/@model");
		ForwardTriggerToGameObjectAction[] clickables = view.GetComponents<ForwardTriggerToGameObjectAction>();
		foreach (ForwardTriggerToGameObjectAction clickable in clickables) {
			clickable.gameObjectToForward = gameObject;
		}
	}
	
	public void DisableAnimation(float delay) {
		StartCoroutine(DisableAnimationCoroutine(delay));
	}
	
	private IEnumerator DisableAnimationCoroutine(float delay) {
		yield return new WaitForSeconds(delay);
		animation.enabled = false;
	}
	
	public void DisableRenderer(float delay) {
		StartCoroutine(EnableRendererCoroutine(delay, false));
	}
	
	public void EnableRenderer(float delay) {
		StartCoroutine(EnableRendererCoroutine(delay, true));
	}
	
	/// <summary>
	/// After the delay, every MeshRenderer on the gem and its children is set to the same enabled
	/// state.
	/// </summary>
	private IEnumerator EnableRendererCoroutine(float delay, bool enable) {
		yield return new WaitForSeconds(delay);
		foreach (MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>()) {
			renderer.enabled = enable;
		}
	}

}
