/*
 * Load hands the path unchanged to Unity's Resources.Load and returns its result.
 */
using Common;
using UnityEngine;

namespace UnityAssetEx
{
    public class ResourceManager : Singleton<ResourceManager>
    {
        public Object Load(string path)
        {
            return Resources.Load(path);
        }
    }
}
