/*
 * Sets up a black-hole effect over a list of fish. Init stores the seat, and registers a
 * non-swallowing touch listener only when that seat is the local player's. For each fish it
 * records a center at the origin at that fish's depth. Disabling the component removes the
 * listener from TouchEngine.
 */
using UnityEngine;
using System.Collections.Generic;
using Logger = Debugger.Logger;

namespace Fish
{
	public class GameEffectBlackhole : MonoBehaviour
	{
		public List<FishNode> fishes = new List<FishNode>();
		private List<Vector3> centers = new List<Vector3>();

		private int seatId;
		TouchListener listener = null;

		Vector2 centerPos;

		void OnEnable()
		{

		}

		void OnDisable()
		{
			TouchEngine.Remove(listener);
		}

		public void Init(int seatId, Vector2 fishPos, int burstTimes, int fishID)
		{
			this.seatId = seatId;
			if (seatId == Game.seatId)
			{
				InitTouchListener();
			}
			for(int i = 0; i < fishes.Count; i++)
			{
				Vector3 pos = new Vector3(0, 0, fishes[i].transform.position.z);
				centers.Add(pos);
			}

		}
		
		public void InitTouchListener()
		{
			listener = new TouchListener();
			listener.swallow = false;
	
			TouchEngine.Add(listener);			
		}
		
		void Update()
		{
			for(int i = 0; i < fishes.Count;i++)
			{
			}
		}
	}
}
