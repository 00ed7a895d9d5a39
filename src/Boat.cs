/*
 * Switches the player between riding the boat and being back on foot. BoatEnabler is the only
 * method, and the field i records which way the next call goes. Boarding turns on the boat camera,
 * sends Trans1 false and Boat true to blue and shooter, hides camChanger, and tells deck to keep
 * riders on board. Leaving turns on the RPG camera and sends the opposite messages.
 */
using UnityEngine;

public class Boat : MonoBehaviour {


/// <summary>
/// 1 means the next call boards and 2 means it leaves. Any other value makes BoatEnabler do
/// nothing.
/// </summary>
public int i =1;
public GameObject blue;
public GameObject shooter;
public GameObject deck;
public GameObject camChanger;
public GameObject camFPS;
public GameObject camBoat;
public GameObject camRPG;
public GameObject camUpper; // 상단 카메라
public bool weight; // 보트에 배 타면 무거워지는거
public bool shiping; // 배타는 중
private GameObject[] people;

// 보트 배 타기
	 public void BoatEnabler()
	 {
		 
		if(i == 1)
		{
		camFPS.SetActive(false);
		camBoat.SetActive(true);
		camRPG.SetActive(false);
		
		blue.SendMessage("Trans1",false);
		blue.SendMessage("Boat",true);
		
		shooter.SendMessage("Trans1",false);
		shooter.SendMessage("Boat",true);
		camChanger.SetActive(false);
		
// 보드위에 탔을때 무거워지는거
		if(weight == true)
		{
			shiping = true;
			blue.GetComponent<Rigidbody>().mass = 100;
			blue.GetComponent<sameForRPG>().moveSpeed = 600000;
			blue.GetComponent<sameForRPG>().jumpForce = 600000;
			
			people = GameObject.FindGameObjectsWithTag ("Player");
 
 
			foreach (GameObject person in people )
				{
					// Blue is skipped here because it uses sameForRPG, not sameRPGForPeople.
					if(person.gameObject.name != "Blue")
					{
					person.GetComponent<sameRPGForPeople>().moveSpeed = 600000;
					person.GetComponent<sameRPGForPeople>().jumpForce = 600000;
					person.GetComponent<Rigidbody>().mass = 100;
					}
				}
		}
		
		deck.GetComponent<StayOnBoat>().enabled = true;
		deck.SendMessage("Stay",true);
		deck.SendMessage("NoStay",false);
		i=2;
		}
		
		else if(i == 2)
		
		{
		camFPS.SetActive(false);
		camBoat.SetActive(false);
		camUpper.SetActive(false);
		camRPG.SetActive(true);
		
		blue.SendMessage("Trans1",true);
		blue.SendMessage("Boat",false);
		shooter.SendMessage("Trans1",true);
		shooter.SendMessage("Boat",false);
		camChanger.SetActive(true);
		
		deck.SendMessage("NoStay",true);
		deck.SendMessage("Stay",false);
		
		
		i=1;
		}
	 }
	

	
	
}
