using UnityEngine;
using System.Collections;

/// <summary>
/// Fires a one-time reward burst. Each physics step casts a ray straight down from this object. The
/// first time that ray hits a collider tagged Player, it spawns 10 gems and 14 coins from the
/// "Lasers" pool.
/// </summary>
public class SpawnCall : MonoBehaviour {

	private Transform gemPrefab;    // A variable to hold the gem prefab that we will spawn
	private Transform coinPrefab;    // A variable to hold the coin prefab that we will spawn

	public GameObject gemSpawner;        // A GameObject reference that we will assign in the inspector to the object that we want to use for spawning the gems
	public GameObject coinSpawner;        // A GameObject reference that we will assign in the inspector to the object that we want to use for spawning the coin

	public AudioClip[] HitSound;

	private GameObject saveManager;
	/// <summary>
	/// 1 means armed and 2 means already fired. Nothing here sets it back to 1, so each instance
	/// bursts only once.
	/// </summary>
	private int no=1;

	private void Start()
	{
		// Both prefabs must be registered in the "Lasers" pool before Start runs.
		gemPrefab = PoolManager.Pools["Lasers"].prefabs["BlueGem"];
		coinPrefab = PoolManager.Pools["Lasers"].prefabs["Coin"];
		saveManager=GameObject.Find("SaveManager");
	}

	// FixedUpdate is a Unity event function that is called with a fixed time interval ( 0.02 seconds by default, but can be changed in the project setting
	// This means that no matter what the frame rate of the game will actually become, this code will be called 50 times each second
	// Whenever you are dealing with movement of objects with physics (with things like rigidbodies and charactercontroller) you should put the code in FixedUpdate
	// and not in Update
	// When dealing with physics it is important to apply the same amount of changes each second because of how the physics engine simulates collisions
	private void FixedUpdate () 
	{

		// Perform a raycast straight down and see if hit something
		// We are using the variable as an out parameter and as the return value for the function, so if raycast returns true , hit will also return true 
		RaycastHit hit;
		// The flag is checked first, so the raycast is skipped once the burst has fired. The ray
		// has no length limit, but only the nearest collider below is tested. Anything between
		// this object and the player hides the player.
		if (no==1 && Physics.Raycast(transform.position, -Vector3.up, out hit)) 
		{
			Debug.DrawLine(transform.position, hit.point, Color.cyan);

			// Is the thing that I hit tagged Player?
			if(hit.collider.gameObject.CompareTag("Player"))
			{
				StartCoroutine(Gems());
				StartCoroutine(Coins());
				// Set in the same step that starts the coroutines, so the next FixedUpdate cannot
				// start a second burst.
				no=2;
			}
		}
	}

	/// <summary>
	/// Ten gems, 0.1 s apart: the first at 0.1 s and the last at 1.0 s. The spawner position is
	/// read on each spawn, so a moving spawner spreads the gems.
	/// </summary>
	private IEnumerator Gems()
	{
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(gemPrefab,gemSpawner.transform.position, gemSpawner.transform.rotation);

	}

	/// <summary>
	/// Fourteen coins, 0.1 s apart: the first at 0.1 s and the last at 1.4 s. This runs alongside
	/// the gem coroutine, not after it.
	/// </summary>
	private IEnumerator Coins()
	{
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds (0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		PoolManager.Pools["Lasers"].Spawn(coinPrefab,coinSpawner.transform.position, coinSpawner.transform.rotation);
	}

	/// <summary>
	/// HitSound needs at least two entries. The sound depends on the ShieldButton laserfire flag,
	/// but the despawn always happens.
	/// </summary>
	void Disable(GameObject obj)
	{
		if (saveManager.GetComponent<ShieldButton>().laserfire) {
			// Playing the clip at the camera position keeps its volume independent of where the
			// gem was.
			AudioSource.PlayClipAtPoint(HitSound[1], Camera.main.transform.position);
		}
			PoolManager.Pools["Lasers"].Despawn(obj.transform);

	}

	/// <summary>
	/// Uses HitSound[0], while gems use HitSound[1].
	/// </summary>
	void DisableCoin(GameObject obj)
	{
		if (saveManager.GetComponent<ShieldButton>().laserfire) {
			AudioSource.PlayClipAtPoint(HitSound[0], Camera.main.transform.position);
		}
		PoolManager.Pools["Lasers"].Despawn(obj.transform);
	}
}
