/*
 * Every dialog is a per-type singleton whose view is built on demand. Load instantiates the prefab
 * named by fileName, adds the behaviour and calls its Init to bind widgets, registers the dialog
 * with UIManager, runs the dialog's own Init and RegisterEvent, and leaves the view inactive.
 * Reading uiBehaviour or calling SetVisible(true) triggers Load, so any member that touches
 * widgets may build the view; Prepared, IsVisible, Refresh and SetVisible(false) do not.
 * DlgBehaviourBase and WidgetFactory supply the path lookup and the blank fallback widgets that
 * behaviours use while binding.
 */
using UnityEngine;

namespace Client.UI.UICommon
{
    /// <summary>
    /// What UIManager needs of every dialog, whatever its behaviour type.
    /// </summary>
    public interface IXUIDlg
    {
        /// <summary>
        /// Names the prefab under Resources/UI and also becomes the name of the instantiated view
        /// node.
        /// </summary>
        string fileName { get; }
        int layer { get; }
        /// <summary>
        /// Bit flags that UIManager tests against a mask in CloseAllDlg and ResetAllDlg.
        /// </summary>
        uint Type { get; }
        bool IsVisible();
        void SetVisible(bool bVisible);
        void Reset();
        void Update();
    }

    /// <summary>
    /// A dialog: one instance per type, built from its view (Resources/UI/fileName) on first
    /// need, hidden until shown.
    /// </summary>
    public abstract class DlgBase<TDlg, TBehaviour> : IXUIDlg
        where TDlg : DlgBase<TDlg, TBehaviour>, new()
        where TBehaviour : DlgBehaviourBase, new()
    {
        /// <summary>
        /// Static in a generic class, so each closed DlgBase type keeps its own instance.
        /// </summary>
        private static TDlg s_singleton;
        private TBehaviour m_uiBehaviour;

        public static TDlg singleton
        {
            get
            {
                if (s_singleton == null)
                {
                    // Only the plain object is created here; the view does not exist until Load
                    // runs.
                    s_singleton = new TDlg();
                }
                return s_singleton;
            }
        }

        /// <summary>
        /// Reading the behaviour loads the dialog when it is not yet built.
        /// </summary>
        public TBehaviour uiBehaviour
        {
            get
            {
                if (m_uiBehaviour == null)
                {
                    Load();
                }
                return m_uiBehaviour;
            }
        }

        public abstract string fileName { get; }
        public virtual int layer { get { return 0; } }
        /// <summary>
        /// With the default of 0, a dialog never matches any mask in CloseAllDlg or ResetAllDlg.
        /// </summary>
        public virtual uint Type { get { return 0u; } }
        /// <summary>
        /// Lets callers test for a built view without the loading side effect of uiBehaviour.
        /// </summary>
        public bool Prepared { get { return m_uiBehaviour != null; } }

        public void Load()
        {
            // Makes Load safe to call repeatedly; the view is instantiated at most once per
            // dialog.
            if (m_uiBehaviour != null)
            {
                return;
            }
            GameObject view = Object.Instantiate(Resources.Load<GameObject>("UI/" + fileName)) as GameObject;
            // Overwrites the name Unity gives a clone, so the node is named exactly fileName.
            view.name = fileName;
            m_uiBehaviour = view.AddComponent<TBehaviour>();
            // The behaviour binds its widget fields before the dialog's Init and RegisterEvent
            // run, so those two can use the fields.
            m_uiBehaviour.Init();
            UIManager.singleton.Register(this);
            Init();
            RegisterEvent();
            // Deactivated last, so a freshly loaded dialog stays hidden until SetVisible(true)
            // activates it.
            view.SetActive(false);
        }

        public virtual void SetVisible(bool bVisible)
        {
            if (bVisible)
            {
                Load();
            }
            else if (m_uiBehaviour == null)
            {
                // Hiding a dialog that was never loaded does nothing and does not build it.
                return;
            }
            m_uiBehaviour.CachedGameObject.SetActive(bVisible);
            if (bVisible)
            {
                // Runs on every show, even when the view was already active; DlgTop resets its
                // pause flag here.
                OnShow();
            }
        }

        public bool IsVisible()
        {
            // Uses activeSelf, so the result reflects the view's own flag and ignores any inactive
            // parent.
            return m_uiBehaviour != null && m_uiBehaviour.CachedGameObject.activeSelf;
        }

        public void Refresh()
        {
            // Refresh on an unloaded dialog is skipped rather than loading it.
            if (m_uiBehaviour != null)
            {
                OnRefresh();
            }
        }

        public virtual void Init()
        {
        }

        public virtual void Reset()
        {
        }

        public virtual void RegisterEvent()
        {
        }

        /// <summary>
        /// UIManager calls this once per frame, and only while the dialog is visible.
        /// </summary>
        public virtual void Update()
        {
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnRefresh()
        {
        }
    }

    /// <summary>
    /// Base of every dialog's behaviour: resolves a path under the dialog root to the widget
    /// there.
    /// </summary>
    public class DlgBehaviourBase : MonoBehaviour
    {
        public Transform CachedTransform { get { return transform; } }
        public GameObject CachedGameObject { get { return gameObject; } }

        public virtual void Init()
        {
        }

        public IXUIObject GetUIObject(string path)
        {
            // The path is relative to the view root. The result is null when the node is missing
            // or carries no widget component.
            Transform tf = transform.Find(path);
            return tf == null ? null : tf.GetComponent<IXUIObject>();
        }
    }

    public static class WidgetFactory
    {
        /// <summary>
        /// Maps each widget interface to the component type created for it; requesting an unlisted
        /// interface throws KeyNotFoundException.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<System.Type, System.Type> s_widgetTypes = new System.Collections.Generic.Dictionary<System.Type, System.Type>
        {
            { typeof(IXUIButton), typeof(XUIButton) },
            { typeof(IXUILabel), typeof(XUILabel) },
            { typeof(IXUISprite), typeof(XUISprite) },
            { typeof(IXUICheckBox), typeof(XUICheckBox) },
            { typeof(IXUIGroup), typeof(XUIGroup) },
            { typeof(IXUIPicture), typeof(XUIPicture) },
            { typeof(IXUIProgress), typeof(XUIProgress) },
            { typeof(IXUIList), typeof(XUIList) },
        };

        /// <summary>
        /// A blank widget on a node of its own, standing in for one missing from a view.
        /// </summary>
        public static T CreateWidget<T>()
        {
            // The node is named after the interface, for example IXUIGroup, and has no parent, so
            // it sits outside every dialog view.
            GameObject go = new GameObject(typeof(T).Name);
            return (T)(object)go.AddComponent(s_widgetTypes[typeof(T)]);
        }
    }

    public class UINodeBehaviour
    {
        public enum EnumUIHierarchyLayer
        {
            eUILayerPlot = -3,
        }
    }
}
