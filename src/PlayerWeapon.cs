/*
 * Turns a hit with the player's selected weapon into an effect on the struck transform.
 * WeaponAttack sets a power and defend/arrow flags per weapon, refuses arrows and shurikens
 * against enemies whose isArrowAndSurrikenAccepted is true, and records ranged kills that Ring
 * reads; AttackEffect then routes the hit by the target's tag.
 */
using UnityEngine;

public class PlayerWeapon : MonoBehaviour {
	public enum Weapon
	{
		Left_Hand,
		Right_Hand,
		Left_Leg,
		Right_Leg,
		Arrow,
		Surriken,
		Sword,
		Sheild
	}

	public Weapon currentWeapon;


	public void WeaponAttack(Transform pTransform)
	{
		switch (currentWeapon)
		{
			case Weapon.Left_Hand:
				AttackEffect(pTransform,20,true,false);
				break;
			
			case Weapon.Right_Hand:
			AttackEffect(pTransform,20,true,false);
			break;
			
			case Weapon.Left_Leg:
			AttackEffect(pTransform,30,true,false);
			break;
			
			case Weapon.Right_Leg:
			AttackEffect(pTransform,30,true,false);
			break;

		case Weapon.Arrow:
			// A true flag refuses the arrow: only a HUD warning appears, with no damage and no
			// count.
			if ((pTransform.tag == "Enemy")&&(pTransform.gameObject.GetComponent<EnemyAI>().isArrowAndSurrikenAccepted))
			{
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ().showWarnningForUser ("Warning! They have shield, You can't kill him with arrows.");
			return;
			}

			// Only arrows set isArrow; arrows and shurikens are the two weapons that pass isDefend
			// as false.
			AttackEffect(pTransform,1000,false,true);
		// Only a hit that kills an enemy adds to the count Ring reads.
		if ((pTransform.tag == "Enemy")&&(pTransform.gameObject.GetComponent<EnemyAI>().isDied))
			GameConstants.EnemyDiedByArrowCounter++;
			break;
			
		case Weapon.Surriken:

			if ((pTransform.tag == "Enemy")&&(pTransform.gameObject.GetComponent<EnemyAI>().isArrowAndSurrikenAccepted))
			{
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ().showWarnningForUser ("Warning! They have shield, You can't kill him with surriken.");
				return;
			}

				AttackEffect(pTransform,50,false,false);
		if ((pTransform.tag == "Enemy")&&(pTransform.gameObject.GetComponent<EnemyAI>().isDied))
			GameConstants.EnemyDiedBySurrikenCounter++;
				break;
			
			case Weapon.Sword:
			AttackEffect(pTransform,50,true,false);
			break;
			
			case Weapon.Sheild:
			AttackEffect(pTransform,10,true,false);
			break;
		}
	}

	/// <summary>
	/// Boost applies only to enemies: power 50 with boostFactore 20 becomes 50 + (int)(50 * 0.2) =
	/// 60. Players take half the unboosted power by integer division, so 1000 becomes 500;
	/// civilians take no power, and other tags nothing.
	/// </summary>
	private void AttackEffect(Transform pTransform,int pHittingPower,bool isDefend,bool isArrow)
	{
		if (pTransform.tag == "Enemy")
			{

			if (GameConstants.boostFactore > 0) {
				
				pHittingPower+= (int)(pHittingPower*(GameConstants.boostFactore /100f));
			}
				pTransform.gameObject.GetComponent<EnemyAI>().GotHit(pHittingPower,isDefend,isArrow);
			}
			else if (pTransform.tag == "Player")
			{
			pTransform.gameObject.GetComponent<HeroCtrl>().GotHit(pHittingPower/2);
			}

		else if (pTransform.tag == "Civillion")
		{
			pTransform.gameObject.GetComponent<CivillionAI>().showDiedCivilion();
		}
		}

}
