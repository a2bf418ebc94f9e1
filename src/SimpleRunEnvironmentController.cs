/*
 * Builds an endless side-scrolling level ahead of the player by chaining random floor and sky
 * prefabs end to end, and destroys pieces far behind when clearLastElements is set. Start lays
 * segmentCount floors and skies. Each Update adds at most one floor and one sky when the player
 * nears the last piece. Each new floor gets either the end cave or a random ledge with a possible
 * dino, otherwise possibly a tree, plus up to five drifting clouds. Spawned pieces sit in queues
 * in creation order, with the oldest at the head.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SimpleRunEnvironmentController : MonoBehaviour {

	public List<GameObject> floorPrefabs;
	public List<GameObject> ledgesPrefabs;
	public List<GameObject> obstaclesPrefabs;
	public List<GameObject> naturePrefabs;
	public List<GameObject> cloudsPrefabs;
	public List<GameObject> dinosPrefabs;

	public float levelLength = 10;
	public GameObject player;
	public int segmentCount = 4;
	public Light tunnelLight;
	public GameObject lightBackground;
	public GameObject skyPrefab;
	public bool clearLastElements;

	/// <summary>
	/// Center x and width of the newest floor; each new floor is placed against these values, and
	/// the create trigger reads them.
	/// </summary>
	private float lastX = 0f;
	private float lastSkyX = 0f;
	private float lastWidth = 0f;
	private float lastSkyWidth = 0f;
	private Queue<GameObject> floors = new Queue<GameObject>();
	private Queue<GameObject> skySegments = new Queue<GameObject>();
	private Queue<GameObject> nature = new Queue<GameObject>();
	private Queue<GameObject> clouds = new Queue<GameObject>();
	private Queue<GameObject> dinos = new Queue<GameObject>();
	private Queue<GameObject> ledges = new Queue<GameObject>();
	private float maxLightRange = 50;
	private float maxLightIntensity = 8;
	private int wallsPerSegment = 7;
	private float obstacleProbability = 0.6f;
	private float natureProbability = 0.6f;
	private float ledgeProbability = 0.4f;
	public float wind = 2f;

	public GameObject cavePrefab;


	private bool finish = false;
	private int dinosToSave = 0;

	void Start () {
		// One dino per prefab entry must be spawned before the cave can appear, since the cave
		// needs this count to reach zero.
		dinosToSave = dinosPrefabs.Count;
		initFloors();
		initSky();
	}
	
	// Update is called once per frame
	void Update () {
		manageFloors();
		manageSky();
	}

	void initFloors(){
		for(int i = 0; i< segmentCount; i++)
		{
			createNewSegment();
		}

	}
	void initSky(){
		for(int i = 0; i< segmentCount; i++)
		{
			createNewSkySegment();
		}
		
	}

	void createNewSkySegment()
	{
		GameObject newSegment = getSkySegment();
		adjustSky(newSegment);
	}
	
	void createNewSegment()
	{
		GameObject newSegment = getRandomFloor(); 
		adjustFloor(newSegment);
		// The cave takes the place of the ledge or tree on the floor that brings the queued count
		// to levelLength after all dinos are placed. With clearLastElements on, the count covers
		// only floors not yet destroyed.
		if(floors.Count >= levelLength && dinosToSave == 0 && !finish) {
			drawCave(newSegment.transform.position.x);
			finish = true;
		}else{
			// A ledge returns true even when no dino is left to place, and that still skips the
			// tree.
			bool oneDinoGenerated = createLedgeAndDinoForFloor(newSegment);
			if(!oneDinoGenerated)
				createNatureForFloor(newSegment);
		}
		createCloudsForFloor(newSegment);
	}

	GameObject getSkySegment()
	{
		GameObject res = Instantiate(skyPrefab) as GameObject;
		return res;
	}
	
	GameObject getRandomFloor()
	{

		// The integer Range excludes its max, so every index from 0 to Count-1 is possible.
		int floorIndex = Random.Range(0, floorPrefabs.Count);

		GameObject res = Instantiate(floorPrefabs[floorIndex]) as GameObject;
		return res;
	}

	void adjustSky(GameObject sky)
	{
		
		Vector3 pos = sky.transform.position;
		// Places the new sky flush against the previous one: a last center of 10, last width 4 and
		// new width 6 give 10+2+3=15. The first piece is centered at half its own width.
		pos.x = lastSkyX + 0.5f * lastSkyWidth + 0.5f * (sky.renderer.bounds.size.x);
		sky.transform.position = pos;
		
		lastSkyX = sky.transform.position.x;
		lastSkyWidth = sky.renderer.bounds.size.x;
		
		skySegments.Enqueue(sky);
	}

	void adjustFloor(GameObject floor)
	{
		
		Vector3 pos = floor.transform.position;
		// Same flush placement as the sky. Widths come from renderer bounds, so floor prefabs need
		// a renderer.
		pos.x = lastX + 0.5f * lastWidth + 0.5f * (floor.renderer.bounds.size.x);
		floor.transform.position = pos;
		
		lastX = floor.transform.position.x;
		lastWidth = floor.renderer.bounds.size.x;
		
		floors.Enqueue(floor);
	}
	
	void manageFloors()
	{
		//Manage floor deletion
		if( shouldRemoveLastFloor())
		{
			GameObject currLast = floors.Dequeue();
			Destroy(currLast);
			// Runs after the dequeue, so nature and clouds behind the new oldest floor's center are
			// destroyed.
			manageDisposingNature();
			// Count is checked before Peek because Peek on an empty Queue throws
			// InvalidOperationException.
			while(floors.Count > 0 && clouds.Count > 0 && clouds.Peek().transform.position.x < floors.Peek().transform.position.x)
				Destroy(clouds.Dequeue());
		}
		
		//Manage floor addition
		if (shouldCreateNewFloor())
		{
			createNewSegment();
		}	
	}

	void manageSky()
	{
		//Manage sky deletion
		if( shouldRemoveLastSky())
		{
			GameObject currLast = skySegments.Dequeue();
			Destroy(currLast);
		}
		
		//Manage sky addition
		if (shouldCreateNewSky())
		{
			createNewSkySegment();
		}	
	}

	bool shouldCreateNewFloor()
	{
		// Fires when the player passes two widths before the newest floor's center, for example x
		// > 80 for center 100 and width 10.
		return player.transform.position.x > lastX  - lastWidth * 2;
	}

	bool shouldCreateNewSky()
	{
		return player.transform.position.x > lastSkyX  - lastSkyWidth * 2;
	}
	
	bool shouldRemoveLastFloor(){
		if(floors.Count > 0 && clearLastElements )
		{
			GameObject currLast = floors.Peek();
			// The oldest floor goes once the player is three of its widths past its center.
			return (player.transform.position.x > currLast.transform.position.x + currLast.renderer.bounds.size.x * 3);
		}
			
		return false;
	}

	void manageDisposingNature()
	{
		if(floors.Count > 0 && clearLastElements && nature.Count > 0)
		{
			GameObject floor = floors.Peek();
			GameObject n = nature.Peek();

			// Stops at the first item not behind the floor's center; items after it are not
			// checked.
			while(n.transform.position.x < floor.transform.position.x)
			{
				Destroy(nature.Dequeue());
				// Breaks before Peek, since Peek on an empty queue throws.
				if(nature.Count == 0)
					break;
				n = nature.Peek();
			}
		}
	}

	bool shouldRemoveLastSky(){
		if(skySegments.Count > 0 && clearLastElements )
		{
			GameObject currLast = skySegments.Peek();
			return (player.transform.position.x > currLast.transform.position.x + currLast.renderer.bounds.size.x * 3);
		}
		
		return false;
	}
	
	void createNatureForFloor(GameObject floor)
	{
		GameObject lastSegment = floor;
		float z = 0;
		
		//Create Trees
		if((Random.Range(0, 100)/100f) < natureProbability)
		{
			GameObject nature = Instantiate(naturePrefabs[Random.Range(0, naturePrefabs.Count)]) as GameObject;
			// x falls anywhere from the floor's center to one width beyond it; y keeps the
			// prefab's own value and z is set to 0.
			nature.transform.position = new Vector3( Random.Range(lastSegment.transform.position.x, lastSegment.transform.position.x + lastSegment.renderer.bounds.size.x), nature.transform.position.y, z );
			this.nature.Enqueue(nature);
		}
	}

	void createCloudsForFloor(GameObject floor)
	{
		GameObject lastSegment = floor;
		float z = 0;
		int maxClouds = 5;
		
		//Create Clouds
		while(maxClouds-- > 0){
			if((Random.Range(0, 100)/100f) < natureProbability)
			{
				GameObject c = Instantiate(cloudsPrefabs[Random.Range(0, cloudsPrefabs.Count)]) as GameObject;
				c.transform.position = new Vector3( Random.Range(lastSegment.transform.position.x, lastSegment.transform.position.x + lastSegment.renderer.bounds.size.x), c.transform.position.y, z );
				// Each cloud drifts at a constant x speed of wind through its Rigidbody2D.
				c.rigidbody2D.velocity = new Vector2(wind, 0);
				clouds.Enqueue(c);
			}
		}
	}

	void drawCave(float x)
	{
		GameObject cave = Instantiate(cavePrefab) as GameObject;
		cave.transform.position = new Vector3(x, cave.transform.position.y,0);
	}

	bool createLedgeAndDinoForFloor(GameObject floor)
	{
		GameObject lastSegment = floor;
		float z = 0;
		
		//Create Ledge
		if((Random.Range(0, 100)/100f) < ledgeProbability)
		{
			GameObject ledge = Instantiate(ledgesPrefabs[Random.Range(0, ledgesPrefabs.Count)]) as GameObject;
			ledge.transform.position = new Vector3( Random.Range(lastSegment.transform.position.x, lastSegment.transform.position.x + lastSegment.renderer.bounds.size.x), ledge.transform.position.y, z );
			// Ledges go into the nature queue, so manageDisposingNature destroys them along with
			// trees.
			this.nature.Enqueue(ledge);

			//generate dino
			if(dinosToSave > 0)
			{
				GameObject dino = Instantiate(dinosPrefabs[Random.Range(0, dinosPrefabs.Count)]) as GameObject;
				// The dino appears 10 units above its ledge at z 0 and gets the player as its
				// follow target.
				dino.transform.position = new Vector3( ledge.transform.position.x, ledge.transform.position.y + 10, z );
				dino.GetComponent<DinoFollowController>().SetPlayer(player);
				dinos.Enqueue(dino);
				dinosToSave--;
			}

			return true;
		}


		return false;
	}
}
