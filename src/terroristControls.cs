using UnityEngine;
using UnityEngine.UI;

public class terroristControls : MonoBehaviour {

	public float health = 1;
	public FPSPlayer FPSPlayerScript;
	public Text enemyLeft;

	public void hitFtn(Vector3 hitPos , float damage)
	{
		if(health > 0)
		{
			health -= damage;
			// Dies as sniperControl does: a kill is counted, and the level clears when all are killed.
			if(health <= 0)
			{
				if (FPSControls.noOfEnemyKilled < FPSControls.noOfEnemyLeft) {
					FPSControls.noOfEnemyKilled++;
				}
				if (FPSControls.noOfEnemyKilled >= FPSControls.noOfEnemyLeft) {
					FPSPlayerScript.levelClearFtn ();
				}
				enemyLeft.text = FPSControls.noOfEnemyKilled + " / " + FPSControls.noOfEnemyLeft;
				gameObject.SetActive (false);
			}
		}
	}
}
