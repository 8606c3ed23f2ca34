using UnityEngine;

public class CompletionBarManager : MonoBehaviour
{
	Transform myTransform;
	float completion = 0.0f;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		SetCompletion (LevelManager.Instance.GetGameCompletion () / 100.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		myTransform.localScale = new Vector3 (completion, myTransform.localScale.y, myTransform.localScale.z);
	}
	
	public void SetCompletion (float comp)
	{
		completion = comp;
	}
}
