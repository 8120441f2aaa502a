// Stand-in for Unity's UI and event system (part of the engine, not rebuilt): texts, images and
// buttons hold their state; a raycaster finds the images under a point.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color;
        public int fontSize;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>The host presses a button by invoking onClick, as the scene wires it.</summary>
    public class Button : Behaviour
    {
        public Image image;
        public UnityEvent onClick = new UnityEvent();
    }

    public class GraphicRaycaster : Behaviour
    {
        /// <summary>The active objects under this one that carry an Image and whose rect holds the point, topmost first.</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var hits = new List<RaycastResult>();
            Collect(transform, eventData.position, hits);
            hits.Reverse();
            resultAppendList.AddRange(hits);
        }

        static void Collect(Transform t, Vector3 point, List<RaycastResult> hits)
        {
            if (!t.gameObject.activeSelf) return;
            RectTransform rt = t.GetComponent<RectTransform>();
            if (rt && t.GetComponent<Image>() && rt.rect.Contains(point - t.position))
                hits.Add(new RaycastResult { gameObject = t.gameObject });
            foreach (Transform child in t.children) Collect(child, point, hits);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class PointerEventData
    {
        public Vector3 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
