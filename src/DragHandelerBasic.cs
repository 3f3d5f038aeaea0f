/*
 * Lets a UI element be dragged with the pointer across its parent canvas's plane. OnBeginDrag
 * records the grab offset, brings the element to the front and turns off its raycast blocking so
 * targets beneath can receive the drop. OnBeginDrag and OnDrag both move it through
 * SetDraggedPosition, and OnEndDrag restores raycasts. The static itemBeingDragged exposes the
 * current item to other handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


 public class DragHandelerBasic : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
 {
     public static GameObject itemBeingDragged;

     public Vector3 startPosition;
	 private RectTransform rt;
	 private Canvas canvas;
	private Vector3 moveOffset3;			// Смещение положения при перемещении

     public void OnBeginDrag(PointerEventData eventData)
     {
		// Конвертируем положение на экране (пикселы) в положение в мире
		canvas = FindInParents<Canvas>(gameObject);
		if (canvas == null)
			return;
		rt = GetComponent<RectTransform> ();
		Debug.Log ("* OnBeginDrag: " + eventData.position);
		RectTransformUtility.ScreenPointToWorldPointInRectangle (rt, eventData.position, eventData.pressEventCamera, out moveOffset3);
		// This is the offset from the pivot to the grab point: grabbing at (110, 50) with the
		// pivot at (100, 40) gives (10, 10), so the element keeps that offset instead of snapping
		// its pivot to the pointer.
		moveOffset3 -= rt.TransformPoint (Vector3.zero);

         itemBeingDragged = gameObject;
         startPosition = transform.position;
		if (rt)
			rt.SetAsLastSibling ();
         CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		if (!canvasGroup)
			canvasGroup = gameObject.AddComponent<CanvasGroup>();
         canvasGroup.blocksRaycasts = false;
		
		this.SetDraggedPosition (eventData);
     }

     public void OnDrag(PointerEventData eventData)
     {
		this.SetDraggedPosition (eventData);
     }

     public void OnEndDrag(PointerEventData eventData)
     {
         itemBeingDragged = null;
         // Relies on the CanvasGroup that OnBeginDrag found or added.
         GetComponent<CanvasGroup>().blocksRaycasts = true;    
     }

	private void SetDraggedPosition(PointerEventData eventData) {
		Vector3 touchPos3;
		bool worldPointInRectangle = RectTransformUtility.ScreenPointToWorldPointInRectangle (canvas.transform as RectTransform, 
			eventData.position, eventData.pressEventCamera, out touchPos3);
		if (worldPointInRectangle) {
			// Moves only when the pointer projects onto the canvas plane; otherwise the element
			// stays put this frame.
			this.transform.position = touchPos3 - moveOffset3;
			this.transform.rotation = this.canvas.transform.rotation;
		}
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
         T comp = go.GetComponent<T>();
         
         if (comp != null)
             return comp;
         
         Transform t;
         
         t = go.transform.parent;
             
         while (t != null && comp == null)
         {
             comp = t.gameObject.GetComponent<T>();
             t = t.parent;
         }
         
         return comp;
     }
 }
