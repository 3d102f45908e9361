using UnityEngine;

public class RandomObjectCreation : MonoBehaviour 
{
	private enum Building {bldg1x2, bldg2x1, bldg1x3, bldg2x3, bldg1x2sign, bldg1x1sign, bldg1x3sign, bldg2x3sign}; // Names of the prefabs to assign a proper number
	private enum Car {sportscar, taxi, limo, dumpycar, bus} // Same as above
	public int buildingCount; // How many types of buildings that we have
	public int carCount; // How many types of cars that we have
	
	public GameObject building1x2; // The prefab's objects
	public GameObject building2x2;
	public GameObject car1;
	public GameObject limo;
	public GameObject trooper;

	private int numBuildingsPerCreation = 1; // How many buildings will spawn at once
	public int buildingCreationMultiplier; // How much should be multiplied by the camera's angle to figure out this number
	public int carCreationMultiplier; // How much should be multiplied by the camera's angle to figure out the number of cars to create
	public int numTroopersPerCreation;
	private int numCarsPerCreation = 1;
	private float minTime = 0.5f; // Min time until a new set of buildings spawns
	private float maxTime = 3f; // Max time until a new set of buildings spawns
	private float minCarTime = 1.5f; // Min time like above
	private float maxCarTime = 9f; // Max time like above
	public float minTrooperTime = 15f; // Min time like above..again
	public float maxTrooperTime = 30f; // Max time like above..again
	private float timeToNextBuilding; // The actual time until the next building spawns
	private float timeToNextCar; // Actual time until the next car spawns
	private float timeToNextTrooper; // Actual time until the next trooper spawns
	public float timeUntilTrooperFall; // How long until the trooper reaches the level of the player and they can fall together
	private GameObject player; // The player
	private PlayerMovement playerMovement; // The player script's movement
	private float playerRange; // The position range of the player

	private GameManagement gameManager;

	public float height = -1000f; // How low the height of the buildings will be at creation
	public float buildingCreationRadius = 100f; // How far the buildings will be created while the player being in a certain range in height from them

	void Awake () 
	{
		// Reseeds Unity's shared generator once, as the level starts.
		Random.seed = (int)System.DateTime.Now.Ticks; // Random seed that is based off of time and stuff so it's not the same random order every time
		player = GameObject.Find("Player"); // Find the player
		playerMovement = player.GetComponent<PlayerMovement>(); // Find the player's script for movement
		playerRange = playerMovement.moveRange; // Get the range the player will move to
		gameManager = GameObject.Find ("Game Manager").GetComponent<GameManagement>(); // Find the game manager script so we know what level we're at
		// Made before the timers start, so there is always a building under the spawn point.
		CreateRandomBuildingUnderPlayer(); // Always have a building under the player, no matter what the range is restricted to
		timeToNextBuilding = Random.Range(minTime, maxTime); // Based off of a range
		timeToNextCar = Random.Range(minCarTime, maxCarTime); // Same
		timeToNextTrooper = Random.Range(minTrooperTime, maxTrooperTime); // Same
		CreateRandomBuilding(); // Create a random building at the start
	}
	
	void Update ()
	{
		if (playerMovement.status == PlayerMovement.PlayerStatus.fine)
		{
			// The cast truncates fallSpeed, so below 2 the count is just the multiplier, and a
			// multiplier of 0 spawns nothing.
			numBuildingsPerCreation = (int)player.GetComponent<PlayerMovement>().fallSpeed * buildingCreationMultiplier; // Number of buildings created is equal to the players fall speed
			numCarsPerCreation = (int)player.GetComponent<PlayerMovement>().fallSpeed * carCreationMultiplier; // Same but for cars

			timeToNextBuilding -= 1f * Time.deltaTime; // Count down
			if (timeToNextBuilding <= 0) // If the value is done
			{
				timeToNextBuilding = Random.Range(minTime, maxTime); // Reset the time between creations
				CreateRandomBuilding(); // Create random buildings

				// The range shrinks as the level rises: at level 1 the chance of a value of 1 or
				// less is 1 in 40, at level 4 it is 1 in 10. A currentLevel of 0 gives an infinite
				// range.
				float chanceForBuildingUnderPlayer = Random.Range(0f, 40f / gameManager.currentLevel); // Calculate the chance of a close building created, restricted on level

				if (chanceForBuildingUnderPlayer <= 1) // If the chance is low enough, then create a building under the player
				{
					CreateRandomBuildingUnderPlayer(); // Create buildings under the player too 
				}
			}
			
			timeToNextCar -= 1f * Time.deltaTime; // Count down
			if (timeToNextCar <= 0)
			{
				timeToNextCar = Random.Range(minCarTime, maxCarTime); // Reset 
				CreateRandomCar(); // Create random cars
			}

			timeToNextTrooper -= 1f * Time.deltaTime; // Count down
			if (timeToNextTrooper <= 0)
			{
				timeToNextTrooper = Random.Range(minTrooperTime, maxTrooperTime); // Reset
				
				for (int i = 0; i < numTroopersPerCreation; i++) // Buncha troopers
				{
					Vector3 trooperPosition = CreateTrooperPosition(); // Assign a random position
					GameObject trooperInstance = Instantiate(trooper, trooperPosition, trooper.transform.rotation) as GameObject; // Create the guy
					// Troopers wait this long before falling, so each one hangs above the player
					// until then.
					trooperInstance.GetComponent<TrooperActions>().timeUntilFall = timeUntilTrooperFall; // Assign the time until he falls at the same time as the player falling
				}
			}
		}
	}

	private void CreateRandomBuilding()
	{
		Vector3 position; // Declare a position
		Quaternion newRotation = transform.rotation; // Create a rotation
		
		for (int i = 0; i < numBuildingsPerCreation; i++) // Buncha buildings
		{
			// The int Random.Range leaves out its upper bound, so this picks from 0 to
			// buildingCount - 1.
			int rnd = Random.Range(0, buildingCount); // Random number from 0 to how many buildings there are
			position = new Vector3(Random.Range(-buildingCreationRadius, buildingCreationRadius), height, Random.Range(-buildingCreationRadius, buildingCreationRadius)); // Based off a radius
			switch (rnd)
			{
			case (int)Building.bldg1x2: // Building has 6 more rotations avaliable
				// Z is randomised only, keeping the prefab's X and Y so the building stays upright
				// in its own frame.
				newRotation.eulerAngles = new Vector3(building1x2.transform.eulerAngles.x, building1x2.transform.eulerAngles.y, Random.Range(0, 359)); // Keep the same x and y angles as the default since it's rotate on Z and we want it straight, and then we randomly set an angle in any direction
				Instantiate(building1x2, position, newRotation); // Create a building in that random position with that random rotation
                break;
            case (int)Building.bldg2x1:
                newRotation.eulerAngles = new Vector3(building2x2.transform.eulerAngles.x, building2x2.transform.eulerAngles.y, Random.Range(0, 359)); // Same
                Instantiate(building2x2, position, newRotation); // Same
                break;
            case (int)Building.bldg1x3: // Just do the 1x2, as 2x1, 1x3, and 3x1 are just rotated versions of 1x2
				newRotation.eulerAngles = new Vector3(building1x2.transform.eulerAngles.x, building1x2.transform.eulerAngles.y, Random.Range(0, 359)); // Same 
				Instantiate(building1x2, position, newRotation); // Same
				break;
			case (int)Building.bldg2x3: // Normal
				// Every case from here uses the building1x2 prefab with its stored rotation.
				Instantiate(building1x2, position, building1x2.transform.rotation); // Assign the last known rotation, since these are buildings that fall down randomly
				break;
			case (int)Building.bldg1x2sign: // 1x2 with the funny image
				Instantiate(building1x2, position, building1x2.transform.rotation);
				break;
			case (int)Building.bldg1x1sign: // 1x1 with the funny image
				Instantiate(building1x2, position, building1x2.transform.rotation);
				break;
			case (int)Building.bldg1x3sign: // 1x3 with funny image
				Instantiate(building1x2, position, building1x2.transform.rotation);
				break;
			case (int)Building.bldg2x3sign: // 2x2 but it's rectangular with funny image
				Instantiate(building1x2, position, building1x2.transform.rotation);
				break;
			}
		}
	}

	/// <summary>
	/// Same spread as CreateRandomBuilding, but one building placed at the player's current X and
	/// Z.
	/// </summary>
	private void CreateRandomBuildingUnderPlayer()
	{
		Vector3 position; // Same 
		Quaternion newRotation = transform.rotation; // Same
		
		int rnd = Random.Range(0, buildingCount); // Same
		position = new Vector3(player.transform.position.x, height, player.transform.position.z); // This is on top of the player
		switch (rnd)
		{
		case (int)Building.bldg1x2: // Same swtich statement as normal, but at the player position
			newRotation.eulerAngles = new Vector3(building1x2.transform.eulerAngles.x, building1x2.transform.eulerAngles.y, Random.Range(0, 359));
			Instantiate(building1x2, position, newRotation);
			break;
		case (int)Building.bldg2x1:
			newRotation.eulerAngles = new Vector3(building2x2.transform.eulerAngles.x, building2x2.transform.eulerAngles.y, Random.Range(0, 359));
			Instantiate(building2x2, position, newRotation);
			break;
		case (int)Building.bldg1x3:
			newRotation.eulerAngles = new Vector3(building1x2.transform.eulerAngles.x, building1x2.transform.eulerAngles.y, Random.Range(0, 359));
			Instantiate(building1x2, position, newRotation);
			break;
		case (int)Building.bldg2x3:
			Instantiate(building1x2, position, building1x2.transform.rotation);
			break;
		case (int)Building.bldg1x2sign:
			Instantiate(building1x2, position, building1x2.transform.rotation);
			break;
		case (int)Building.bldg1x1sign:
			Instantiate(building1x2, position, building1x2.transform.rotation);
			break;
		case (int)Building.bldg1x3sign:
			Instantiate(building1x2, position, building1x2.transform.rotation);
			break;
		case (int)Building.bldg2x3sign:
			Instantiate(building1x2, position, building1x2.transform.rotation);
			break;
		}
	}

	private void CreateRandomCar()
	{
		Vector3 position; // Same as always
		for (int i = 0; i < numCarsPerCreation; i++) // Number of cars at once
		{
			// The upper bound is left out, so this picks from 0 to carCount - 1; cases 5 to 7
			// only matter if carCount is 6 or more.
			int rnd = Random.Range(0, carCount); // Same as above
			position = CreateCarPosition(); // Create a position from the 4 basic points
			switch (rnd)
			{
			case (int)Car.sportscar: // Sports car
				Instantiate(car1, position, car1.transform.rotation); // Instantiate with the last set rotation
				break;
			// The enum name and the prefab differ here: the taxi index makes a limo.
			case (int)Car.taxi: // Limo
				Instantiate(limo, position, limo.transform.rotation); // Last set rotation
				break;
			case (int)Car.limo: // Sportscar
				Instantiate(car1, position, car1.transform.rotation); // Last set rotation
				break;
			case (int)Car.dumpycar: // Sportscar
				Instantiate(car1, position, car1.transform.rotation); // Last set rotation
				break;
			case (int)Car.bus: // Sportscar
				Instantiate(car1, position, car1.transform.rotation); // Last set rotation
				break;
			case 5: // Sportscar
				Instantiate(car1, position, car1.transform.rotation); // Last set rotation
				break;
			case 6: // Sportscar
				Instantiate(car1, position, car1.transform.rotation); // Last set rotation
				break;
			case 7: // Sportscar
				Instantiate(car1, position, car1.transform.rotation); // Last set rotation
				break;
			}
		}
	}

	private Vector3 CreateCarPosition() // Just the four points
	{
		float x = 0; // Initialize variables for x and z
		float z = 0;
		// The upper bound is left out, so the result is 0 to 3, one for each side.
		int rnd = Random.Range(0, 4); // Get a random number for the switch state
		switch (rnd)
		{
		case 0: // Assign a fixed position along the left side formula
			x = 300;
			z = Random.Range(-playerRange, playerRange);
			break;
		case 1:// Right side
			x = -300;
			z = Random.Range(-playerRange, playerRange);
			break;
		case 2: // Back
			x = Random.Range(-playerRange, playerRange);
			z = 300;
			break;
		case 3: // Front
			x = Random.Range(-playerRange, playerRange);
			z = -300;
			break;
		}
		// With a height of -1000 this gives y between -500 and -200, well below the player.
		return new Vector3(x, Random.Range(height / 2, height / 5), z); // Return the position, fixed on sides but not on height
	}

	private Vector3 CreateTrooperPosition() // Same as above
	{
		float x = 0;
		float z = 0;
		int rnd = Random.Range(0, 4);
		switch (rnd)
		{
		case 0:
			// Troopers start 5 inside the player's square edge, so they are reachable within
			// moveRange.
			x = playerRange - 5; // Same except this is scaled for 5 from the max range
			z = Random.Range(-playerRange + 5, playerRange - 5);
			break;
		case 1:
			x = -playerRange + 5;
			z = Random.Range(-playerRange + 5, playerRange - 5);
			break;
		case 2:
			x = Random.Range(-playerRange + 5, playerRange - 5);
			z = playerRange -5;
			break;
		case 3:
			x = Random.Range(-playerRange + 5, playerRange - 5);
			z = -playerRange + 5;
			break;
		}
		// The int overload leaves out the upper bound, so y is -35 to -32.
		return new Vector3(x, Random.Range(-35, -30), z); // Return the position
	}
}
