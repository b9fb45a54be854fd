// Stand-in for Spine.Unity.SkeletonGraphic and SkeletonDataAsset (spine-unity): a UI graphic with
// an AnimationState that records what is played (see AnimationState.cs); nothing is drawn. The
// art is blank, so the state is always there (Unity's needs valid skeleton data); Awake plays
// startingAnimation if one is set, and Update advances the track time.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        public SkeletonDataAsset() { }
        public float scale { get; set; } = 0.01f;
        public void Clear() { }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        class Runtime
        {
            public readonly AnimationState state = new AnimationState();
            public readonly Skeleton skeleton = new Skeleton();
        }
        PerInstance<Runtime> runtime;
        Runtime R { get { return runtime.Get(this, () => new Runtime()); } }

        public string initialSkinName { get; set; } = "";
        public string startingAnimation { get; set; } = "";
        public bool startingLoop { get; set; }
        public float timeScale { get; set; } = 1f;
        public bool freeze { get; set; }
        public bool unscaledTime { get; set; }

        public AnimationState AnimationState { get { return R.state; } }
        public Skeleton Skeleton { get { return R.skeleton; } set { } }
        public bool IsValid { get { return true; } }

        public void Initialize(bool overwrite)
        {
            if (overwrite) runtime.Set(this, new Runtime());
            if (!string.IsNullOrEmpty(initialSkinName)) R.skeleton.SetSkin(initialSkinName);
            if (!string.IsNullOrEmpty(startingAnimation) && R.state.GetCurrent(0) == null)
                R.state.SetAnimation(0, startingAnimation, startingLoop);
        }

        public void Clear() { runtime.Set(this, new Runtime()); }

        protected override void Awake()
        {
            base.Awake();
            Initialize(false);
        }

        public virtual void Update()
        {
            if (freeze) return;
            Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        public virtual void Update(float deltaTime)
        {
            deltaTime *= timeScale;
            R.skeleton.Update(deltaTime);
            R.state.Update(deltaTime);
        }
    }
}
