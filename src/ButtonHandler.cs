/*
 * Routes UI button events by object name: the part after the first underscore picks the action.
 * Actions show or hide panels through UI_Manager.SetActiveItem with index arrays, pause or resume
 * via Time.timeScale, reload or switch scenes through bl_SceneLoader, and request or show
 * interstitials through AD. Components are looked up in Start, so events must arrive after it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Invector.CharacterController;
using Invector;
public class ButtonHandler : MonoBehaviour 
{
	int[] tempObj;
	UI_Manager uiManager;
	bl_SceneLoader loader;
	GamePlay _gamePlay;
	AD Ad;
	v_AIController _v_AIController;
	static Dictionary<string, int> ga;
	public 	int currentlevel;
	void Start()
	{
		Ad=(AD)GetComponent(typeof(AD));
		uiManager =GetComponent<UI_Manager>();
		loader =(bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
		_gamePlay=GetComponent<GamePlay>();
	}
	
	public void buttonDownEvent(BaseEventData eventData)
	{
		if(eventData.selectedObject==null)
		{return;}
		string name = eventData.selectedObject.name;
		// A name such as "Btn_PAUSE" gives "PAUSE" at index 1; names need at least one underscore
		// for this lookup.
		string[] bName=name.Split('_');
		switch(bName[1])
		{
		case "PAUSE":
		pasuedelay();

		// State 4 in LevelState is the PAUSE title with a RESUME button instead of NEXT.
		uiManager.gameUI[2].GetComponent<LevelState>().updateLevelState(4);
		tempObj=new int[1]{2};
		uiManager.SetActiveItem(tempObj);
		// DisableAINavMesh toggles each agent, so this call and the delayed one on RESUME cancel
		// each other out.
		EnmeyAiDisableNavMesh();
		Time.timeScale=0;
		break;
		
case"RESUME":

		tempObj=new int[2]{0,1};
		uiManager.SetActiveItem(tempObj);
		Time.timeScale =1;
		Invoke("EnmeyAiDisableNavMesh",0.2f);
		req_ad();
		break;

		case "LEVEL":
		Time.timeScale =1;
			// Flying_Camera reads "UINumber" on the next scene and uses 1 to start at the
			// level-selection mount.
			PlayerPrefs.SetInt("UINumber",1);
		loader.LoadLevel("LevelSelection");
		break;

		case "MAINMENU":
		Time.timeScale =1;
		loader.LoadLevel("MainMenu");
		break;
		case "NEXT":
		Time.timeScale =1;
		// GamePlay reads "CurrentLevel" on load, so reloading the same scene starts the next
		// level.
		PlayerPrefs.SetInt("CurrentLevel", currentlevel+1);
	loader.LoadLevel(Application.loadedLevelName);
		break;
		
		case "RETRY":
		Time.timeScale =1;
		loader.LoadLevel(Application.loadedLevelName);
		break;

		case "ACCEPT":
		// Panel 5 is shown alongside the in-game panels 0 and 1, and a fresh interstitial is
		// requested.
		tempObj=new int[3]{0,1,5};
		uiManager.SetActiveItem(tempObj);
		req_ad();
		break;
		case "FStart":
		tempObj=new int[2]{0,1};
		uiManager.SetActiveItem(tempObj);
			Invoke("EnmeyAiDisableNavMesh",0.2f);
		Time.timeScale =1;
			_gamePlay.EnableAiScript();
		break;
		case "CONTINUE":
		Time.timeScale =1;
		break;
		case "RESPAWN":
		Time.timeScale =1;
		loader.LoadLevel(Application.loadedLevelName);
		break;
		case "GO":

		tempObj=new int[2]{0,1};
		uiManager.SetActiveItem(tempObj);
		Invoke("EnmeyAiDisableNavMesh",0.2f);
		Time.timeScale =1;
		break;
		default:
		break;
		}
	}
	
	/// <summary>
	/// Parses the name like buttonDownEvent, but no case performs an action.
	/// </summary>
	public void buttonUpEvent(BaseEventData eventData)
	{
		if(eventData.selectedObject==null)
		{return;}
		string name = eventData.selectedObject.name;
		string[] bName=name.Split('_');
		switch(bName[1])
		{
		case"DealsPanel":
		break;
		default:
		break;
		}
	}
	void pasuedelay()
	{
	Ad.ShowInterstitial();
		Time.timeScale =0;
	}
	void req_ad()
	{
		Ad.RequestInterstitial();
	}
	public void EnmeyAiDisableNavMesh()
	
	{
		_gamePlay.DisableAINavMesh();
	}

}
