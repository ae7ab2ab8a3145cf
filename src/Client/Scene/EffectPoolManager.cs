using System.Collections;
using Common;
using UnityEngine;

namespace Client.Scene
{
    /// <summary>
    /// Places an effect where it plays. Effects are art, not rebuilt: each is a blank object
    /// named after the effect, removed when it has played.
    /// </summary>
    public class EffectPoolManager : Singleton<EffectPoolManager>
    {
        private const float EFFECT_TIME = 0.5f;

        public GameObject PlayEffect(string name, Vector3 pos, Vector3 rotation)
        {
            GameObject go = new GameObject(name);
            go.transform.position = pos;
            go.transform.eulerAngles = rotation;
            UnityGameEntry.Instance.StartCoroutine(RemoveAfter(go, EFFECT_TIME));
            return go;
        }

        public GameObject PlayTweenEffect(string name, Vector3 from, Vector3 to, float duration, Vector3 scaleFrom, Vector3 scaleTo)
        {
            GameObject go = new GameObject(name);
            go.transform.position = from;
            go.transform.localScale = scaleFrom;
            Client.UI.UIManager.singleton.BeginTweenPosition(go, duration, to);
            Client.UI.UIManager.singleton.BeginTweenScale(go, duration, scaleTo);
            UnityGameEntry.Instance.StartCoroutine(RemoveAfter(go, duration));
            return go;
        }

        private IEnumerator RemoveAfter(GameObject go, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Object.Destroy(go);
        }
    }
}
