/*
 * Shows a wealth boss whose look depends on a level from 1 to 4 and whose panel shows a current
 * value. Init reads the level and value from Handler.inst. A god_of_wealth_up event, listened to
 * only while the object is enabled, updates the value every time and redraws the upgrade visuals
 * only when the new level is higher. A smoke effect plays at Start and on each upgrade, and bullet
 * hits now and then play a hurt animation that a delayed call undoes.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class FishView1512 : FishView
    {
        public GameObject yuanbaoGo;
        public GameObject yuruyiGo;
        public GameObject caishendaoGo;
        public GameObject somkeEffect;
        public GameObject[] bodyEffects;
        public GameObject hurtEffect;
        public GameObject dieRootGo;
        public Animator caishendaoAnimator;

        public int level;
        public SpriteRenderer panelRenderer;
        /// <summary>
        /// Indexed by level minus 1, so it needs an entry for every level in use.
        /// </summary>
        public Sprite[] sprites;

        // 招财猫价值
        public int value = 300;

        //招财猫最大价值
        public int maxValue = 5000;

        //展示猫个个数
        public TextMesh panelText;

        private void Start()
        {
            PlaySmokeEffect();
        }
        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
			ShowStandAction(Handler.inst.goldOfWealthLevel);
            SetPanelText(Handler.inst.goldOfWealthValue);
            SetBodyEffect(Handler.inst.goldOfWealthLevel);

            // Level 1 picks sprites[0]; a level of 0 or below would index out of range.
            panelRenderer.sprite = sprites[Handler.inst.goldOfWealthLevel-1];

            level = Handler.inst.goldOfWealthLevel;

            value = Handler.inst.goldOfWealthValue;
        }

        private void OnEnable()
        {
            EventCenter.Listen("god_of_wealth_up", OnEvtFishUpgrade);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("god_of_wealth_up", OnEvtFishUpgrade);
        }

        /// <summary>
        /// Expects arr as level, value and maximum value, each boxed as int; the locals hide the
        /// fields, hence the this. assignments.
        /// </summary>
        private void OnEvtFishUpgrade(params object[] arr)
        {
            int lev = (int)arr[0];
            int value = (int)arr[1];
            int maxValue = (int)arr[2];

            this.value = value;

            this.maxValue = maxValue;

            SetPanelText(value);

            //招财猫发生变化
            if (lev > level)
            {
                // The level never goes down here: an equal or lower level still updates the number
                // but keeps the current visuals.
                level = lev;

                ShowStandAction(level);

                panelRenderer.sprite = sprites[level - 1];

                PlaySmokeEffect();

                SetBodyEffect(level);
            }
        }

        /// <summary>
        /// Levels 1 and 2 show the same objects and differ only in the stand clip, and level 4 also
        /// drives the separate animator; any level outside 1 to 4 changes nothing.
        /// </summary>
        private void ShowStandAction(int level)
        {
            if (level == 1)
            {
                Debug.LogWarning("level == 1");

                yuanbaoGo.gameObject.SetActive(true);
                yuruyiGo.gameObject.SetActive(false);
                caishendaoGo.gameObject.SetActive(false);

                animatorBone.CrossFade("Stand", 0.2f);
            }
            else if (level == 2)
            {
                Debug.LogWarning("level == 2");

                yuanbaoGo.gameObject.SetActive(true);
                yuruyiGo.gameObject.SetActive(false);
                caishendaoGo.gameObject.SetActive(false);
                animatorBone.CrossFade("Stand2", 0.2f);
            }
            else if (level == 3)
            {
                Debug.LogWarning("level == 3");

                yuanbaoGo.gameObject.SetActive(false);
                yuruyiGo.gameObject.SetActive(true);
                caishendaoGo.gameObject.SetActive(false);
                animatorBone.CrossFade("Stand3", 0.2f);
            }
            else if (level == 4)
            {
                Debug.LogWarning("level == 4");

                yuanbaoGo.gameObject.SetActive(true);
                yuruyiGo.gameObject.SetActive(false);
                caishendaoGo.gameObject.SetActive(true);
                animatorBone.CrossFade("Stand4", 0.2f);
                caishendaoAnimator.CrossFade("Stand4", 0.2f);
            }
        }

        private void SetPanelText(int value)
        {
            panelText.text = value.ToString();
        }

        private void PlaySmokeEffect()
        {
               // Loads the prefab under this transform, enlarges it 1.7 times and removes it after
               // two seconds.
               GameObject go = Asset.LoadPrefab(this.transform,"effect","caishen_zhedang",true);
                go.transform.localScale *= 1.7f;
                Destroy(go, 2f);
        }

        private void SetBodyEffect(int _level)
        {
            // Assumes exactly four body effects: all are turned off, then only the one for the
            // level is turned on, e.g. level 3 leaves bodyEffects[2] active.
            for (int i = 0; i < 4; i++)
            {
                bodyEffects[i].SetActive(false);
            }

            bodyEffects[_level - 1].SetActive(true);
        }

        private void PlaySpecialAni()
        {
        }

        public override void OnBulletHit()
        {
            base.OnBulletHit();

            //招财猫受击动作
            if (UnityEngine.Random.Range(0f, 1f) < 0.01f)
            {
                // About a 1 in 100 chance per hit; the state check stops the hurt clip from
                // restarting while it is already playing.
                if (!animatorBone.GetCurrentAnimatorStateInfo(0).IsName("Binsi"))
                {
                    animatorBone.CrossFade("Binsi", 0.2f);

                    // Called by name, so renaming OnHitEffectEnd breaks it; after 1.05 s the stand
                    // clip and hurt effect are restored.
                    Invoke("OnHitEffectEnd", 1.05f);

                    //播放特效

                    hurtEffect.SetActive(true);
                }

            }
        }

        public void OnHitEffectEnd()
        {
            // Returns to the stand clip for the current level, which may have changed during the
            // hurt clip.
            ShowStandAction(level);

            hurtEffect.SetActive(false);
        }

        public override void Die(int reason, int seatId = 0, System.Collections.Generic.List<MsgCommonItem> items = null)
        {
            // Bullet deaths play the seat's death sound and termination runs a fade action; other
            // reasons do nothing here.
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_BULLET:
                    DieAudioEffect(seatId);
                    break;
                case Fish.FISH_DIE_REASON_TERMINATE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
            }
        }

        private void Bigger(GameObject go, float size)
        {
        }
    }
}
