/*
 * Tracks player health on a 0–100 scale, shown as a bar fill of health × 0.01. Each collision with
 * anything not tagged "Ground" subtracts DmgRate and flashes a caution image for one second. After
 * that second it turns on smoke below 50, fire below 20, and fails the level at 0 or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HitCaution : MonoBehaviour
{

    public GameObject CautionImg;
    public GameObject HealthImg;
    public float PlayerHealth;
    public float DmgRate;
    public GameObject[] SmokeFire;
    // Start is called before the first frame update
    void Start()
    {
        HealthImg.GetComponent<Image>().fillAmount =PlayerHealth * 0.01f;
        foreach (GameObject SF in SmokeFire)
        {
            SF.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag!= "Ground")
            StartCoroutine(Caution());
    }

    IEnumerator Caution()
    {
        PlayerHealth -= DmgRate;
        HealthImg.GetComponent<Image>().fillAmount = PlayerHealth * 0.01f;
        CautionImg.SetActive(true);
        // The threshold checks run after this wait, so their effects show one second after the
        // hit. Hits within the same second each run their own coroutine.
        yield return new WaitForSeconds(1f);
        CautionImg.SetActive(false);

        if (PlayerHealth < 50)
        {
            SmokeFire[0].SetActive(true);
        }
        if (PlayerHealth < 20)
        {
            SmokeFire[1].SetActive(true);
        }
        if (PlayerHealth<=0)
        {
            GameManager.Instance.OnLevelFailed();
        }

    }
}
