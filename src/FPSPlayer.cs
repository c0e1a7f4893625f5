using UnityEngine;

public class FPSPlayer : MonoBehaviour {

	public bool healthPanelOpened;
	public GameObject healthPanel;
	public float health = 100;
	public GUIManager guiManager;

	public void closeHealthBundle()
	{
		healthPanelOpened = false;
		healthPanel.SetActive(false);
	}

	public void ApplyDamage(float damage)
	{
		// The game is over once, when the health first runs out.
		if(health > 0)
		{
			health -= damage;
			if(health <= 0)
			{
				guiManager.gameOverFtn();
			}
		}
	}

	public void levelClearFtn()
	{
		guiManager.levelClearFtn();
	}
}
