/*
 * Polls the enemy's v_AIController health once a second after a two-second delay. The first time
 * it reaches zero or below, UI_Manager.EnemyDown is called and polling stops, so each enemy is
 * counted once. The two public methods turn the overhead health sprite on and off.
 */
using UnityEngine;
using Invector;
public class AiHealthCheck : MonoBehaviour 
{

	[SerializeField] private v_SpriteHealth _spriteHealth;
	private v_AIController _v_aicontroller;
	private UI_Manager _uiManager;
	bool iAmDead;
	// Use this for initialization
	void Start () 
	{
		_v_aicontroller = (v_AIController)GetComponent(typeof(v_AIController));
		InvokeRepeating("checkHealth",2,1);
		_uiManager = (UI_Manager)FindObjectOfType(typeof(UI_Manager));
	}
	void checkHealth()
	{
		if (_v_aicontroller.currentHealth<=0)
		{
			_uiManager.EnemyDown();
			// Disabling this component and cancelling the repeat both keep checkHealth from firing
			// again for the same death.
			GetComponent<AiHealthCheck>().enabled=false;
			CancelInvoke ("checkHealth");	
		}
	}
	public void enableHelathSprite()
	{
		_spriteHealth.enabled = true;
	}
	public void disableHelathSprite()
	{
		_spriteHealth.enabled=false;
	}
}
