using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public class BarrierTrigger : MonoBehaviour
{


	// Mee toe
	public GameObject Controls;
	public GameObject ParkingMan;
	public GameObject FadeImg;
	public GameObject barrier;


	// program stuff
	Transform CarDoor;
	NavMeshAgent NavAgent;
	bool taketicket;


	// Use this for initialization
	void Start()
	{

		taketicket = true;

		NavAgent = ParkingMan.GetComponent<NavMeshAgent>();

		ParkingMan.SetActive(false);

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{

		if (other.tag == "Player" && taketicket == true)
		{

			// Cleared before the coroutine starts so the cutscene runs only once, even if the
			// player re-enters the trigger.
			taketicket = false;

			// stop the car and deactivate controls
			StartCoroutine(CutScene(other.gameObject));
		}

		return;
	}

	// ------------- cut scene trigger ---------------

	IEnumerator CutScene(GameObject other)
	{

		// finds where the park man is going when he walk/ drive to player
		CarDoor = other.transform.Find("CarDoor");

		other.GetComponent<Rigidbody>().isKinematic = true;
		Controls.SetActive(false);

		// The attendant must be active before SetDestination, because a disabled NavMeshAgent
		// cannot take a destination.
		ParkingMan.SetActive(true);

		NavAgent.SetDestination(CarDoor.position);

		// wait until the park man is 0.5 metre away from the car
		yield return new WaitUntil(() => !NavAgent.pathPending && NavAgent.remainingDistance < 0.5f);

		Debug.Log("****distance is " + NavAgent.remainingDistance);


		// starts the animation to hand the ticket over.
		ParkingMan.GetComponent<Animator>().SetBool("Ticket", true);
		yield return new WaitForSeconds(4);

		// lets the car move again
		other.GetComponent<Rigidbody>().isKinematic = false;

		// activates the barrier animation
		barrier.GetComponent<Animator>().enabled = true;

		// darkens the screen for sceene change 
		FadeImg.SetActive(true);
		yield return new WaitForSeconds(3);

		// He is removed while the screen is dark, so he is not seen vanishing.
		ParkingMan.SetActive(false);

		// brightens back up when park man goes away
		yield return new WaitForSeconds(1);
		FadeImg.SetActive(false);



		// Control returns 8 seconds after the attendant arrives (4 + 3 + 1).
		Controls.SetActive(true);

	}
}
