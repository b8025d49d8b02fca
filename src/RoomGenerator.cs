/*
 * Builds one rectangular room at a time out of tile prefabs. GenerateRoom moves the player away
 * from the current entry door and clears the old room. It then grows the size limits with the
 * level, picks an odd width and height, and lays walls, floor and two doors. Next it places a grid
 * of obstacles and enemy spawn runes, then puts the player just inside the new entry door. The
 * room index modulo 4 decides which walls hold the doors. GenerateItems may then drop one random
 * item.
 */
using UnityEngine;

public class RoomGenerator : MonoBehaviour {
	public GameObject wall;
	public GameObject floor;
	public GameObject door;
	public GameObject rune;

	public GameObject[] enemies;
	public GameObject[] obstacles;
	public GameObject genericItem;

	public GameObject wallsWrapper;
	public int minWidth;
	public int minHeight;
	public int maxWidth;
	public int maxHeight;

	private int width;
	private int height;
	private int roomnumber;

	public GameObject door_in_instance;
	public GameObject door_out_instance;
	
	// Use this for initialization
	void Start () {
		// These limits replace the inspector values, then grow through increaseRoomSize on every
		// GenerateRoom call.
		minWidth = 10;
		maxWidth = 16;
		minHeight = 7;
		maxHeight = 11;
	}
	
	private void deleteOldRoom()
	{
		// Removes every child of this object, and through GameManager every leftover projectile
		// and item.
		foreach (Transform child in transform) 
		{
			Destroy(child.gameObject);
		}
		GameManager.instance.DestroyAllProjectiles();
		GameManager.instance.DestroyAllItems();
	}

	private GameObject spawnTile(GameObject objectType, Vector2 position, Quaternion rotation, Sprite tileSprite = null)
	{
		GameObject myTile = Instantiate (objectType, position, rotation);
		if (tileSprite != null)
			myTile.GetComponent<SpriteRenderer>().sprite = tileSprite;
		// Each tile is parented under the object named Room and named after its prefab and grid
		// position.
		myTile.transform.SetParent(GameObject.Find("Room").transform);
		myTile.transform.name = objectType +"["+ position.x + "," + position.y + "]";
		return myTile;
	}

	private void placeObstacles()
	{

		// Random.Range excludes its top, so block counts fall between width/5-2 and width/5-1.
		// Width 15 gives 1 or 2 columns and height 9 gives 0 or 1 rows. A zero on either axis
		// means no obstacles.
		int maxBlocksX = width/5;
		int maxBlocksY = height/4; 
		int minblocksX = width/5 - 2;
		int minblocksY = height/4 - 2;
		int blocksX = Random.Range(minblocksX, maxBlocksX);
		int blocksY = Random.Range(minblocksY, maxBlocksY);
		if (blocksX <= 0 || blocksY <= 0)
			return;


		// A single obstacle prefab is used for the whole grid.
		GameObject myBlock = obstacles[Random.Range(0, obstacles.Length)];
		for (int i = 0; i < blocksX; i++){
			for (int j = 0; j < blocksY; j++){
				// Blocks are spread evenly. With width 15 and 2 columns, x is 4.5 and 9.5; with
				// height 9 and 1 row, y is 4.
				spawnTile(myBlock, new Vector2(width*((1f+i)/(1f+blocksX)) - 0.5f, (height-1)*((1f+j)/(1f+blocksY))), Quaternion.identity);
			}
		}
	}
	private void createWalls(){
		height = height%2==0 ? height+1 : height;
		Vector3 axis = new Vector3(0,0,1);
		Quaternion down = Quaternion.AngleAxis(180, axis);
		Quaternion left = Quaternion.AngleAxis(-90, axis);
		Quaternion up = Quaternion.AngleAxis(0, axis);
		Quaternion right = Quaternion.AngleAxis(90, axis);

		// Tiles are taken from the room_tiles sprite sheet by index; index 36 serves all four
		// corners.
		Sprite[] tileSet = Resources.LoadAll<Sprite>("Sprites/room_tiles");

		spawnTile (wall, new Vector2 (0, 0), right, tileSet[36]);
		spawnTile (wall, new Vector2 (width-1, 0), down, tileSet[36]);
		spawnTile (wall, new Vector2 (width-1, height-1), left, tileSet[36]);
		spawnTile (wall, new Vector2 (0, height-1), up, tileSet[36]);

		int randomWallSelector = 0;
		int wallTile = 0;
		for (int i = 1; i < width - 1; i++) {
			// Random.Range(1,100) yields 1 to 99. Each edge tile therefore uses sprite 38 with
			// chance 69/99 and sprite 52 otherwise.
			randomWallSelector = Random.Range(1,100);
			wallTile = randomWallSelector<70? 38:52;
			spawnTile(wall, new Vector2(i, 0), down, tileSet[wallTile]);
		}
		
		for (int i = 1; i < height-1; i++) {
			randomWallSelector = Random.Range(1,100);
			wallTile = randomWallSelector<70? 38:52;
			spawnTile(wall, new Vector2(width-1, i), left, tileSet[wallTile]);
		}

		for (int i = 1; i < width-1; i++) {
			randomWallSelector = Random.Range(1,100);
			wallTile = randomWallSelector<70? 38:52;
			spawnTile(wall, new Vector2(i, height-1), up, tileSet[wallTile]);
		}

		for (int i = 1; i < height-1; i++) {
			randomWallSelector = Random.Range(1,100);
			wallTile = randomWallSelector<70? 38:52;
			spawnTile(wall, new Vector2(0, i), right, tileSet[wallTile]);
		}

		for (int i = 1; i < width-1; i++)
		{
			for (int j = 1; j < height-1; j++) {
				spawnTile(floor, new Vector2(i, j), up, tileSet[12]);
			}
		}
		// Doors by roomnumber are: 0 entry bottom and exit right; 1 entry left and exit bottom; 2
		// entry top and exit left; 3 entry right and exit top. pos12 is a random cell on the
		// bottom wall for 0 and 1 and on the top wall for 2 and 3. pos22 is on the right wall for
		// 0 and 3 and the left wall for 1 and 2. Door tiles are placed on top of the existing wall
		// tiles.
		Quaternion orientation1 = Quaternion.AngleAxis(180-roomnumber*90,axis);
		Quaternion orientation2 = Quaternion.AngleAxis(360-(roomnumber+1)*90, axis);


		Vector2 pos11 = new Vector2(0, roomnumber < 2 ? height-1 : 0);
		Vector2 pos12 = new Vector2(Random.Range(2, width-3), height-1) - pos11;
		Vector2 pos21 = new Vector2((roomnumber + 1) % 4 >1 ? width-1 : 0, 0);
		Vector2 pos22 = new Vector2(width-1, Random.Range(2, height-3))-pos21;
		door_in_instance = spawnTile(door, roomnumber%2==0? pos12 : pos22, orientation1, tileSet[51]);
		door_out_instance = spawnTile(door, roomnumber%2==1? pos12 : pos22, orientation2, tileSet[48]);

		for (int i = 1; i < width-1; i++) {
			randomWallSelector = Random.Range(1,100);
			if(randomWallSelector<30){
				// These two loops decorate the walls that have no door. pos11 and pos21 select the
				// row and column opposite pos12 and pos22. Each cell gets sprite 39 with chance
				// 29/99, drawn at sorting order 10.
				GameObject wallpiece=spawnTile(wall, new Vector2(i, 0) + pos11, roomnumber < 2 ? up : down, tileSet[39]);
				wallpiece.GetComponent<SpriteRenderer>().sortingOrder=10;	
			}
		}

		for (int i = 1; i < height-1; i++) {
			randomWallSelector = Random.Range(1,100);
			if(randomWallSelector<30){
				GameObject wallpiece=spawnTile(wall, new Vector2(0, i) + pos21, (roomnumber + 1) % 4 < 2 ? right : left, tileSet[39]);
				wallpiece.GetComponent<SpriteRenderer>().sortingOrder=10;
			}
		}
	}

	private void spawnEnemies(int difficulty){
		// Random.Range excludes its top, so the count runs from 1 to width*height/50-1. A 15 by 9
		// room (135/50 = 2) always gets one rune. The count is stored in the shared
		// EnemyStats.enemyCount.
		EnemyStats.enemyCount = Random.Range (1, width*height/50);
		for(int i=0; i< EnemyStats.enemyCount; i++){
			// Each rune lands on a random interior cell and gets a random enemy prefab. Its
			// difficulty is the raw room index x, not roomnumber.
			Vector2 position = new Vector2(Random.Range(1, width-1), Random.Range(1, height-1));
			GameObject myRune = Instantiate(rune, position, Quaternion.identity);
			myRune.GetComponent<RuneSpawn>().enemy = enemies[Random.Range(0, enemies.Length)];
			myRune.GetComponent<RuneSpawn>().difficulty = difficulty;
			myRune.transform.SetParent(GameObject.Find("Room").transform);
		}
	}

	/// <summary>
	/// With generating set, moves the player 100 units left and down from the current
	/// door_in_instance, which must already exist from the inspector or a previous room. Otherwise
	/// it steps the player one unit into the room from the new entry door: up for room 0, right for
	/// 1, down for 2 and left for 3.
	/// </summary>
	public void positionPlayer(bool generating = false){
		if(generating) {
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			player.transform.position = door_in_instance.transform.position + new Vector3(-100f,-100f,0f);
		}else{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			player.transform.position = door_in_instance.transform.position + new Vector3(roomnumber%2==0? 0 : (roomnumber < 2 ? 1 : -1), roomnumber%2==0? (roomnumber < 2 ? 1 : -1) : 0, 0f);
		}
	}
	
	private void randomizeSize(){
		// Random.Range excludes its top. With height limits 7 and 11 this gives 3 or 4, doubled
		// plus one, so 7 or 9; results are always odd.
		height = Random.Range(minHeight/2, maxHeight/2)*2 + 1;
		width = Random.Range(minWidth/2, maxWidth/2)*2 + 1;
	}

	private void increaseRoomSize(){
		// Runs once per room and uses the current level. Every even level raises the maximums by
		// 1, and every level divisible by 4 also raises the minimums.
		minWidth	+= GameManager.instance.level%4==0?	1 : 0;
		maxWidth	+= GameManager.instance.level%2==0?	1 : 0;
		minHeight	+= GameManager.instance.level%4==0? 1 : 0;
		maxHeight	+= GameManager.instance.level%2==0?	1 : 0;
	}
	
	public void GenerateRoom(int x){
		positionPlayer(true);
		// roomnumber must be set before createWalls, which places the doors from it. The player is
		// moved last because that step needs the new door_in_instance.
		roomnumber = x%4;
		deleteOldRoom();

		increaseRoomSize();
		randomizeSize();
		createWalls();
		placeObstacles();
		spawnEnemies(x);
		positionPlayer();
	}
	
	public void GenerateItems(){
        // Drops one item with about even chance, at a random point at least 2 units inside the
        // room, parented under Items. The first drop while GameManager.showHelp is set also shows
        // the player's item help, then clears the flag so the help appears once.
        if (Random.Range(0.0f, 1.0f) > .5f)
        {
            Vector2 position = new Vector2(Random.Range(2f, width - 2f), Random.Range(2f, height - 2f));
            GameObject myItem = Instantiate(genericItem, position, Quaternion.identity);
			myItem.GetComponent<ItemHolder>().item = ItemCollection.GetRandomItem();
			myItem.transform.SetParent(GameObject.Find("Items").transform);
			if (GameObject.Find("GameManager").GetComponent<GameManager>().showHelp){
				GameObject.Find("GameManager").GetComponent<GameManager>().showHelp = false;
				GameObject.Find("Player").GetComponent<PlayerItemHolder>().showHelp();
			}
           
        }
    }
}
