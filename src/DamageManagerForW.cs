/*
 * Tracks an object's health and handles its death. ApplyDamageSpecific lowers HP and calls Dead
 * the first time HP reaches zero or below. Dead may spawn pooled explosion and sound effects,
 * reports to the score manager and Blue, and destroys the object unless it is named "Sphere".
 */
using UnityEngine;

public class DamageManagerForW : MonoBehaviour {
		
	public GameObject Effect;
	private GameObject saveManager;
	private Transform explode;
	private Transform explosionPrefab;
	private Transform deadSound;
	private Transform dead;
	
	public int HP = 100;
	
	public void Awake ()
	{
		saveManager = GameObject.Find("SaveManager");
	}
	
	public void ApplyDamageSpecific (int damage)
	{
		// Stops repeat deaths. For example, HP 10 takes 30 damage and drops to -20, so Dead runs
		// once and later hits return here.
		if(HP <= 0)
			return;
		HP -=  damage;

		if(HP <= 0)
		{
			Dead ();
		}
	}
	
	public void Dead()
	{
		explosionPrefab = PoolManager.Pools["Lasers"].prefabs["ExplosionBig_Low"];
		deadSound = PoolManager.Pools["Lasers"].prefabs["DeadSound"];
		
	if(Effect)
		{ 
		explode = PoolManager.Pools["Lasers"].Spawn(explosionPrefab, transform.position, transform.rotation);
		PoolManager.Pools["Lasers"].Despawn(explode, 1.0f);
		}
	
	// Needs Awake to have found SaveManager.
	if(saveManager.GetComponent<ShieldButton>().laserfire)
	{
		dead = PoolManager.Pools["Lasers"].Spawn(deadSound, transform.position, transform.rotation);
		PoolManager.Pools["Lasers"].Despawn(dead, 1.0f);
	}
		
		GameObject.Find("ScoreManager").SendMessage("AddScore", gameObject.tag);
		GameObject.Find("Blue").SendMessage("Checker", true);
		if(name != "Sphere")
			Destroy (gameObject);
	
    // Destroy waits until the frame ends, so this message still reaches the object.
    gameObject.SendMessage("OnDead",SendMessageOptions.DontRequireReceiver);
		
	}
	
}
