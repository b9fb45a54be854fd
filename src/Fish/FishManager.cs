/*
 * Queues scheduled fish for a table, ordered by absolute enter time. Cache expands a named track
 * into one FishWave per wave, skipping dead or already-exited fish and inserting each one at its
 * sorted position. Fetch then pops the head once its enter time is reached. SyncFish rebuilds the
 * whole queue from a server snapshot, Freeze and Unfreeze shift pending fish across a frozen
 * period, and the lookup and delete methods search the same list.
 */
using System;
using System.Collections.Generic;

namespace Fish {
	public class FishManager {
		/// <summary>
		/// Kept sorted by enterTime ascending; Fetch depends on this order.
		/// </summary>
		private List<FishWave> fishes = new List<FishWave>();

		public FishManager(MsgTableInfo tableInfo) {
			for(int i=0; i<tableInfo.groups.Count; i++) {
				MsgTableInfo.Group info = tableInfo.groups[i];
				this.Cache(info.grpId, info.fishesStartId, info.enT, info.died, tableInfo.frozenTime);
			}
		}

		public void Clear() {
			//for special game music stop bg
			for(int i = 0; i < this.fishes.Count; i++) {
				FishWave fish = this.fishes[i];
				// Fires special_game_music_end once per queued fish that passes this test, so
				// several matches fire it several times, all before the list is emptied.
				if(fish.fishResId > 1500 && fish.fishResId != 1512 && fish.fishResId != 1509) {
					EventCenter.Trigger("special_game_music_end", new object[] { "bg_boss_coming" });
				}
			}

			fishes.Clear ();
		}

		public void Cache(string trackFile, int startFishId, double enterTime, List<int> diedFishes, double frozenTime = 0) {
			List<Track.Wave> waves = Track.GetWaves (trackFile);
			if (waves == null) {
				return;
			}

			double elapse = Utils.GetServerTimeElapse (frozenTime);
			for (int i = 0; i < waves.Count; i++) {
				// Ids are consecutive by wave index and count skipped waves too, so with
				// startFishId 500 the wave at index 3 gets id 503.
				int fishId = startFishId + i;

				if (diedFishes != null && diedFishes.Contains (fishId))
					continue;

				Track.Wave wave = waves [i];
				// Drops fish whose path is already over: with enterTime 100, exitTime 30 and
				// elapse 140, 140 >= 130 skips the fish.
				if (elapse >= enterTime + wave.exitTime)
					continue;

				// Flags the track's final wave; if that wave was skipped above, no fish from this
				// call carries the flag.
				bool isLastWave = (i == waves.Count - 1);
				FishWave fish = new FishWave (Utils.GetFishResId(wave.fishResId), fishId, wave.pathId, enterTime + wave.enterTime, frozenTime, isLastWave);

				// Walks back past every fish whose enter time is >= the new one, so among equal
				// times the new fish lands first: times [1,3,3] plus a new 3 inserts at index 1.
				int j = fishes.Count;
				for (; j > 0; j--) {
					if (fishes [j - 1].enterTime < fish.enterTime)
						break;
				}

				fishes.Insert (j, fish);
			}

			// Announces a boss or bignian_01 track only for a fresh group, meaning the died list
			// is null or empty.
			if (trackFile.IndexOf ("boss") != -1 || trackFile == "bignian_01") {
				if ((diedFishes == null) || (diedFishes.Count == 0)) {
					EventCenter.Trigger("track_coming", new object[]{trackFile});
				}
			}
		}

		/// <summary>
		/// Returns at most the head fish per call, or null when the queue is empty or the head is
		/// not yet due; callers poll repeatedly to drain every due fish.
		/// </summary>
		public FishWave Fetch(double serverTimeElapse) {
			if (fishes.Count == 0)
				return null;

			FishWave fish = fishes [0];
			if (fish.enterTime <= serverTimeElapse) {
				fishes.RemoveAt (0);
				return fish;
			}

			return null;
		}

		public void SyncFish(MsgFishSync fishSync) {
			Clear ();
			for (int i = 0; i < fishSync.groups.Count; i++) {
				MsgFishSync.Group info = fishSync.groups [i];
				// Boss groups that already lost a fish are not restored; every other group is
				// re-cached with the snapshot's frozen time.
				if (!info.grpId.StartsWith("boss_") || info.died == null || info.died.Count <= 0)
					Cache (info.grpId, info.fishesStartId, info.enT, info.died, fishSync.frozenTime);
			}
		}

		public void Freeze(double frozenTime) {
			for (int i = fishes.Count - 1; i >= 0; i--) {
				FishWave fish = fishes [i];
				fish.frozenTime = frozenTime;
			}
		}

		public void Unfreeze(double frozenBgnTime, double frozenEndTime) {
			// Every queued fish is delayed by the frozen duration, e.g. frozen from 10 to 16 adds
			// 6; equal shifts keep the sort order.
			double deltaTime = frozenEndTime - frozenBgnTime;
			for (int i = fishes.Count - 1; i >= 0; i--) {
				FishWave fish = fishes [i];
				fish.frozenTime = 0;
				fish.enterTime += deltaTime;
			}
		}

		public FishWave GetByFishId(int fishId) {
			// Searching from the end returns the last matching entry.
			for (int i = fishes.Count - 1; i >= 0; i--) {
				FishWave fish = fishes [i];
				if (fish.fishId == fishId)
					return fish;
			}

			return null;
		}

		public List<FishWave> GetByFishResId(int fishResId) {
			// Results come out in reverse queue order, latest enter time first.
			List<FishWave> fishesByResId = new List<FishWave> ();
			for (int i = fishes.Count - 1; i >= 0; i--) {
				FishWave fish = fishes [i];
				if (fish.fishResId == fishResId)
					fishesByResId.Add (fish);
			}

			return fishesByResId;
		}

		public void DeleteByFishId(int fishId) {
			// Backward loops keep RemoveAt from shifting items not yet visited. This method
			// removes one match, DeleteByFishResId removes all matches, and DeleteByFishIds
			// removes one per given id.
			for (int i = fishes.Count - 1; i >= 0; i--) {
				if (fishes[i].fishId == fishId) {
					fishes.RemoveAt(i);
					break;
				}
			}
		}

		public void DeleteByFishResId(int fishResId) {
			for (int i = fishes.Count - 1; i >= 0; i--) {
				if (fishes[i].fishResId == fishResId) {
					fishes.RemoveAt(i);
				}
			}
		}

		public void DeleteByFishIds(int[] fishIds) {
			int fishesNum = fishIds.Length;
			for (int i = 0; i < fishesNum; ++i) {
				int fishId = fishIds[i];
				for (int j = fishes.Count - 1; j >= 0; --j) {
					if (fishes[j].fishId == fishId) {
						fishes.RemoveAt(j);
						break;
					}
				}
			}
		}
	}
}
