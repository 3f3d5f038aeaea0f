using UnityEngine;

/// <summary>
/// An interface containing some method for determining if an element is draggable by a mouse event. To operate, it is neccissary that there is somme Raycast Target function that returns some element implementing this interface.
/// </summary>
public interface ICanDrag
{
    /// <summary>
    /// Determines if can drag some element based off of hit results from a raycast mouse drag event.
    /// </summary>
    /// <returns><c>true</c>, if drag can operate, <c>false</c> otherwise.</returns>
    /// <param name="screenPoint">Location clicked converted to screen space.</param>
    /// <param name="camera">Camera attempting the drag operation.</param>
    bool CanDrag(Vector2 screenPoint, Camera camera);
}
