/*
 * Widget interfaces that dialogs program against, with MonoBehaviour implementations that live as
 * components on view nodes. Button, check box and group widgets keep one handler per event:
 * registering stores the new handler over the previous one, and the widgets ignore the bool each
 * handler returns. Label, sprite and progress widgets only store the value they are given. Lists
 * and list items resolve their contents from child nodes each time they are asked, so the results
 * follow the current hierarchy.
 */
using UnityEngine;

namespace Client.UI.UICommon
{
    /// <summary>
    /// The bool result is returned by handlers but discarded by every widget shown here.
    /// </summary>
    public delegate bool ButtonClickEventHandler(IXUIButton button);
    public delegate bool CheckBoxOnCheckEventHandler(IXUICheckBox checkBox);
    public delegate bool ObjectEventHandler(IXUIObject uiObject);
    public delegate bool DragEventHandler(IXUIObject uiObject, Vector2 delta);

    public interface IXUIObject
    {
        Transform CachedTransform { get; }
        GameObject CachedGameObject { get; }
        void SetVisible(bool bVisible);
        bool IsVisible();
    }

    public interface IXUIButton : IXUIObject
    {
        void RegisterClickEventHandler(ButtonClickEventHandler handler);
    }

    public interface IXUILabel : IXUIObject
    {
        void SetText(string text);
        string GetText();
    }

    public interface IXUISprite : IXUIObject
    {
        void SetSprite(string spriteName);
    }

    public interface IXUICheckBox : IXUIObject
    {
        /// <summary>
        /// Flipped by a click on XUICheckBox; setting it directly does not call the check handler.
        /// </summary>
        bool bChecked { get; set; }
        void RegisterOnCheckEventHandler(CheckBoxOnCheckEventHandler handler);
    }

    public interface IXUIGroup : IXUIObject
    {
        void RegisterClickEventHandler(ObjectEventHandler handler);
        void RegisterDragEventHandler(DragEventHandler handler);
        void RegisterPressDownEventHandler(ObjectEventHandler handler);
        void RegisterDragReleaseEventHandler(ObjectEventHandler handler);
    }

    public interface IXUIPicture : IXUIObject
    {
    }

    public interface IXUIProgress : IXUIObject
    {
        /// <summary>
        /// Stored as given by XUIProgress, with no clamping to any range.
        /// </summary>
        float Value { get; set; }
    }

    public interface IXUIList : IXUIObject
    {
        int Count { get; }
        /// <summary>
        /// Returns null for an index outside 0 to Count - 1.
        /// </summary>
        IXUIListItem GetItemByIndex(int index);
    }

    public interface IXUIListItem : IXUIObject
    {
        IXUIObject GetUIObject(string path);
    }

    /// <summary>
    /// A widget is a component on its node: visibility is the node's active flag, and the touch
    /// messages the player sends (OnClick, OnPress, OnDrag) reach the registered handlers.
    /// </summary>
    public class XUIObject : MonoBehaviour, IXUIObject
    {
        public Transform CachedTransform { get { return transform; } }
        public GameObject CachedGameObject { get { return gameObject; } }

        public void SetVisible(bool bVisible)
        {
            // Changes only this node's own active flag; children follow it in the hierarchy.
            gameObject.SetActive(bVisible);
        }

        public bool IsVisible()
        {
            return gameObject.activeSelf;
        }
    }

    public class XUIButton : XUIObject, IXUIButton
    {
        private ButtonClickEventHandler m_clickHandler;

        public void RegisterClickEventHandler(ButtonClickEventHandler handler)
        {
            // Replaces any earlier handler, and passing null turns click handling off.
            m_clickHandler = handler;
        }

        /// <summary>
        /// Reached by message name rather than by direct call, which is why it can be private.
        /// </summary>
        private void OnClick()
        {
            if (m_clickHandler != null)
            {
                m_clickHandler(this);
            }
        }
    }

    public class XUILabel : XUIObject, IXUILabel
    {
        private string m_text = "";

        public void SetText(string text)
        {
            // A null text is stored as an empty string, so GetText never returns null.
            m_text = text ?? "";
        }

        public string GetText()
        {
            return m_text;
        }
    }

    public class XUISprite : XUIObject, IXUISprite
    {
        public string SpriteName { get; private set; }

        public void SetSprite(string spriteName)
        {
            // Only records the name; nothing in this class displays it.
            SpriteName = spriteName;
        }
    }

    public class XUIPicture : XUIObject, IXUIPicture
    {
    }

    public class XUIProgress : XUIObject, IXUIProgress
    {
        public float Value { get; set; }
    }

    public class XUICheckBox : XUIObject, IXUICheckBox
    {
        private CheckBoxOnCheckEventHandler m_checkHandler;

        public bool bChecked { get; set; }

        public void RegisterOnCheckEventHandler(CheckBoxOnCheckEventHandler handler)
        {
            m_checkHandler = handler;
        }

        private void OnClick()
        {
            // Toggles before the handler runs, so the handler reads the new state; an unchecked
            // box is already true when the handler sees it.
            bChecked = !bChecked;
            if (m_checkHandler != null)
            {
                m_checkHandler(this);
            }
        }
    }

    /// <summary>
    /// A touch area: a press followed by drags ends in a drag release when the press lifts; a
    /// click is its own message.
    /// </summary>
    public class XUIGroup : XUIObject, IXUIGroup
    {
        private ObjectEventHandler m_clickHandler;
        private DragEventHandler m_dragHandler;
        private ObjectEventHandler m_pressDownHandler;
        private ObjectEventHandler m_dragReleaseHandler;
        /// <summary>
        /// Marks whether any drag arrived since the last press down; it decides whether the release
        /// is reported.
        /// </summary>
        private bool m_bDragged = false;

        public void RegisterClickEventHandler(ObjectEventHandler handler) { m_clickHandler = handler; }
        public void RegisterDragEventHandler(DragEventHandler handler) { m_dragHandler = handler; }
        public void RegisterPressDownEventHandler(ObjectEventHandler handler) { m_pressDownHandler = handler; }
        public void RegisterDragReleaseEventHandler(ObjectEventHandler handler) { m_dragReleaseHandler = handler; }

        private void OnClick()
        {
            if (m_clickHandler != null)
            {
                m_clickHandler(this);
            }
        }

        private void OnPress(bool bDown)
        {
            if (bDown)
            {
                // Each press starts undragged, so a drag left over from an earlier press cannot
                // cause a release.
                m_bDragged = false;
                if (m_pressDownHandler != null)
                {
                    m_pressDownHandler(this);
                }
            }
            else if (m_bDragged)
            {
                m_bDragged = false;
                if (m_dragReleaseHandler != null)
                {
                    m_dragReleaseHandler(this);
                }
            }
        }

        private void OnDrag(Vector2 delta)
        {
            // Set before the handler so the following release is reported even if no drag handler
            // is registered.
            m_bDragged = true;
            if (m_dragHandler != null)
            {
                m_dragHandler(this, delta);
            }
        }
    }

    public class XUIListItem : XUIObject, IXUIListItem
    {
        public IXUIObject GetUIObject(string path)
        {
            // Same lookup as DlgBehaviourBase.GetUIObject, rooted at this item's node instead of a
            // dialog view.
            Transform tf = transform.Find(path);
            return tf == null ? null : tf.GetComponent<IXUIObject>();
        }
    }

    /// <summary>
    /// The items are the child nodes that carry a list item widget, in sibling order.
    /// </summary>
    public class XUIList : XUIObject, IXUIList
    {
        /// <summary>
        /// Rescans the children on each read, so it reflects nodes added or removed since the last
        /// call.
        /// </summary>
        public int Count { get { return Items().Count; } }

        public IXUIListItem GetItemByIndex(int index)
        {
            System.Collections.Generic.List<IXUIListItem> items = Items();
            // Out-of-range indexes give null rather than throwing.
            return index >= 0 && index < items.Count ? items[index] : null;
        }

        private System.Collections.Generic.List<IXUIListItem> Items()
        {
            System.Collections.Generic.List<IXUIListItem> items = new System.Collections.Generic.List<IXUIListItem>();
            for (int i = 0; i < transform.childCount; i++)
            {
                // Children without an item component are skipped and take no index; with children
                // A (item), B (none) and C (item), index 1 is C and Count is 2.
                IXUIListItem item = transform.GetChild(i).GetComponent<IXUIListItem>();
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }
    }
}
