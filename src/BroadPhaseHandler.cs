/*
 * Keeps ragdoll colliders off until something enters this object's trigger. Start disables them
 * all and marks them as triggers, and OnTriggerEnter enables them. OnTriggerExit disables them
 * again unless RagDollManager.Instance reports dead, so a dead ragdoll keeps them on.
 */
using UnityEngine;

public class BroadPhaseHandler : MonoBehaviour {

    public Collider[] ragColliders;
    private int colliderLen;

	// Use this for initialization
	void Start () {
        // The length is cached once, so the array must be filled before Start.
        colliderLen = ragColliders.Length;
        
        EnableColliders(false);
        EnableTriggers(true);
	}
    void Update()
    {

    }

    void EnableColliders(bool on)
    {
        for (int i = 0; i < colliderLen; i++)
        {
            ragColliders[i].enabled = on;
        }

    }

    void EnableTriggers(bool on)
    {
        for (int i = 0; i < colliderLen; i++)
        {
            ragColliders[i].isTrigger = on;
        }

    }

    void OnTriggerEnter()
    {

        EnableColliders(true);
    }

    void OnTriggerExit()
    {
        if (!RagDollManager.Instance.IsDead())
        {
            EnableColliders(false);
        }
    }
}
