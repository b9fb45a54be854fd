/*
 * Start calls the virtual _BossComingEffect. By default that shows a popup chosen by fishResId and
 * destroys the popup and this object after five seconds. Subclasses override it, and
 * PlayScreenEffect adds a per-fish effect under the EffectUpperRoot object when one is found.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
	public class GameEffectEnter : MonoBehaviour
	{
		public int fishId;
		public int fishResId;
		void Start()
		{
			_BossComingEffect();
		}

		protected virtual void _BossComingEffect()
		{
			Destroy(UIPopup.Load("ui_boss_coming", "boss_coming_" + fishResId), 5);
			Destroy(gameObject, 5);
		}
		/// <summary>
		/// boss来袭特效
		/// </summary>
		protected void PlayScreenEffect()
		{
			GameObject root = GameObject.FindGameObjectWithTag("EffectUpperRoot");
			if(root != null)
			{
				var EffectPath = "effect_pingmu_" + fishResId;
				Asset.LoadPrefab(root.transform, "effect", EffectPath);
			}
		}
	}

}
