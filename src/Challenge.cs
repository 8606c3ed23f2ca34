/*
 * Holds one challenge's text; starts locked and not complete.
 */
using UnityEngine;

	public class Challenge  
	{
		public string challengeText;
		public bool isComplete = false;
		public bool isLocked = true;
		
		public Challenge ()
		{
		}
	}
