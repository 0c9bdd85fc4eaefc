// Stand-in for the Spine runtime for Unity (Spine.Unity.SkeletonAnimation, SkeletonDataAsset): skeletal 2D animation is art;
// the component keeps the data asset set on it and draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : Object
    {
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        // Rebuilds the skeleton from skeletonDataAsset: nothing to build here.
        public void Reset() { }
    }
}
