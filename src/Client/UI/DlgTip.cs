/*
 * A pop-up assembled at run time: CreatUI shows the dialog, which loads its view on first use, and
 * adds a named label or button node under the button group, while hiding destroys those nodes,
 * restarts the button numbering and drops the close event. ShowUIDlg is the ready-made form, with
 * one text label and one OK button. Because hiding clears the close event, SetCloseButtonEvent has
 * to be called after ShowUIDlg, which starts by hiding. Each button hides the dialog before
 * running its callback, so anything the callback adds to a new tip is kept.
 */
using Client.UI.UICommon;
using UnityEngine;

namespace Client.UI
{
    /// <summary>
    /// A pop-up whose title, text and buttons are placed on it by the caller; a button closes it
    /// and runs its callback, and so does the close button with the close event.
    /// </summary>
    public class DlgTip : DlgBase<DlgTip, DlgTipBehaviour>
    {
        public enum EnumDlgInitStyle
        {
            eDlgInit_Default,
        }

        public enum EnumUIStyle
        {
            eUIStyle_Title,
            eUIStyle_Text,
            eUIStyle_Button,
        }

        public class LabelInfo
        {
            public string text;
            public Color color;
            public Vector2 size;

            public LabelInfo(string text, Color color, Vector2 size)
            {
                this.text = text;
                this.color = color;
                this.size = size;
            }
        }

        public class SpriteInfo
        {
            public string spriteName;
            public Vector2 size;

            public SpriteInfo(string spriteName, Vector2 size)
            {
                this.spriteName = spriteName;
                this.size = size;
            }
        }

        public override string fileName { get { return "DlgTip"; } }
        public override int layer { get { return -7; } }

        /// <summary>
        /// Set by SetCloseButtonEvent, cleared on every hide and read only by the close button
        /// handler.
        /// </summary>
        private System.Action m_closeEvent = null;
        /// <summary>
        /// Index of the next button node, so the buttons are named Button_0, Button_1 and so on
        /// until the next hide sets it back to zero.
        /// </summary>
        private int m_nButtonCount = 0;

        public override void RegisterEvent()
        {
            ((IXUIButton)uiBehaviour.GetUIObject("Anchor_Middle/Button_Close")).RegisterClickEventHandler(OnButtonCloseClick);
        }

        /// <summary>
        /// Hiding removes the placed elements and the close event, so the next caller starts on
        /// an empty dialog.
        /// </summary>
        public override void SetVisible(bool bVisible)
        {
            base.SetVisible(bVisible);
            // Prepared is checked first, because reading uiBehaviour on an unloaded dialog would
            // load the view just to clear it.
            if (!bVisible && Prepared)
            {
                Transform group = uiBehaviour.m_Button_EnumGroup.CachedTransform;
                while (group.childCount > 0)
                {
                    Object.Destroy(group.GetChild(0).gameObject);
                }
                m_nButtonCount = 0;
                m_closeEvent = null;
            }
        }

        public void ShowUIDlg(EnumDlgInitStyle style, string text, System.Action onOk = null)
        {
            // Clears earlier content first. For example, ShowUIDlg(style, text, f) leaves
            // Label_Text at (0, 40) and Button_0, labelled OK, at (0, -65); a click on the button
            // hides the tip and then calls f.
            SetVisible(false);
            CreatUI(EnumUIStyle.eUIStyle_Text, new Vector2(0f, 40f), new LabelInfo(text, Color.white, new Vector2(30f, 30f)), null);
            CreatUI(EnumUIStyle.eUIStyle_Button, new Vector2(0f, -65f), new LabelInfo("OK", Color.white, new Vector2(30f, 30f)), null, onOk);
        }

        public void CreatUI(EnumUIStyle style, Vector2 pos, LabelInfo label, SpriteInfo sprite, System.Action onClick = null, int spriteOffsetX = 0, int labelOffsetX = 0)
        {
            // Runs OnShow again for each element, since SetVisible(true) does not check whether
            // the dialog is already shown.
            SetVisible(true);
            Transform group = uiBehaviour.m_Button_EnumGroup.CachedTransform;
            if (style == EnumUIStyle.eUIStyle_Button)
            {
                // The post-increment uses the current count in the name, so the second button of
                // one showing is Button_1.
                XUIButton button = CreateElement<XUIButton>("Button_" + m_nButtonCount++, group, pos);
                button.RegisterClickEventHandler(delegate (IXUIButton uiButton)
                {
                    SetVisible(false);
                    if (onClick != null)
                    {
                        onClick();
                    }
                    // The handler returns true whether or not a callback was given.
                    return true;
                });
                // The label and the optional sprite are children of the button and are offset only
                // along x from its centre.
                CreateElement<XUILabel>("Label", button.CachedTransform, new Vector2(labelOffsetX, 0f)).SetText(label.text);
                if (sprite != null)
                {
                    CreateElement<XUISprite>("Sprite", button.CachedTransform, new Vector2(spriteOffsetX, 0f)).SetSprite(sprite.spriteName);
                }
            }
            else
            {
                // Title and Text differ only in the node name; both become a plain label at pos.
                string name = style == EnumUIStyle.eUIStyle_Title ? "Label_Title" : "Label_Text";
                CreateElement<XUILabel>(name, group, pos).SetText(label.text);
            }
        }

        /// <summary>
        /// Call this after building the content with ShowUIDlg, because any hide in between resets
        /// it to null.
        /// </summary>
        public void SetCloseButtonEvent(System.Action closeEvent)
        {
            m_closeEvent = closeEvent;
        }

        private bool OnButtonCloseClick(IXUIButton uiButton)
        {
            // Copied first because SetVisible(false) sets m_closeEvent to null before the event
            // would run.
            System.Action closeEvent = m_closeEvent;
            SetVisible(false);
            if (closeEvent != null)
            {
                closeEvent();
            }
            return true;
        }

        /// <summary>
        /// The new node is placed at pos in the parent's local space and returned as the widget
        /// component added to it.
        /// </summary>
        private static T CreateElement<T>(string name, Transform parent, Vector2 pos) where T : XUIObject, new()
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.localPosition = pos;
            return go.AddComponent<T>();
        }
    }
}
