/*
 * Each frame compares the local date with the end year, month and day, and shows the cover once
 * that day arrives; nothing here hides it again.
 */
using UnityEngine;
using System;

public class BetaTestTimmer : MonoBehaviour {

	public GameObject cover;

	public int endYear;
	public int endMonth;
	public int endDay;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The check goes field by field, so a later year or month shows the cover whatever the
		// day.
		if(DateTime.Now.Year < endYear)
		{
			
		}
		else if(DateTime.Now.Year == endYear )
		{
			if(DateTime.Now.Month < endMonth)
			{
				
			}
			else if (DateTime.Now.Month == endMonth)
			{
				if(DateTime.Now.Day >= endDay )
				{
					print ("1");
					cover.SetActive(true);
				}
			}
			else {
				print ("2");
				cover.SetActive(true);

			}
		}
		else {
			print ("3");
			cover.SetActive(true);
		}
	}
}
