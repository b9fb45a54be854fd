/*
 * Destroys this effect object as soon as a fish_die event names its fish. It listens only while
 * enabled, and the listener is removed on disable.
 */
using System;
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1507 : GameEffectBossBase
	{
		private void OnEnable()
		{
			EventCenter.Listen("fish_die", new Action<object[]>(this.OnEventFishDie));
		}

		private void OnDisable()
		{
			EventCenter.Ignore("fish_die", new Action<object[]>(this.OnEventFishDie));
		}

		private void OnEventFishDie(params object[] arr)
		{
			int num = (int)arr[0];
			if (num != this.fishId)
			{
				return;
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
