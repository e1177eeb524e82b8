/*
 * Mirrors the first goalkeeper's trigger for the opposite goal, with every depth sign reversed,
 * and reads Ynew2 and Xnew2 from GoalKeeperControls.GKCS. On entry it sets the ball's x and z
 * velocity and keeps y, and it plays the keeper sound when the new speed is above 10. The values
 * stay in PowerVarX and PowerVarZ, and OnTriggerStay reapplies them for as long as the ball is
 * inside.
 */
using UnityEngine;

using UnityEngine.UI;

public class GK2Trigger : MonoBehaviour {

    public Rigidbody TheBallr;

    public float PowerVarZ;

    public float PowerVarX;

    public GameObject GoalKeeperBody;

    public GameObject TheBall;

    public float GKImpactVolume;


    public AudioClip GKImpactSfx;
    public AudioSource[] AudioList;
    public AudioSource GKImpactAudio;



	// Use this for initialization
	void Start () {
       AudioList = TheBall.GetComponents<AudioSource>();

        // Uses the ball's fifth AudioSource, so at least five must exist.
        GKImpactAudio = AudioList[4];
	
	    }
	



	void OnTriggerEnter (Collider other){
    //VECTOR FORCE
            
         if(other.gameObject.name == "Ball"){
          
          // Below full stick deflection, a ball beyond the keeper gets 1. Otherwise a z velocity
          // under 5 gets -1, one from 5 to 20 (for example 12) gets -5, and a faster one such as
          // 25 gets -10.
          if(GoalKeeperControls.GKCS.Ynew2 < 1 && GoalKeeperControls.GKCS.Ynew2 > -1)
          {
            if (TheBall.transform.position.z > GoalKeeperBody.transform.position.z)
              {
              PowerVarZ = 1;
                }
            else if (TheBallr.velocity.z < 5)
              {
              PowerVarZ = -1;
               }
            else if(TheBallr.velocity.z > 4 && TheBallr.velocity.z < 20)
              {
               PowerVarZ = -5;
              }
            else
              {
                PowerVarZ = -10;
              }
          }

          else 
          {
            // The stick value is used directly, except that it becomes -1 when the ball is behind
            // the keeper and the stick points forward.
            PowerVarZ = GoalKeeperControls.GKCS.Ynew2;
            if (TheBall.transform.position.z < GoalKeeperBody.transform.position.z && PowerVarZ > 0)
              {
              PowerVarZ = -1;
              }
          }
          

    //VECTOR FORCE RIGHT CONTROL STICK
            if (GoalKeeperControls.GKCS.Xnew2 > 0.5)
              {
              PowerVarX = GoalKeeperControls.GKCS.Xnew2;
              }
            else if (GoalKeeperControls.GKCS.Xnew2 <-0.5)
              {
              PowerVarX = GoalKeeperControls.GKCS.Xnew2;
              }
            else
              {
              // Near-centre sideways input halves the ball's x speed instead, so -8 becomes -4.
              PowerVarX = TheBallr.velocity.x/2;
              }


        TheBallr.velocity = new Vector3(PowerVarX, TheBallr.velocity.y, PowerVarZ);

        // Speed over 100 gives the volume, so only speeds above 10 pass the 0.1 check.
        GKImpactVolume =TheBallr.velocity.magnitude/100;

        if(GKImpactVolume > 0.1 || GKImpactVolume < -0.1){ 
          GKImpactAudio.PlayOneShot(GKImpactSfx, GKImpactVolume);
        }
        
        }
    }

	void OnTriggerStay (Collider other){
      if(other.gameObject.name == "Ball"){
      TheBallr.velocity = new Vector3(PowerVarX, TheBallr.velocity.y, PowerVarZ);
            }
	}


}
