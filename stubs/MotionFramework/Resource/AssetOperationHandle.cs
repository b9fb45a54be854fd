// Stand-in for MotionFramework (an outside library): AssetOperationHandle, the caller's handle on a
// loaded asset. Release gives the reference back; ResourceManager.UnloadUnusedAssets then drops
// assets and bundles nobody holds.
using UnityEngine;

namespace MotionFramework.Resource
{
    public struct AssetOperationHandle
    {
        AssetProvider provider;

        internal AssetOperationHandle(AssetProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>The loaded asset, or null (load failed, or this handle was released).</summary>
        public UnityEngine.Object AssetObject { get { return provider?.AssetObject; } }

        /// <summary>All the sub assets (LoadSubAssetsSync), or null.</summary>
        public UnityEngine.Object[] AllAssets { get { return provider?.AllAssets; } }

        /// <summary>A new instance of the asset when it is a GameObject, else null.</summary>
        public GameObject InstantiateObject
        {
            get
            {
                var prefab = AssetObject as GameObject;
                if (prefab == null)
                    return null;
                return UnityEngine.Object.Instantiate(prefab);
            }
        }

        /// <summary>Gives the reference back; this handle is empty afterwards. Releasing again does nothing.</summary>
        public void Release()
        {
            if (provider == null)
                return;
            provider.Release();
            provider = null;
        }
    }
}
