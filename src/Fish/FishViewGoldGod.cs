/*
 * Shows a god-of-wealth fish with levels 1 to 4. Init reads the level and value from Handler and
 * sets the stand animation, panel text, panel sprite and body effect. The god_of_wealth_up event
 * always refreshes the value but changes the visuals only when the level rises. Levels are 1-based
 * indexes into sprites, bodyEffects and bodyRenderers. Occasional bullet hits play a short hurt
 * animation before returning to the stand pose for the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class FishViewGoldGod : FishView
	{
		public GameObject somkeEffect;
		public GameObject[] bodyEffects;
		public GameObject[] bodyRenderers;

		public GameObject hurtEffect;

		[HideInInspector]
		public int level = 0;

		[HideInInspector]
		public int value = 300;

		[HideInInspector]
		public int maxValue = 5000;

		public SpriteRenderer panelRenderer;
		public Sprite[] sprites;

		public TextMesh panelText;

		public GameObject panel;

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
			// Level 1 selects sprites[0]; a level of 0 or below would index out of range.
			panelRenderer.sprite = sprites[Handler.inst.goldOfWealthLevel - 1];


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
		/// The event arguments are, in order, level, value and maxValue. Each must be a boxed int,
		/// because the unboxing casts throw otherwise.
		/// </summary>
		private void OnEvtFishUpgrade(params object[] arr)
		{
			int level = (int)arr[0];
			int value = (int)arr[1];
			int maxValue = (int)arr[2];

			this.value = value;
			this.maxValue = maxValue;

			SetPanelText(value);

			// Only an increase changes the visuals; an equal or lower level leaves them as they
			// are.
			if (level > this.level)
			{
				this.level = level;

				ShowStandAction(this.level);
				panelRenderer.sprite = sprites[this.level - 1];
				PlaySmokeEffect();
				SetBodyEffect(this.level);
			}
		}

		/// <summary>
		/// A level outside 1 to 4 leaves the current animation playing.
		/// </summary>
		private void ShowStandAction(int level)
		{
			if (level == 1)
			{
				Debug.LogWarning("level == 1");
				animatorBone.CrossFade("Stand", 0.2f);
			}
			else if (level == 2)
			{
				Debug.LogWarning("level == 2");
				animatorBone.CrossFade("Stand2", 0.2f);
			}
			else if (level == 3)
			{
				Debug.LogWarning("level == 3");
				animatorBone.CrossFade("Stand3", 0.2f);
			}
			else if (level == 4)
			{
				Debug.LogWarning("level == 4");
				animatorBone.CrossFade("Stand4", 0.2f);
			}
		}

		private void SetPanelText(int value)
		{
			panelText.text = value.ToString();
		}

		private void PlaySmokeEffect()
		{
			GameObject go = Asset.LoadPrefab(transform, "effect", "caishen_zhedang");
			go.transform.localScale *= 1.7f;
			UnityEngine.Object.Destroy(go, 2f);
		}

		private void SetBodyEffect(int _level)
		{
			// Expects at least four entries in both arrays. All are hidden first so that only the
			// matching level's pair stays active.
			for (int i = 0; i < 4; i++)
			{
				bodyEffects[i].SetActive(false);
				bodyRenderers[i].SetActive(false);
			}

			bodyEffects[_level - 1].SetActive(true);
			bodyRenderers[_level - 1].SetActive(true);
		}

		private void PlaySpecialAni()
		{

		}

		public override void OnBulletHit()
		{
			base.OnBulletHit();

			// About 1% of hits start the hurt animation, unless it is already playing.
			if (UnityEngine.Random.Range(0f, 1f) < 0.01f)
			{
				if (animatorBone.GetCurrentAnimatorStateInfo(0).IsName("Binsi")) return;

				animatorBone.CrossFade("Binsi", 0.2f);

				// After 1.05 seconds, OnHitEffectEnd restores the stand animation for the current
				// level and hides the hurt effect.
				Invoke("OnHitEffectEnd", 1.05f);

				hurtEffect.SetActive(true);
			}
		}

		public void OnHitEffectEnd()
		{
			ShowStandAction(level);
			hurtEffect.SetActive(false);
		}

		public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
		{
			switch (reason)
			{
				case Const.DIE_REASON_FREEZE:
					animatorBone.speed = 0;
					DieAudioEffect(seatId);
					break;
				case Const.DIE_REASON_NORMAL:
					// A normal death fades the whole object out over 2 seconds.
					gameObject.RunAction(GAction.BlendTo(2f, 0));
					break;
				case Const.DIE_REASON_BOMB:
					break;
			}
		}

		private void Bigger(GameObject go, float size)
		{

		}

		private void Update()
		{
			if (panel)
			{
				// Resets the panel's world rotation every frame, so it keeps a fixed orientation
				// however the fish turns.
				panel.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			}
		}
	}
}
