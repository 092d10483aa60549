/*
 * At scene start, spawns the prefab at GameConstants.currentLevel at the origin, taken from the
 * dungeon array when dungeon mode is on, otherwise from the normal array.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
		// Use this for initialization
		void Start () {
				if (GameConstants.isDungeonModeActivated) {
						Instantiate (dungeonLevelsArray [GameConstants.currentLevel], new Vector3 (0, 0, 0), Quaternion.identity);
				} else {
						Instantiate (levelsArray [GameConstants.currentLevel], new Vector3 (0, 0, 0), Quaternion.identity);
				}
		}

		public Transform[] levelsArray;
		public Transform[] dungeonLevelsArray;
}
