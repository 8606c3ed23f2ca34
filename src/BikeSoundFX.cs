/*
 * Sets three sounds from one bike speed: back peg, front peg and rolling surface. SetVelocity
 * stores a speed that Update pushes to all three every frame. The other methods play, stop or set
 * the speed of a single sound, and Start publishes the component as Instance.
 */
using UnityEngine;

public class BikeSoundFX : MonoBehaviour {
	public static BikeSoundFX Instance;

	public HubSound backPeg,frontPeg;

	public infiniteRizerByVel rollingSurface;
	
	
	
	
	float velocity;
	void Start () {
		Instance = this;
	}
	
	
	void Update () {
		
		
		
		// This runs every frame, so a speed set through UpdateBPegSpeed, UpdateFPegSpeed or
		// UpdaterollingSurfaceSpeed is replaced on the next frame by the stored velocity.
		backPeg.SetSpeed(velocity);
		frontPeg.SetSpeed(velocity);
		rollingSurface.SetSpeed (velocity);
		
	}
	public void SetVelocity(float speed){
		velocity = speed;
	}
	public void UpdaterollingSurfaceRPM(float rpm){
		
		rollingSurface.SetSpeedForWheelRpm(rpm);
		
	}
	public void UpdaterollingSurfaceSpeed(float speed){
		
		rollingSurface.SetSpeed(speed);
		
	}
	public void PlayrollingSurface(){
		
		rollingSurface.PlayAudio();
		
	}
	public void StoprollingSurface(){
		
		rollingSurface.StopAudio();
	}
	
	
	
	public void UpdateBPegSpeed(float speed){
		
		backPeg.SetSpeed(speed);
		
	}
	public void PlayBPeg(){
		
		backPeg.PlayAudio();
		
	}
	public void StopBPeg(){
		
		backPeg.StopAudio();
	}
	
	
	
	public void UpdateFPegSpeed(float speed){
		
		frontPeg.SetSpeed(speed);
		
	}
	public void PlayFPeg(){
		
		frontPeg.PlayAudio();
		
	}
	public void StopFPeg(){
		
		frontPeg.StopAudio();
	}

}
