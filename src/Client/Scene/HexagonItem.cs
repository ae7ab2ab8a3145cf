using Client.UI.UICommon;
using UnityEngine;

namespace Client.Scene
{
    /// <summary>
    /// A tile's object: a blank node whose label shows its level, a label that shows its bomblet
    /// ("B1" to "B3", empty without one), and a selection highlight child that the tools switch on.
    /// </summary>
    public class HexagonItem : MonoBehaviour
    {
        private int m_nLevel = 0;
        private XUILabel m_label = null;
        private XUILabel m_labelBomblet = null;
        private GameObject m_goSelected = null;

        public GameObject GameObjectCached { get { return gameObject; } }
        public Transform TransformCached { get { return transform; } }
        public GameObject GameObjectSelected { get { return m_goSelected; } }
        public int Level { get { return m_nLevel; } }

        public static HexagonItem Create()
        {
            GameObject go = new GameObject("Hexagon");
            HexagonItem item = go.AddComponent<HexagonItem>();
            item.m_goSelected = new GameObject("Selected");
            item.m_goSelected.transform.SetParent(go.transform);
            item.m_goSelected.SetActive(false);
            GameObject label = new GameObject("Label_Level");
            label.transform.SetParent(go.transform);
            item.m_label = label.AddComponent<XUILabel>();
            GameObject bomblet = new GameObject("Bomblet");
            bomblet.transform.SetParent(go.transform);
            item.m_labelBomblet = bomblet.AddComponent<XUILabel>();
            return item;
        }

        public void SetLevel(int nLevel)
        {
            m_nLevel = nLevel;
            m_label.SetText(nLevel.ToString());
        }

        /// <summary>
        /// Shows the bomblet the tile carries, or none.
        /// </summary>
        public void SetBomblet(EnumBombletType type)
        {
            m_labelBomblet.SetText(type == EnumBombletType.eBombletType_Undefined ? "" : "B" + (int)type);
        }

        /// <summary>
        /// Picked up by the finger: the tile grows a little until it is put down.
        /// </summary>
        public void OnDrag()
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        }
    }
}
