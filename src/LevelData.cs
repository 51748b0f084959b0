using UnityEngine;

public class LevelData : MonoBehaviour {

	public GameObject playerPosition;
	public GameObject enemyPosition;
	/// <summary>
	/// Every row is indexed by a level or slot position, so each row in the jagged tables below
	/// holds four entries. _levelSuffle maps each level to a table row: levels 3 and 4 replay the
	/// layouts of levels 1 and 2.
	/// </summary>
	public int[] _levelSuffle=new int[]{0,1,0,1};
	public int[][] _PlayerPosition = new int[][]{
			new int[] { 0,1,2,3},			
			new int[] { 0,1,2,3}
	};
	public int[][,] _EnemyPosition =new int[][,]{
		new int[,]{ {0},{1},{2},{3}},
		new int[,]{ {0,4},{1,6},{2,8},{3,10}}
	};
	public int[][,] _EnemyToLoad =new int[][,]{
		new int[,]{ {0},{1},{2},{3}},
		new int[,]{ {0,1},{1,2},{0,2},{2,3}}
	};
}
