/*
 * Feeds guards into the fight one at a time: each call activates at most one living guard that is
 * not yet chasing, counts the dead, and either ends the level when all are dead or schedules the
 * next round. StartEnemiesTracking runs the first round and the coroutine repeats the same steps,
 * with the interval shrinking by one second per round down to three.
 */
using UnityEngine;
using System.Collections;

public class EnemyWaveController : MonoBehaviour {
	public EnemyAI[] enemies;
	public int enemyActivationTime = 10;	
	
	int enemyDiedCounter = 0;
	int currentEnemy = 0;

	// Use this for initialization
	void Start () {
		// Any object found under that name is removed when the wave starts.
		if(GameObject.Find("Civillions"))
		{
			Destroy(GameObject.Find("Civillions"));
		}
	}

	public void StartEnemiesTracking(){
		bool isEnemyActivate = false;
		enemyDiedCounter = 0;
		for(int i=0;i<enemies.Length;i++){
			if(!enemies[i].isDied){
				// Only the first living guard that is not already chasing is switched on, so each
				// round adds exactly one chaser.
				if(!isEnemyActivate && !enemies[i].isAlwaysTracking)
				{
					isEnemyActivate = true;
					enemies[i].isAlwaysTracking = true;
					enemies[i].isAlwaysFollowAfterTracking = true;
					enemies[i].rangeDistance = 3f;
				}
			}
			else{
				enemyDiedCounter++;
			}
		}
		
		// Starting from 10, the first wait is 9 seconds, then 8, and so on until it settles at 3.
		if(enemyActivationTime > 3)
		{
			enemyActivationTime -= 1;
		}
		
		// All guards dead means the level is won; otherwise another round is queued.
		if(enemyDiedCounter >= enemies.Length)
		{
			GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
		}
		else
		{
			StartCoroutine(ResetEnemyAcitvationTime());
		}
	}
	
	IEnumerator ResetEnemyAcitvationTime(){
		yield return new WaitForSeconds(enemyActivationTime);
		bool isEnemyActivate = false;
		enemyDiedCounter = 0;
		for(int i=0;i<enemies.Length;i++){
			if(!enemies[i].isDied){
				if(!isEnemyActivate && !enemies[i].isAlwaysTracking)
				{
					isEnemyActivate = true;
					enemies[i].isAlwaysTracking = true;
					enemies[i].isAlwaysFollowAfterTracking = true;
					enemies[i].rangeDistance = 3f;
				}
			}
			else{
				enemyDiedCounter++;
			}
		}
		
		if(enemyActivationTime > 3)
		{
			enemyActivationTime -= 1;
		}
		
		if(enemyDiedCounter >= enemies.Length)
		{
			GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
		}
		else
		{
			StartCoroutine(ResetEnemyAcitvationTime());
		}		
	}
}
