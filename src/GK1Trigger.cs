/*
 * Redirects the ball when it enters the first goalkeeper's trigger. It reads stick values from
 * GoalKeeperControls.GKCS, Ynew1 for depth and Xnew1 for sideways, and sets the ball's x and z
 * velocity while keeping y. The chosen PowerVarX and PowerVarZ stay in fields, and OnTriggerStay
 * reapplies them on each physics step while the ball remains inside. A hit faster than 10 units
 * per second plays the keeper sound.
 */
using UnityEngine;

using UnityEngine.UI;

public class GK1Trigger : MonoBehaviour {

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

        // Takes the fifth AudioSource on the ball, so the ball needs at least five of them.
        GKImpactAudio = AudioList[4];

       
	
	    }
	



	void OnTriggerEnter (Collider other){
    //VECTOR FORCE
            
         if(other.gameObject.name == "Ball"){
          
          // With the stick short of full deflection, depth is chosen automatically. A ball behind
          // the keeper gets -1. Otherwise a z velocity above -5 gets 1, one between -20 and -5
          // (for example -12) gets 5, and a faster one such as -25 gets 10.
          if(GoalKeeperControls.GKCS.Ynew1 < 1 && GoalKeeperControls.GKCS.Ynew1 > -1)
          {
            if (TheBall.transform.position.z < GoalKeeperBody.transform.position.z)
              {
              PowerVarZ = -1;
                }
            else if (TheBallr.velocity.z > -5)
              {
              PowerVarZ = 1;
               }
            else if(TheBallr.velocity.z < -4 && TheBallr.velocity.z > -20)
              {
               PowerVarZ = 5;
              }
            else
              {
                PowerVarZ = 10;
              }
          }

          else 
          {
            // With the stick fully deflected, its value becomes the depth velocity. It is forced
            // to 1 when the ball is ahead of the keeper and the stick points back.
            PowerVarZ = GoalKeeperControls.GKCS.Ynew1;
            if (TheBall.transform.position.z > GoalKeeperBody.transform.position.z && PowerVarZ < 0)
              {
              PowerVarZ = 1;
              }
          }
             
            
    //VECTOR FORCE RIGHT CONTROL STICK
            if (GoalKeeperControls.GKCS.Xnew1 > 0.5)
              {
              PowerVarX = GoalKeeperControls.GKCS.Xnew1;
              }
            else if (GoalKeeperControls.GKCS.Xnew1 <-0.5)
              {
              PowerVarX = GoalKeeperControls.GKCS.Xnew1;
              }
            else
              {
              // With the sideways stick within 0.5 of centre, the ball keeps half its x speed, so
              // 6 becomes 3.
              PowerVarX = TheBallr.velocity.x/2;
              }



        TheBallr.velocity = new Vector3(PowerVarX, TheBallr.velocity.y, PowerVarZ);
        // The sound threshold of 0.1 means the new speed must exceed 10.
        GKImpactVolume =TheBallr.velocity.magnitude/100;

        if(GKImpactVolume > 0.1 || GKImpactVolume < -0.1){ 
          GKImpactAudio.PlayOneShot(GKImpactSfx, GKImpactVolume);
        }
        }
            
        
       
    }

	void OnTriggerStay (Collider other){
      if(other.gameObject.name == "Ball"){
      // Reapplying each step stops gravity-free drift or other contacts from changing the set x
      // and z while inside.
      TheBallr.velocity = new Vector3(PowerVarX, TheBallr.velocity.y, PowerVarZ);
            }
	}


}
