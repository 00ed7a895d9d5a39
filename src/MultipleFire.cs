/*
 * Keeps lists of Player- and Enemy-tagged objects that enter this trigger. On each entry it aims
 * every object on one side at a random member of the other side and sets its AI to Attack. It also
 * switches SaveManager between normal music and attack music as a fight starts and ends. Checker
 * asks for destroyed objects to be pruned from the lists, and Mus sets the music flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultipleFire : MonoBehaviour {

	List<GameObject>players = new List<GameObject>();
	List<GameObject>enemies = new List<GameObject>();
	GameObject saveManager;
	bool enter;
	bool exit;
	bool music;
	bool attack;
	bool enemyChecker;
	void Start () {
		// The object this script sits on counts as a player from the start.
		players.Add(this.gameObject);	
		saveManager = GameObject.Find("SaveManager");
	}
	void FixedUpdate () {
		if(enemyChecker)
		{
			// Walking backwards lets RemoveAt drop destroyed entries without skipping the entry
			// after each removal.
			for(int j = enemies.Count - 1; j > -1; j--)
			{
				if (enemies[j] == null)
				{
					enemies.RemoveAt(j);
				}
			}
			for(int j = players.Count - 1; j > -1; j--)
			{
				if (players[j] == null)
				{
					players.RemoveAt(j);
				}
			}
			enemyChecker = false;
		}
		if(players.Count > 0 && enemies.Count > 0)
		{
			if(enter || exit)
			{
				foreach (GameObject e in enemies)
				{
					// The int overload of Random.Range excludes the upper bound, so i is always a
					// valid index into players.
					int i = Random.Range(0, players.Count);
					if(e && players[i])
					{
						e.transform.GetChild(0).GetChild(0).GetComponent<LookAtPlayer>().player = players[i].transform.GetChild(0).GetChild(2);
						if(e.gameObject.name != "Crate")e.GetComponent<AIBehavior.AIBehaviors>().ChangeActiveStateByName("Attack");
					}
				}
				foreach (GameObject p in players)
				{
					int j = Random.Range(0, enemies.Count);
					if(p && enemies[j])
					{
						p.transform.GetChild(0).GetChild(0).GetComponent<LookAtPlayer>().player = enemies[j].transform.GetChild(0).GetChild(2);
						if(p.gameObject.name != "Blue")p.GetComponent<AIBehavior.AIBehaviors>().ChangeActiveStateByName("Attack");
					}
				}
				enter = exit = false;
			}
			// attack starts false and is only set in the end-of-fight branch below, so attack
			// music can start only after that branch has run once.
			if(attack)
			{
				saveManager.SendMessage("attackMusic", true);
				saveManager.SendMessage("Music", false);
				attack = false;
				music = true;
			}
		}
		if(enemies.Count == 0 && music)
		{
			saveManager.SendMessage("Music", true);
			saveManager.SendMessage("attackMusic", false);
			music = false;
			attack = true;
		}
	}
	void OnTriggerEnter (Collider other) {
		// Contains keeps an object from being added twice when it re-enters the trigger.
		if(other.gameObject.tag == "Player" && !players.Contains(other.gameObject))
		{
			other.gameObject.GetComponentInChildren<LookAtPlayer>().enabled = true;
			players.Add(other.gameObject);
		}
		if(other.gameObject.tag == "Enemy" && !enemies.Contains(other.gameObject))
		{
			other.gameObject.GetComponentInChildren<LookAtPlayer>().enabled = true;
			enemies.Add(other.gameObject);
		}
		enter = true;
	}
	void Mus(bool on)
	{
		music = on;
	}
	void Checker(bool on)
	{
		enemyChecker = on;
	}
}
