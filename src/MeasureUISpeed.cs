/*
 * Estimates this element's world-space velocity each physics step from its position change over
 * fixedDeltaTime, optionally averaged over the last smoothing samples.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeasureUISpeed : MonoBehaviour {
	public Vector3 velocity;					// Скорость элемента
	private Vector3 savedPosition;
	private RectTransform rt;
	public int smoothing = 1;
	private List<Vector3> list;

	// Use this for initialization
	void Start () {
		this.list = new List<Vector3> ();
		this.smoothing = this.smoothing > 1 ? this.smoothing : 1;
		this.velocity = new Vector3 (0, 0, 0);
		this.rt = this.GetComponent<RectTransform> ();
		if (rt) {
			this.savedPosition = this.rt.position;
		}
	}
	
	void FixedUpdate () {
		if (this.rt) {
			Vector3 velocity = (rt.position - savedPosition) / Time.fixedDeltaTime;
			this.velocity = SmoothVector3 (velocity, this.smoothing);
			this.savedPosition = rt.position;
		}
	}

	// Сглаживание траекторий 
	private Vector3 SmoothVector3(Vector3 v, int k) {
		if (k > 1) {
			// Обрезать лишний конец!
			for (int i = list.Count - 1; i >= k - 1; i--) {
				this.list.RemoveAt (i);
			}
			this.list.Insert (0, v); 
			Vector3 sum = new Vector3 (0, 0, 0);
			for (int i = 0; i < list.Count; i++) {
				sum += list [i];
			}
			return sum / this.list.Count;
		}
		return v;
	}

}
