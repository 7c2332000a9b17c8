using System;
using UnityEngine;

/// <summary>
/// Fires CheckpointActivated each time a Player-tagged collider enters; the null check covers
/// having no subscribers.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    public Action CheckpointActivated;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Activate");
            if (CheckpointActivated != null)
                CheckpointActivated();
        }
    }
}
