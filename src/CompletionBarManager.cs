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
		Vector3 newScale = new Vector3 (completion, myTransform.localScale.y, myTransform.localScale.z);
		myTransform.localScale = newScale;
	}
	
	public void SetCompletion (float comp)
	{
		completion = comp;
	}
}
