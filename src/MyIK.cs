using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

public class MyIK : MonoBehaviour {

	public static MyIK Instance;
	public Transform spine;
	public Transform bike;

	//spineStuff
	public float spineLerpSpeed;
	public float returnSpineLerpSpeed;
	public Vector3 spineStartPos;
	public Vector3 spineBackPos;
	public Vector3 spineForwardPos;

	//Wheelie angles, sort of a speed blallance between leaning forward and backwards
	public float maxForwardLeanAngle;
	public float maxBackWardLeanAngle;

	//The nosey peg, (Not ride)
	public Vector3 noseyMaxPos;
	public Vector3 noseyMinPos;
	public float noseyMaxAngle;
	public float noseyMinAngle;

	//the maanny peg (Not ride)
	public Vector3 mannyMaxPos;
	public Vector3 mannyMinPos;
	public float mannyMaxAngle;
	public float mannyMinAngle;
	public float mannyLerpSpeed;

	public float testDist;
	public float testSpeed;
	public float impactTimeSpacing;

	public Vector3 bikeLiftPos;
	public float liftBikeHeight;
	public float liftSpeed;

	private Transform myTransform;
	private Motion motion;

	public FullBodyBipedIK IK;

	private Vector3 originalBikePos;
	
	private float backAngle;
	
	//is he impacting something? Used for falling down, not used anymore.
	private bool impacting;

	//used for wheeling and manualing
	private bool liftingBike;

	private float lastImpactTime;

	private bool isDead;

	private bool landing;
	public float maxImpactVel = 7.0f;

	// Use this for initialization
	void Start () {
		originalBikePos = bike.localPosition;
		
		// Singleton
		Instance = this;
		
		myTransform = this.transform;
		motion = GetComponent<Motion>();
	}

	public void Kill(){
		StopAllCoroutines();
		isDead = true;
	}

	void Update () {

		if (!isDead) {
			if(motion.GetTimeManny() > 0.2f || motion.GetTimeIce() > 0.2f)
			{
				LeanManny();
			}
			else if(motion.GetTimeNosey() > 0.2f || motion.GetTimeTooth() > 0.2f)
			{
				print("LEAN TOOTH");
				LeanNosey();
			}
			else if(motion.IsGrinding())
			{
				ReturnSpine();
			}
			else LeanSpine();
		}
	}
	
	
	/****************WHEELIES AND MANUALS*********************/
	
	
	//Leans player's body parallel with the bike when they are wheeling or manualling
	private void LeanSpine(){
		backAngle = myTransform.localEulerAngles.x;
		
		float LerpTime = 0.0f;
		if(backAngle > 180)
		{
			//Clamp value to 360 - maxForwardLeanAngle so we lean forward up to a certain angle.

			backAngle = Mathf.Max(360.0f - maxForwardLeanAngle, backAngle);
			
			//If bike is at 360 degrees, we lean 0%. If the bike is at maxForwardLeanAngle, we lean 100%
			LerpTime = (360.0f-backAngle)/(maxForwardLeanAngle);
			
			//Lerp to between the spineForwardPos and spineStartPos at speed spineLerpSpeed
			Vector3 spineNewForwardPos = spineStartPos + (spineForwardPos - spineStartPos) * LerpTime;
			spine.localPosition = Vector3.Lerp(spine.localPosition, spineNewForwardPos, spineLerpSpeed * Time.deltaTime);
			
		}
		else
		{
			//Clamp value to maxBackwardLearAngle so we lean backward up to a certain angle.
			backAngle = Mathf.Min(maxBackWardLeanAngle, backAngle);
			
			//If bike is at 0 degrees, we lean 0%. If the bike is at maxBackWardLeanAngle, we lean 100%
			LerpTime = (backAngle)/(maxBackWardLeanAngle);
			
			//Lerp to between the spineBackPos and spineStartPos at speed spineLerpSpeed	
			Vector3 spineNewBackPos =  spineStartPos + (spineBackPos - spineStartPos) * LerpTime;
			spine.localPosition = Vector3.Lerp(spine.localPosition,  spineNewBackPos, spineLerpSpeed * Time.deltaTime);	
		}
	}

    
	
	/**********NOSEY/MANNY MANUALS************************/
	
	
	private void LeanNosey(){
		
		float deltaAngle = Vector3.Angle(motion.GetGroundNormal(), myTransform.up);
		deltaAngle = Mathf.Clamp(deltaAngle, noseyMinAngle, noseyMaxAngle);
		
		float LerpTime = (deltaAngle-noseyMinAngle)/(noseyMaxAngle-noseyMinAngle);
		
		Vector3 newPos = Vector3.Lerp(noseyMinPos, noseyMaxPos, LerpTime);
		
		spine.localPosition = Vector3.Lerp(spine.localPosition, newPos, mannyLerpSpeed * Time.deltaTime);
	}
	
	
    //Calculates the ground normal to figure out just how much to lean the player
	private void LeanManny(){
		
		float deltaAngle = Vector3.Angle(motion.GetGroundNormal(), myTransform.up);
		deltaAngle = Mathf.Clamp(deltaAngle, mannyMinAngle, mannyMaxAngle);

        //Calculate just how much its leaning, out of 90
		float LerpTime = (deltaAngle-mannyMinAngle)/(mannyMaxAngle-mannyMinAngle);
		
        //Lerp between to positions
		Vector3 newPos = Vector3.Lerp(mannyMinPos, mannyMaxPos, LerpTime);
		
		spine.localPosition = Vector3.Lerp(spine.localPosition, newPos, mannyLerpSpeed * Time.deltaTime);
	}

	
	private void ReturnSpine(){
		spine.localPosition = Vector3.Lerp(spine.localPosition, spineStartPos, returnSpineLerpSpeed * Time.deltaTime);
	}
	
	
	//If the player has hit the ground from an impact, set them back by a certain amount for a short amount of time.
	public void Impact(float playerYvel){
		if(!impacting && Time.time - lastImpactTime > impactTimeSpacing)
		{
			float Distance = Mathf.Min(Mathf.Abs(playerYvel), maxImpactVel)/maxImpactVel * testDist;
			
			impacting = true;
			lastImpactTime = Time.time;
			StartCoroutine(enumImpact(Distance, testSpeed));
		}
	}
	
	//For impacts
	IEnumerator enumImpact(float Distance, float Speed){
		while(spine.localPosition.y > -Distance)
		{
			spine.localPosition += new Vector3(0, -Speed * Time.deltaTime, 0);
			yield return new WaitForEndOfFrame();
		}
		impacting = false;
	}

	//Lift bike during wheeling, manuals and all throughout
	public IEnumerator enumLiftBike(){
		yield return null;
	}

	//Stepdown bike position back into original
	public IEnumerator enumLand(){

		float lerpTime = 0.0f;
		while(bike.localPosition.magnitude > 0.01f)
		{
			bike.localPosition = Vector3.Lerp(bike.localPosition, Vector3.zero, lerpTime);
			lerpTime += liftSpeed * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		bike.localPosition = Vector3.zero;
		landing = false;
	}
	
	public void LandBike(){
		if(!landing)
		{
			landing = true;
			StopAllCoroutines();
			impacting = false;
			StartCoroutine(enumLand());
		}
	}

	//Turns IK off
	public void TurnIKOff(){
		IK.GetIKSolver().SetIKPositionWeight(0);
	}

	//Turns IK on to whatever it left off from
	public void TurnIKOn(){
		IK.GetIKSolver().SetIKPositionWeight(1);
	}

	//Feet are completely in the air, no IK
	public void TurnIKFeetOff(){
		IK.solver.leftFootEffector.positionWeight = 0;
		IK.solver.rightFootEffector.positionWeight = 0;
		IK.solver.leftFootEffector.rotationWeight = 0;
		IK.solver.rightFootEffector.rotationWeight = 0;
	}

	//Feet are back down
	public void TurnIKFeetOn(){
		IK.solver.leftFootEffector.positionWeight = 1;
		IK.solver.rightFootEffector.positionWeight = 1;
		IK.solver.leftFootEffector.rotationWeight = 1;
		IK.solver.rightFootEffector.rotationWeight = 1;
	}

	public void TurnIKHandsOff(){
		IK.solver.leftHandEffector.positionWeight = 0;
		IK.solver.rightHandEffector.positionWeight = 0;
		IK.solver.leftHandEffector.rotationWeight = 0;
		IK.solver.rightHandEffector.rotationWeight = 0;
	}

	//Hands on, bike manipulation can resume
	public void TurnIKHandsOn(){
		IK.solver.leftHandEffector.positionWeight = 1;
		IK.solver.rightHandEffector.positionWeight = 1;
		IK.solver.leftHandEffector.rotationWeight = 1;
		IK.solver.rightHandEffector.rotationWeight = 1;
	}

	public void TurnIKBackOff(){
		IK.solver.bodyEffector.positionWeight = 0;
	}
	public void TurnIKBackOn(){
		IK.solver.bodyEffector.positionWeight = 1;
	}
	
	public void TurnIKBackOn(float speed){
		StartCoroutine(enumTurnOnBackIK(speed));
	}
	
	public void TurnIKOn(float speed){
			StartCoroutine(enumTurnOnIK(speed));
	}

	//Scales back to full control
	IEnumerator enumTurnOnIK(float Speed){
		
		
		float T = 0;
		while(T <= 1)
		{
			IK.GetIKSolver().SetIKPositionWeight(T);
			T += Time.deltaTime * Speed;
			yield return new WaitForEndOfFrame();
		}
		IK.GetIKSolver().SetIKPositionWeight(1);
	}
	
	IEnumerator enumTurnOnBackIK(float Speed){
		
		
		float T = 0;
		while(T <= 1)
		{
			IK.solver.bodyEffector.positionWeight = T;
			T += Time.deltaTime * Speed;
			yield return new WaitForEndOfFrame();
		}
		IK.solver.bodyEffector.positionWeight = 1;
	}
	
	
}
