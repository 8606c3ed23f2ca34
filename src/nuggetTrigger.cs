using UnityEngine;

/// <summary>
/// Script associated with the sci-fi nuggets pickups
/// </summary>

public class nuggetTrigger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //Test for collision
    void OnCollisionEnter(Collision collision)
    {
    }
}
