/*
 * Tracks a boss through its lifetime and rewards its death. While Boss(true) has been received and
 * the boss object exists, Update shows bossCanvas and copies the boss's DamageManagerForW HP into
 * its EnergyBar every frame. Once the boss is destroyed, Update hides the canvas and starts
 * DropReward a single time. DropReward spawns alternating gems and coins from the "Lasers" pool at
 * bossSpawner. Start must fetch the prefabs before any reward drops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossL2 : MonoBehaviour
{
    Transform cubePrefab;
    Transform coinPrefab;
    Transform gemPrefab;
    /// <summary>
    /// boss, bossSpawner and bossCanvas are assigned in the Inspector. boss is watched for
    /// destruction, bossSpawner gives the drop position and rotation, and bossCanvas carries the
    /// EnergyBar.
    /// </summary>
    public GameObject boss, bossSpawner, bossCanvas;
    GameObject bossHealth;
    /// <summary>
    /// bossActive gates all of Update. coinGems latches after the reward starts so the coroutine is
    /// never started twice.
    /// </summary>
    bool bossActive, coinGems;

    void Start ()
    {
        // Both prefabs are looked up by name in the "Lasers" pool. DropReward relies on these
        // fields being set, so Start has to run before the boss dies.
        gemPrefab = PoolManager.Pools["Lasers"].prefabs["BlueGem"];
        coinPrefab = PoolManager.Pools["Lasers"].prefabs["Coin"];
    }
	
	void Update ()
    {
        if (bossActive)
        {
            // A destroyed GameObject compares false under Unity's overloaded bool test. That is
            // how the death is detected even though the field still holds a reference.
            if (boss)
            {
                bossCanvas.SetActive(true);
                // HP is pushed into the bar on every frame rather than on change, so the bar
                // follows any damage within one frame.
                bossCanvas.GetComponent<EnergyBar>().valueCurrent = boss.GetComponent<DamageManagerForW>().HP;
            }
            else if (!boss && !coinGems)
            {
                bossCanvas.SetActive(false);
                StartCoroutine(DropReward());
                coinGems = true;
            }
        }
	}
    /// <summary>
    /// Sets bossActive. Until it is true, Update neither shows the bar nor notices the boss's
    /// death.
    /// </summary>
    void Boss (bool active)
    {
        bossActive = active;
    }
    /// <summary>
    /// Spawns 30 pickups, alternating gem then coin, so 15 of each. Each spawn waits 0.1 s first,
    /// so the last coin appears about 3.0 s after the start. The spawner's position and rotation
    /// are read at each spawn, so drops follow the spawner if it moves. WaitForSeconds uses scaled
    /// time, so the drops stall while Time.timeScale is 0.
    /// </summary>
    private IEnumerator DropReward()
    {
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, bossSpawner.transform.position, bossSpawner.transform.rotation);
    }
}
