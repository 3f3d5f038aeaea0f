/*
 * Its Start method is empty, so the component does nothing at runtime.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class ShowHideCrossPromo : MonoBehaviour {

	void Start () {
	}
}
