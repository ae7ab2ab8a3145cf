/*
 * UIManager keeps every dialog that DlgBase.Load registers, and each call to Update runs Update on
 * the dialogs that are visible at that moment, then advances all running tweens. A tween moves a
 * node's local position or scale linearly from the value it had when begun to a target over a
 * duration, and it is dropped once it arrives. CloseAllDlg and ResetAllDlg apply to the dialogs
 * whose Type shares a bit with the mask. UITouch reports the pointer through Input.mousePosition.
 */
using System.Collections.Generic;
using Client.UI.UICommon;
using Common;
using UnityEngine;

namespace Client.UI
{
    /// <summary>
    /// The touch the player is making: its screen point.
    /// </summary>
    public class UITouch
    {
        /// <summary>
        /// The z of Input.mousePosition is dropped by the conversion to Vector2.
        /// </summary>
        public Vector2 Pos { get { return Input.mousePosition; } }
    }

    /// <summary>
    /// Keeps the loaded dialogs, updates the visible ones each frame and runs the position and
    /// scale tweens.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        private class Tween
        {
            public GameObject go;
            public bool bScale;
            public Vector3 from;
            public Vector3 to;
            public float duration;
            public float elapsed;
        }

        private readonly List<IXUIDlg> m_listDlg = new List<IXUIDlg>();
        private readonly List<Tween> m_listTween = new List<Tween>();
        private readonly UITouch m_touch = new UITouch();

        public UITouch CurrentTouch { get { return m_touch; } }
        public Camera UICamera { get { return Camera.main; } }
        public List<IXUIDlg> AllDlg { get { return m_listDlg; } }

        public void Register(IXUIDlg dlg)
        {
            // A dialog registered twice is kept once, so it is updated once per frame.
            if (!m_listDlg.Contains(dlg))
            {
                m_listDlg.Add(dlg);
            }
        }

        public void Update()
        {
            // Iterates a copy so that a dialog's Update can load and register further dialogs
            // without breaking the loop.
            foreach (IXUIDlg dlg in m_listDlg.ToArray())
            {
                if (dlg.IsVisible())
                {
                    dlg.Update();
                }
            }
            // A copy again, because finished tweens are removed inside the loop.
            foreach (Tween tween in m_listTween.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                // Example: with a duration of 0.5 and 0.25 elapsed, t is 0.5 and the value is
                // halfway. A duration of zero or less jumps straight to the target on the first
                // update.
                float t = tween.duration > 0f ? Mathf.Clamp01(tween.elapsed / tween.duration) : 1f;
                Vector3 value = tween.from + (tween.to - tween.from) * t;
                if (tween.bScale)
                {
                    tween.go.transform.localScale = value;
                }
                else
                {
                    tween.go.transform.localPosition = value;
                }
                // Removed only after the final value is written, so the node ends exactly on the
                // target.
                if (t >= 1f)
                {
                    m_listTween.Remove(tween);
                }
            }
        }

        public void CloseAllDlg(uint typeMask)
        {
            foreach (IXUIDlg dlg in m_listDlg.ToArray())
            {
                // Example: Type 2 with mask 3 matches, while Type 0 never does.
                if ((dlg.Type & typeMask) != 0)
                {
                    dlg.SetVisible(false);
                }
            }
        }

        public void ResetAllDlg(uint typeMask)
        {
            foreach (IXUIDlg dlg in m_listDlg.ToArray())
            {
                if ((dlg.Type & typeMask) != 0)
                {
                    dlg.Reset();
                }
            }
        }

        public void BeginTweenPosition(GameObject go, float duration, Vector3 localPos)
        {
            // The tween starts from the node's current value, so calling this mid-tween continues
            // from where the node is.
            BeginTween(go, false, go == null ? Vector3.zero : go.transform.localPosition, localPos, duration);
        }

        public void BeginTweenScale(GameObject go, float duration, Vector3 scale)
        {
            BeginTween(go, true, go == null ? Vector3.zero : go.transform.localScale, scale, duration);
        }

        /// <summary>
        /// A new tween of the same kind on the same object replaces the running one.
        /// </summary>
        private void BeginTween(GameObject go, bool bScale, Vector3 from, Vector3 to, float duration)
        {
            if (go == null)
            {
                return;
            }
            // Removing first keeps at most one tween per node and kind, so a position tween and a
            // scale tween can run together.
            m_listTween.RemoveAll(t => t.go == go && t.bScale == bScale);
            m_listTween.Add(new Tween { go = go, bScale = bScale, from = from, to = to, duration = duration });
        }
    }
}
