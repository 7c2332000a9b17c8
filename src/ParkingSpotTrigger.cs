/*
 * Detects the player parking in this spot. On entry, a car facing more than 100° away from the
 * spot's forward sees "turn around" text for two seconds. While inside and within 5° of alignment,
 * a progress bar shrinks as the car nears the centre, and reaching MinDist completes the level
 * once. Leaving the trigger hides the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ParkingSpotTrigger : MonoBehaviour
{
    public float MinDist;
    public Image FillImg;
    public bool isTriggered;
    public bool Comp;
    public GameObject player;
    public GameObject TurnAroundText;
    GameObject Fillparent;
    // Start is called before the first frame update
    void Start()
    {
        FillImg.fillAmount = 1;
        // The bar's parent object is what gets shown and hidden, not the image itself.
        Fillparent = FillImg.transform.parent.gameObject;
        Fillparent.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {

            float angle = Vector3.Angle(other.transform.forward , transform.forward);
            Debug.Log("angle *************"+angle);
            isTriggered = true;

            // Vector3.Angle returns 0–180, so above 100 means the car faces roughly opposite to
            // the spot.
            if (angle>100)
            {
                StartCoroutine(turn());
            }
        }
    }

    /// <summary>
    /// Runs only for the Player tag, as enter and exit do.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag("Player")) return;
        float dist = Vector3.Distance(other.transform.position, transform.position);
        float angle = Vector3.Angle(other.transform.forward, transform.forward);
        Debug.Log("angle ********" + angle);

        if (angle<5)
        {
            Debug.Log("TRIGGER");
            Fillparent.SetActive(true);
            if (dist < 5)
            {
                // The fill is distance × 0.2. For example, 2.5 units gives 0.5, and it reaches 0
                // at the centre.
                FillImg.fillAmount = dist * 0.2f;
                // OnTriggerStay fires every physics step, so Comp keeps OnLevelComplete from being
                // called repeatedly.
                if (dist <= MinDist && !Comp)
                {
                    Comp = true;
                    GameManager.Instance.OnLevelComplete();
                }
            }
        }
        else
        {
            Fillparent.SetActive(false);
            // Resets the bar to full whenever alignment is lost.
            FillImg.fillAmount = 1;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isTriggered = false;
            Fillparent.SetActive(false);
        }
    }

    IEnumerator turn()
    {
        TurnAroundText.SetActive(true);
        yield return new WaitForSeconds(2f);
        TurnAroundText.SetActive(false);

    }
}
