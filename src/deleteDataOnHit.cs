/*
 * Deletes the saved data through LevelManager on every Update in which the TouchButtonLogic on the
 * same object reports a hit.
 */
using UnityEngine;

/// <summary>
/// Script to add to trash can icon for deleting save data
/// </summary>

public class deleteDataOnHit : MonoBehaviour {

    TouchButtonLogic trashCan; //Button logic reference

	void Start () 
    {
        trashCan = gameObject.GetComponent<TouchButtonLogic>(); //Get button logic
	}
	
	void Update () 
    {
        if (trashCan.IsHit()) //If trash can has been tapped
        {
            LevelManager.Instance.DeleteData(); //Delete save data
        }
	}
}
