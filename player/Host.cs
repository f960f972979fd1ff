// Stand-in for the host program (the Unity player): it boots the build and plays the typed commands as the
// engine's input would (wait, click, tap, drag, back, type, show, scene, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>The host's part of the engine: boots the build and answers the typed commands
    /// (wait, click, tap, drag by or drag to, back, type, show, scene, quit).</summary>
    public class Host
    {
        const int DragFrames = 10;
        readonly TextWriter m_Out;

        public Host(TextWriter output) { m_Out = output; }

        /// <summary>Loads build index 0 and runs its first frame.</summary>
        public void Boot()
        {
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadScene(0);
            Engine.Step();
        }

        /// <summary>Plays one command line; false when it is quit. Scripts waiting for Start run it first, as before any
        /// input in the engine; what the game's code throws is logged as the engine's console does, and play goes on.</summary>
        public bool Execute(string line)
        {
            try
            {
                Engine.StartPending();
                return Command(line);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return true;
            }
        }

        bool Command(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "wait":
                    float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
                    Engine.Run(seconds);
                    Say($"waited {seconds.ToString(CultureInfo.InvariantCulture)} s");
                    break;
                case "scene":
                    Scene scene = SceneManager.GetActiveScene();
                    Say($"scene {scene.name} (build index {scene.buildIndex})");
                    break;
                case "show":
                    GameObject shown = Find(rest, false);
                    if (shown == null) Say("not found: " + rest);
                    else Show(shown, 0);
                    break;
                case "click":
                    Click(rest);
                    break;
                case "drag" when words.Length >= 4 && words[^2] == "to":
                    DragTo(string.Join(" ", words.Skip(1).Take(words.Length - 3)), words[^1]);
                    break;
                case "drag" when words.Length >= 4:
                    Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)),
                        float.Parse(words[^2], CultureInfo.InvariantCulture), float.Parse(words[^1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "back":
                    bool handled = TabTale.BackButtonService.PressBack();
                    Engine.Step();
                    Say(handled ? "back" : "nothing listens to the back key");
                    break;
                case "type":
                    UnityEngine.UI.InputField field = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.InputField>().FirstOrDefault(f => f.isFocused);
                    if (field == null) { Say("no input field to type in"); break; }
                    field.text = rest;
                    field.EndEdit();
                    Engine.Step();
                    Say("typed " + rest);
                    break;
                case "quit":
                    return false;
                default:
                    Say("unknown command: " + line.Trim());
                    break;
            }
            return true;
        }

        void Say(string text) => m_Out.WriteLine(text);

        /// <summary>UI objects (with a RectTransform) take pointer events from the event system; other objects are
        /// touched through the pointer, where the main camera sees them.</summary>
        static bool IsUi(GameObject go) => go.transform is RectTransform;

        /// <summary>Why the UI object takes no pointer event now, or null: no enabled event system (touch is off),
        /// or a canvas group above it that blocks raycasts.</summary>
        static string UiRefusal(GameObject target)
        {
            if (EventSystem.current == null) return "touch is off";
            if (BlocksRaycasts(target)) return "blocked";
            return TopmostAbove(target, UiScreenPoint(target)) is GameObject above ? "under " + above.name : null;
        }

        static bool BlocksRaycasts(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.blocksRaycasts) return true;
            return false;
        }

        /// <summary>The topmost graphic that takes raycasts at that screen point, when it is drawn above the target and
        /// is not the target's own, as the event system picks it: a canvas of a higher sorting order above, and within
        /// a canvas later in the hierarchy (a later sibling, a child) above earlier.</summary>
        static GameObject TopmostAbove(GameObject target, Vector2 point)
        {
            List<GameObject> order = new List<GameObject>();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Collect(root, order);
            List<GameObject> own = new List<GameObject>();
            Collect(target, own);
            (int sorting, int index) targetTop = (SortingOrder(target), order.IndexOf(own[^1]));
            GameObject top = null;
            (int sorting, int index) topKey = (int.MinValue, -1);
            for (int i = 0; i < order.Count; i++)
            {
                UnityEngine.UI.Graphic graphic = order[i].GetComponent<UnityEngine.UI.Graphic>();
                if (graphic == null || !graphic.raycastTarget || !graphic.isActiveAndEnabled || BlocksRaycasts(order[i])) continue;
                (int sorting, int index) key = (SortingOrder(order[i]), i);
                if (key.CompareTo(topKey) > 0 && Contains(graphic.rectTransform, point)) { top = order[i]; topKey = key; }
            }
            return top != null && !own.Contains(top) && topKey.CompareTo(targetTop) > 0 ? top : null;
        }

        static int SortingOrder(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas c && c.overrideSorting) return c.sortingOrder;
            return 0;
        }

        /// <summary>The rectangle's size: sizeDelta, plus the part of the parent's size between its anchors.</summary>
        static Vector2 Size(RectTransform rect)
        {
            Vector2 parent = rect.parent is RectTransform p ? Size(p) : Vector2.zero;
            Vector2 span = rect.anchorMax - rect.anchorMin;
            return rect.sizeDelta + new Vector2(span.x * parent.x, span.y * parent.y);
        }

        /// <summary>Whether the camera of its canvas shows the rectangle over that screen point.</summary>
        static bool Contains(RectTransform rect, Vector2 point)
        {
            Camera camera = rect.GetComponentInParent<Canvas>()?.worldCamera;
            if (camera == null) return false;
            Vector2 size = Size(rect), min = -new Vector2(rect.pivot.x * size.x, rect.pivot.y * size.y);
            Vector2 Corner(float x, float y) => camera.WorldToScreenPoint(rect.TransformPoint(new Vector3(min.x + x, min.y + y, 0f)));
            Vector2 origin = Corner(0f, 0f), across = Corner(size.x, 0f) - origin, up = Corner(0f, size.y) - origin, d = point - origin;
            float det = across.x * up.y - across.y * up.x;
            if (Mathf.Abs(det) < 1e-6f) return false;
            float u = (d.x * up.y - d.y * up.x) / det, v = (across.x * d.y - across.y * d.x) / det;
            return u >= 0f && u <= 1f && v >= 0f && v <= 1f;
        }

        void Click(string name)
        {
            GameObject target = Find(name, true);
            if (target == null) { Say("not found: " + name); return; }
            if (!IsUi(target)) { Say("not a UI object, tap it: " + name); return; }
            if (UiRefusal(target) is string refusal) { Say(refusal + ": " + name); return; }
            PointerEventData data = new PointerEventData { pointerPress = target };
            EventSystem.current.pointerOverObject = target;
            bool handled = Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            handled |= Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            handled |= Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            if (EventSystem.current != null) EventSystem.current.pointerOverObject = null;
            Engine.Step();
            Say(handled ? "clicked " + name : "nothing to click on " + name);
        }

        /// <summary>Where the main camera sees the 3-D object on the screen, or null when it does not.</summary>
        static Vector2? ScreenPoint(GameObject target)
        {
            Camera camera = Camera.main;
            if (camera == null) return null;
            Vector3 p = camera.WorldToScreenPoint(target.transform.position);
            if (p.z <= 0f || p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) return null;
            return new Vector2(p.x, p.y);
        }

        void Tap(string name)
        {
            GameObject target = Find(name, true);
            if (target == null) { Say("not found: " + name); return; }
            if (IsUi(target) && target.GetComponent<Collider>() == null) { Say("a UI object, click it: " + name); return; }
            if (!((IsUi(target) ? UiScreenPoint(target) : ScreenPoint(target)) is Vector2 at)) { Say("not seen: " + name); return; }
            Input.SetPointer(at, true);
            Engine.Step();
            Input.SetPointer(at, false);
            Engine.Step();
            Engine.Step();
            Say("tapped " + name);
        }

        void Drag(string name, float dx, float dy, bool hold = false)
        {
            GameObject target = Find(name, true);
            if (target == null) { Say("not found: " + name); return; }
            if (!IsUi(target))
            {
                if (!(ScreenPoint(target) is Vector2 at)) { Say("not seen: " + name); return; }
                Input.SetPointer(at, true);
                Engine.Step();
                for (int i = 1; i <= DragFrames; i++)
                {
                    Input.SetPointer(at + new Vector2(dx, dy) * ((float)i / DragFrames), true);
                    Engine.Step();
                }
                Input.SetPointer(at + new Vector2(dx, dy), false);
                Engine.Step();
                Say($"dragged {name} by {dx},{dy}");
                return;
            }
            if (UiRefusal(target) is string refusal) { Say(refusal + ": " + name); return; }
            // The finger is on the screen too: the pointer follows the drag from where the UI camera shows the object.
            Vector2 step = new Vector2(dx / DragFrames, dy / DragFrames);
            PointerEventData data = new PointerEventData { pointerPress = target, dragging = true, position = UiScreenPoint(target), delta = step };
            EventSystem.current.pointerOverObject = target;
            Input.SetPointer(data.position, true);
            bool handled = Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            handled |= Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            Engine.Step();
            for (int i = 0; i < (hold ? 2 : 1) * DragFrames; i++)
            {
                data.delta = i < DragFrames ? step : Vector2.zero;
                data.position += data.delta;
                Input.SetPointer(data.position, true);
                handled |= Send<IDragHandler>(target, h => h.OnDrag(data));
                Engine.Step();
            }
            handled |= Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
            handled |= Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            if (EventSystem.current != null) EventSystem.current.pointerOverObject = null;
            Input.SetPointer(data.position, false);
            Engine.Step();
            Say(handled ? $"dragged {name} by {dx},{dy}" : "nothing to drag on " + name);
        }

        /// <summary>Where the camera of its canvas shows the UI object on the screen.</summary>
        static Vector2 UiScreenPoint(GameObject target)
        {
            Camera camera = target.GetComponentInParent<Canvas>()?.worldCamera;
            return camera == null ? Vector2.zero : (Vector2)camera.WorldToScreenPoint(target.transform.position);
        }

        /// <summary>Drags the object (UI or 3-D) onto where the other one is seen on the screen; a UI object is held
        /// there for as long again, as a finger rests on its target.</summary>
        void DragTo(string name, string targetName)
        {
            GameObject source = Find(name, true), target = Find(targetName, true);
            if (source == null || target == null) { Say("not found: " + (source == null ? name : targetName)); return; }
            Vector2? from = IsUi(source) ? UiScreenPoint(source) : ScreenPoint(source);
            Vector2? to = IsUi(target) ? UiScreenPoint(target) : ScreenPoint(target);
            if (from == null || to == null) { Say("not seen: " + (from == null ? name : targetName)); return; }
            Drag(name, to.Value.x - from.Value.x, to.Value.y - from.Value.y, IsUi(source));
        }

        /// <summary>Gives the event to the first object, from the target up its parents, that handles it.</summary>
        static bool Send<T>(GameObject target, Action<T> call)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                    if (!(h is Behaviour b) || b.isActiveAndEnabled) call(h);
                return true;
            }
            return false;
        }

        /// <summary>The object of that name, or whose path ends with that path ("a/b").</summary>
        public static GameObject Find(string name, bool activeOnly)
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Collect(root, all);
            return all.FirstOrDefault(go => (!activeOnly || go.activeInHierarchy) && PathOf(go).EndsWith("/" + name));
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform) Collect(child.gameObject, all);
        }

        static string PathOf(GameObject go) => go.transform.parent == null ? "/" + go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        /// <summary>A component's name, with what it shows: a text, a sprite, a button's id or key.</summary>
        static string Describe(Component c)
        {
            switch (c)
            {
                case UnityEngine.UI.Text t: return $"Text \"{t.text}\"";
                case UnityEngine.UI.Image i when i.sprite != null: return $"Image {i.sprite.name}";
                case ZenmeNia.TallenorUINormalButton b: return $"{b.GetType().Name} [{(b.UseButtonID ? b.ButtonID.ToString() : b.ButtonKey)}]";
                default: return c.GetType().Name;
            }
        }

        void Show(GameObject go, int depth)
        {
            IEnumerable<string> parts = go.GetComponents<Component>().Where(c => !(c is Transform)).Select(Describe);
            Say($"{new string(' ', depth * 2)}{go.name}{(go.activeSelf ? "" : " [inactive]")} ({string.Join(", ", parts)})");
            foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
        }
    }
}
