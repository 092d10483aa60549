/*
 * Decides the level's outcome each time checkNextState is called, branching on
 * GameConstants.currentLevel. Depending on the level it marks the level completed, keeps the
 * objective running or marks it failed, using kill counters in GameConstants, including the arrow
 * and shuriken ones PlayerWeapon raises. Completing or failing destroys the ring; level 8 instead
 * plays a closing animation and sets completion from a coroutine 15 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Ring : MonoBehaviour 
{


	public GameObject nextRing;
	/// <summary>
	/// Stays -1 until first needed; the count of Enemy-tagged objects is taken lazily and taken
	/// again while it is zero or less, so a scene with no enemies recounts on every call.
	/// </summary>
	private int totalEnemies = -1;

	public void checkNextState(Transform player , SoundManager pSoundManager)
	{
		switch (GameConstants.currentLevel)
		{
			case 0:
			
			GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
			// Destroy is deferred to the end of the frame, so the sound and quiver lines below
			// still run.
			GameObject.Destroy(this.gameObject);
			// PlaySound drops this request if another effect is still playing.
			pSoundManager.PlaySound(15);
			player.gameObject.GetComponent<HeroCtrl>().weapons.bow_Quiver.GetComponent<Renderer>().enabled = true;
			player.gameObject.GetComponent<HeroCtrl>().weapons.bow_Quiver.SetActive(true);
			break;
			
			case 1:	// 2 Archers
			
			if (GameConstants.EnemyDiedByArrowCounter >= 2)
			{
				pSoundManager.PlaySound(15);
				GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
				GameObject.Destroy(this.gameObject);
			}
			else
			{

			if (totalEnemies <= 0)
			{
				totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
			}

			// Fails once too few enemies remain to reach the needed arrow kills. Example: 3
			// enemies with 2 already dead and no arrow kills gives 3 - 2 = 1, below 2 - 0 = 2, so
			// the level fails; with only 1 dead it is 2 >= 2 and the objective continues.
			if (totalEnemies-GameConstants.EnemyDiedCounter >=  2-GameConstants.EnemyDiedByArrowCounter)
			{
				GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
			}
			else
			{
					GameConstants.currentGameState = GameConstants.GameState.LevelFailed;
					GameObject.Destroy(this.gameObject);
			}
			}
			break;

			case 2:	// Fight with 4 ninja without killing other
			
			if (GameConstants.EnemyDiedBySurrikenCounter >= 1)
			{
				pSoundManager.PlaySound(15);
				GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
				GameObject.Destroy(this.gameObject);
			}
			else
			{
			
				if (totalEnemies <= 0)
				{
					totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
				}
			
				if (totalEnemies-GameConstants.EnemyDiedCounter >=  1-GameConstants.EnemyDiedBySurrikenCounter)
				{
					GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
				}
				else
				{
					GameConstants.currentGameState = GameConstants.GameState.LevelFailed;
					GameObject.Destroy(this.gameObject);
				}
			}
			break;

			// No failure branch here: anything under 5 deaths keeps the objective running.
			case 3:	// 5 swords men
			if (GameConstants.EnemyDiedCounter >= 5)
			{
				pSoundManager.PlaySound(15);
				GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
				GameObject.Destroy(this.gameObject);
			}
			else
			{
				GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
			}
			break;

			case 4:// Fighting with your companion

				pSoundManager.PlaySound(15);
				GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
				GameObject.Destroy(this.gameObject);
			break;

		case 5:// 4 Archers and one other


			if (GameConstants.EnemyDiedByArrowCounter >= 4)
			{
				pSoundManager.PlaySound(15);
				GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
				GameObject.Destroy(this.gameObject);
			}
			else
			{

		if (totalEnemies <= 0)
		{
			totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
		}

				if (totalEnemies-GameConstants.EnemyDiedCounter >=  4-GameConstants.EnemyDiedByArrowCounter)
				{
					GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
				}
				else
				{
					GameConstants.currentGameState = GameConstants.GameState.LevelFailed;
					GameObject.Destroy(this.gameObject);
				}
			}
		break;

			case 6:

			
				if (GameConstants.EnemyDiedByArrowCounter >= 10)
				{
					pSoundManager.PlaySound(15);
					GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
					GameObject.Destroy(this.gameObject);
				}
				else
				{

				if (totalEnemies <= 0)
				{
					totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
				}

					if (totalEnemies-GameConstants.EnemyDiedCounter >=  10-GameConstants.EnemyDiedByArrowCounter)
					{
						GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
					}
					else
					{
						GameConstants.currentGameState = GameConstants.GameState.LevelFailed;
						GameObject.Destroy(this.gameObject);
					}
				}
			break;

		case 7:// Help Judo-Sword on Bridge

				// A ring with nextRing set hands over to it: it raises the player's arrow and
				// shuriken limits, keeps the objective state and activates the next ring; only a
				// ring without nextRing checks the 17 deaths.
				if (nextRing!=null)
				{
					GameObject.Destroy(this.gameObject);
					HeroCtrl hctr = player.gameObject.GetComponent<HeroCtrl>();
					hctr.maxArrowContains = 10;
					hctr.maxSurrikenContains = 20;
					GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
					nextRing.SetActive(true);
				}
				else if (GameConstants.EnemyDiedCounter >= 17)
				{
					pSoundManager.PlaySound(15);
					GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
					GameObject.Destroy(this.gameObject);
				}
				else
				{

				if (totalEnemies <= 0)
				{
					totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
				}

					// The EnemyDiedCounter terms cancel, so this reduces to whether the cached
					// enemy count is at least 17.
					if (totalEnemies-GameConstants.EnemyDiedCounter >=  17-GameConstants.EnemyDiedCounter)
					{
						GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
					}
					else
					{
						GameConstants.currentGameState = GameConstants.GameState.LevelFailed;
						GameObject.Destroy(this.gameObject);
					
					}
				}
			break;
			//End Of Level
			case 8:

				// Hiding the renderer and disabling the collider without destroying the ring keeps
				// this object, and so the coroutine started below, alive.
				GetComponent<Renderer>().enabled = false;
				GetComponent<SphereCollider>().enabled = false;
				pSoundManager.PlaySound(1);
				transform.GetChild(0).GetComponent<Animation>().enabled = true;
				transform.GetChild(1).GetChild(0).GetComponent<Animator>().enabled = true;
				StartCoroutine(setLevelCompleteState());

			break;

			default:
			break;
		}
	}

	/// <summary>
	/// Child 0's Animation runs for 2 s, then child 2 is shown; completion is set 13 s later, 15 s
	/// after the call.
	/// </summary>
	IEnumerator setLevelCompleteState ()
	{
		yield return new WaitForSeconds(2f);
		transform.GetChild(0).GetComponent<Animation>().enabled = false;

		transform.GetChild(2).gameObject.SetActive(true);

		yield return new WaitForSeconds(13f);

		GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
	}
}
