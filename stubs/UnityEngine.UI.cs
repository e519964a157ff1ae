// Stand-in for the Unity engine's UI and event-system types (plain stand-in, written from the game's
// callers): Text and Image hold the data the game reads and writes; nothing is drawn,
// so EventSystem.RaycastAll finds nothing.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic { }

    public class Toggle : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        static EventSystem shared;

        /// <summary>The shared stand-in event system, made on first use.</summary>
        public static EventSystem current => shared ??= new EventSystem();

        /// <summary>There is no renderer, so no UI element is ever under the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
