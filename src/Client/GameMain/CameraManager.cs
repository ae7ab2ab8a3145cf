/*
 * Wraps the scene's main camera for the game code. Init caches the camera transform and attaches a
 * CameraShake component, which Shake then exposes. UpdatePosition moves the camera in 2D and
 * fetches Camera.main itself if Init has not run yet. SetSize reads Camera.main on every call
 * instead of using the cached transform.
 */
using UnityEngine;
using Client.GameMain;

namespace Client.GameMain
{
    /// <summary>
    /// 相机管理类
    /// </summary>

    public class CameraManager : global::Common.Singleton<CameraManager>
    {
        Transform m_tranMainCamera = null;

        private global::Effect.CameraShake m_shake;

        public global::Effect.CameraShake Shake
        {
            get { return m_shake; }
        }

        /// <summary>
        /// 初始化相机管理类
        /// </summary>
        public void Init()
        {
            if (null == m_tranMainCamera)
            {
                m_tranMainCamera = Camera.main.transform;
            }

            // Each call to Init adds another CameraShake component, and m_shake holds only the
            // most recent one.
            m_shake = m_tranMainCamera.gameObject.AddComponent<global::Effect.CameraShake>();

        }

        /// <summary>
        /// 更新相机位置
        /// </summary>
        /// <param name="pos"></param>
        public void UpdatePosition( UnityEngine.Vector2 pos)
        {
            if(null == m_tranMainCamera){
                m_tranMainCamera = Camera.main.transform;
            }
            // The z coordinate is always set to 0, so any depth offset the camera had is discarded
            // on every update.
            m_tranMainCamera.localPosition = new Vector3(pos.x,pos.y,0f);
        }

        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="size"></param>
        public void SetSize(int size)
        {
            Camera.main.orthographicSize = size;
        }
    }


}
