/*
 * Fills an end-of-level or pause panel: updateLevelState sets the title and chooses the visible
 * buttons from levelStateButtonList, then plays the panel animation. j must be 0 to 4, matching
 * TittleName. Every button is hidden first, so only the listed ones remain visible.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelState : MonoBehaviour {
	public GamePlay gameplay;
	[SerializeField] private Text tittleText;
	[SerializeField] private Text score;
	public GameObject[] buttonList;
	public GameObject[] buttonPostion;
	public Transform[] parents;
	private string[]TittleName={"GAME WIN","LEVEL COMPLETED","LEVEL FAILED","TIME OVER","PAUSE"};
	private	int[][] levelStateButtonList= new int[][]
	{//buttonsList:0-MAIN_MENU/1-LEVEL/2-NEXT/3-RETRY/4-TWITTER/5-RESUME
		new int[]{4,0,1,2},new int[]{4,0,1,2},new int[]{4,0,1,3},new int[]{4,0,1,3},new int[]{5,0,1,2},
	
	};
	void Start () 
	{	

	
	}

	public void updateLevelState(int j = 0)
	{
		tittleText.text = TittleName[j];for (int i = 0; i <buttonList.Length; i++)
		{
			buttonList[i].SetActive(false);
		}
		// For j 4 the list is RESUME, MAIN_MENU, LEVEL, NEXT: the first two go under parents[0],
		// the rest under parents[1], each moved onto the buttonPostion slot with the same index.
		for(int j1=0;j1<levelStateButtonList[j].Length;j1++)
		{if(j1<2){
				buttonList[levelStateButtonList[j][j1]].transform.parent = parents[0];
			}	else{
				buttonList[levelStateButtonList[j][j1]].transform.parent = parents[1];
			}
			buttonList[levelStateButtonList[j][j1]].SetActive(true);
			buttonList[levelStateButtonList[j][j1]].transform.position  = buttonPostion[j1].transform.position;
		}
		transform.GetComponent<AnimationControl>()._animator();
	
	}
}
