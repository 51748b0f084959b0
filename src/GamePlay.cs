/*
 * Builds a level from PlayerPrefs: Start reads the chosen player and weapon, then LoadGameAssets,
 * LoadingEnemy and LoadCollider run in that order. The level maps through LevelData to a shuffled
 * layout, which gives the player spawn child and a grid of enemy groups. Enemies go into Enmey at
 * a flattened row-by-column index k. DisableAINavMesh and EnableAiScript walk the same order, so k
 * names the same enemy in all three.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;
using UnityEngine.AI;
public class GamePlay : MonoBehaviour {

	[HideInInspector] public	GameObject MainPlayer=null;
	public 	GameObject[] Enmey;
	[HideInInspector] public int EnemyN=1;
	bl_MiniMap miniMap=null;
	GameObject _MiniMap;
	LevelData _levelData;
	[HideInInspector] public int currentPlayerN;
	[HideInInspector] public int currentLevel;
	[HideInInspector] public int currentPostion;
	int currentWeaponN;
	[HideInInspector] public int suffleLevel;
	Vector3 tempPosition;
	Quaternion tempRotation;
	UI_Manager _uiManger;
	weaponL weaponList;
	bool GameRun=false;

	void Start () 
	{
		currentPlayerN=PlayerPrefs.GetInt("mainPlayer");
		currentWeaponN=PlayerPrefs.GetInt("mainWeapon");
		_levelData=(LevelData)GetComponent(typeof(LevelData));
		_uiManger =(UI_Manager)GetComponent(typeof(UI_Manager));
		LoadGameAssets();
	
	}
	
	void LoadGameAssets()
	{
		PlayerPrefs.SetInt("Level"+currentLevel,0);
		currentLevel=PlayerPrefs.GetInt("CurrentLevel");
		// Position key joins player and level numbers, for example "2Level3"; a missing key gives
		// position 0.
		currentPostion=PlayerPrefs.GetInt(currentPlayerN+"Level"+currentLevel);
		Debug.Log("currentPlayerN "+currentPlayerN+"currentWeaponN "+currentWeaponN+"\ncurrentLevel "+currentLevel+" currentPostion "+currentPostion);
		
		// Levels are 1-based here: level 1 reads _levelSuffle[0], so "CurrentLevel" must be at
		// least 1.
		suffleLevel = _levelData._levelSuffle[currentLevel-1];
		// The layout's entry for this position is a child index under the playerPosition object.
		tempPosition = _levelData.playerPosition.transform.GetChild(_levelData._PlayerPosition[suffleLevel][currentPostion]).transform.position;
		tempRotation = _levelData.playerPosition.transform.GetChild(_levelData._PlayerPosition[suffleLevel][currentPostion]).transform.rotation;
		MainPlayer =  Instantiate(Resources.Load("PlayerWithWeapons/player"+currentPlayerN),tempPosition,tempRotation) as GameObject;
		MainPlayer.GetComponent<weaponL>().enableCurrectWeapon(currentWeaponN);
		vThirdPersonController  _playerInput=MainPlayer.GetComponent<vThirdPersonController> ();
		// A missing health key yields 0.
		_playerInput.currentHealth =PlayerPrefs.GetFloat("Player"+currentPlayerN+"Health");
		LoadingEnemy();
	}
	
	public void LoadingEnemy()
	{
		// Length of a 2D array counts all cells, for example 3 groups of 2 enemies gives 6.
		EnemyN=_levelData._EnemyPosition[suffleLevel].Length;
		Enmey = new GameObject[EnemyN];
		int k=0;int l=0;
		for (int i=0;i<(_levelData._EnemyPosition[suffleLevel]).GetLength(0);i++)
		{
			for (int j=0;j<(_levelData._EnemyPosition[suffleLevel]).GetLength(1);j++)
			{
				// Groups before the saved position are skipped and their slots stay null, but k
				// still advances. With 3 rows of 2 and position 1, slots 0 and 1 stay empty and l
				// counts 4 spawned.
				if(i>=currentPostion)
				{
					tempPosition = _levelData.enemyPosition.transform.GetChild(_levelData._EnemyPosition[suffleLevel][i,j]).transform.position;
					tempRotation = _levelData.enemyPosition.transform.GetChild(_levelData._EnemyPosition[suffleLevel][i,j]).transform.rotation;
					Enmey[k]= Instantiate(Resources.Load("EnmeyWithWeapon/EnemyAI"+_levelData._EnemyToLoad[suffleLevel][i,j]),tempPosition,tempRotation) as GameObject;
					l=l+1;
					
				}
				k=k+1;
			}		
		}
		_uiManger.updateEnemyLength(l);
		LoadCollider();
	}
	
	public void LoadCollider()
	{
		currentPostion=PlayerPrefs.GetInt(currentPlayerN+"Level"+currentLevel);
		// Loads a collider prefab named by position, for example "SceneCollider/BG_0_2".
		Instantiate(Resources.Load("SceneCollider/"+"BG_"+0+"_"+(currentPostion)));
	}
	
	public	void DisableAINavMesh()
	
	
	{int k=0;
		currentPostion=PlayerPrefs.GetInt(currentPlayerN+"Level"+currentLevel);
		for(var i=0;i<(_levelData._EnemyPosition[suffleLevel]).GetLength(0);i++)
		{
			for (int j=0;j<(_levelData._EnemyPosition[suffleLevel]).GetLength(1);j++)
			{
				if(i>=currentPostion)
				{
					if(Enmey[k].GetComponent<NavMeshAgent>()!=null)
					{
						// Flips each agent rather than forcing it off, so two calls restore the
						// original state.
						bool isCheck=!Enmey[k].GetComponent<NavMeshAgent>().enabled;
						Enmey[k].GetComponent<NavMeshAgent>().enabled=isCheck;
					}
				}
				k=k+1;
			}
		}
	}

	public void  EnableAiScript()
	{
		int k=0;
		currentPostion=PlayerPrefs.GetInt(currentPlayerN+"Level"+currentLevel);
		
		for(var i=0;i<(_levelData._EnemyPosition[suffleLevel]).GetLength(0);i++)
		{
			for (int j=0;j<(_levelData._EnemyPosition[suffleLevel]).GetLength(1);j++)
			{

				// Only the group at the saved position is activated, and its health checking and
				// health sprite turn on with it.
				if(i==currentPostion)
				{
					Enmey[k].GetComponent<v_AIController>().enabled=true;
					Enmey[k].GetComponent<AiHealthCheck>().enabled=true;
					Enmey[k].GetComponent<AiHealthCheck>().enableHelathSprite();
				}
				k=k+1;
			}
		}
		MainPlayer.GetComponent<PlayerC>().activeCollider();
	}
	public	void ShowFightMsg()
	{
		_uiManger.ShowFightStartMsg();
	}


}
