/*
 * Holds the ball in place inside trigger volumes whose parent is tagged "ChTriggers", and plays
 * impact sounds scaled by the ball's speed. While the ball stays in such a trigger, OnTriggerStay
 * adds time to the static collisionTime. After half a second it raises angular drag to 8 and
 * copies the trigger's tag onto the ball. In one-player mode it also passes that tag to
 * GKAIscript.GKAI and calls BallAt. OnTriggerExit undoes all of this, and OnCollisionEnter chooses
 * an audio source by the name, tag or grandparent tag of whatever was hit.
 */
using UnityEngine;

public class AngDragCol : MonoBehaviour {


    public Rigidbody BallRigidbody;

    public string TempTag;

   /// <summary>
   /// Static, so every instance of this component shares one timer. It is 0 when idle, counts up
   /// toward 0.5 while the ball is inside, and is then set to 2 so the capture runs only once per
   /// stay.
   /// </summary>
   public static float collisionTime;



    public AudioClip FieldImpactSfx;
    public AudioSource FieldImpactAudio;

    public AudioClip FloorImpactSfx;
    public AudioSource FloorImpactAudio;

    public AudioClip BoxImpactSfx;
    public AudioSource BoxImpactAudio;

    public AudioClip GoalImpactSfx;
    public AudioSource GoalImpactAudio;

    public AudioClip PlayerImpactSfx;
    public AudioSource PlayerImpactAudio;

    public float ImpactVolume;

    // Use this for initialization
    void Start () {


        collisionTime = 0;

	
	}
	
	void OnTriggerStay (Collider other) {
      if(other.gameObject.transform.parent !=null){ 
	    if(other.gameObject.transform.parent.tag == "ChTriggers") {


                // Both checks run in the same call, so the step that carries the timer past 0.5
                // also performs the capture at once.
                if(collisionTime<0.5){
                    collisionTime+=Time.deltaTime;
                    }
                if(collisionTime>0.5&&collisionTime<1.00){
             if(GetComponent<Rigidbody>().angularDrag != 8){
                    GetComponent<Rigidbody>().angularDrag=8;
                         }
                    // Jumping to 2 puts the timer outside both ranges, so later stay calls do
                    // nothing until OnTriggerExit resets it to 0.
                    collisionTime = 2;
                    transform.tag = other.transform.tag;
                    if(VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 1){
                        GKAIscript.GKAI.OpPlayerTag = transform.tag;
                        GKAIscript.GKAI.BallAt();
                    }
                }
	    
			
			
    }
  }
}

void OnTriggerExit (Collider other)
	{
    if(other.gameObject.transform.parent != null){
		if (other.gameObject.transform.parent.tag == "ChTriggers") {
			// Restores the low drag and the plain "Ball" tag, which ends the capture started in
			// OnTriggerStay.
			GetComponent<Rigidbody>().angularDrag=.05f;
            transform.tag = "Ball";
            
            collisionTime=0;
            }
		}
	}

//COLLISION ENTER
    void OnCollisionEnter(Collision collisionInfo){
   

       // Volume is speed divided by 100, so 5 units per second gives 0.05 and 1.5 gives 0.015. The
       // field and player sounds need more than 0.02, so a hit at 1.5 plays neither of them.
       ImpactVolume =BallRigidbody.velocity.magnitude/100;


      if(collisionInfo.gameObject.name == "FieldBase" || collisionInfo.gameObject.name == "FieldBaseUP"){
           
            if(ImpactVolume > 0.02 || ImpactVolume < -0.02){ 
                        FieldImpactAudio.PlayOneShot(FieldImpactSfx, ImpactVolume);
                        }
        } 

      if(collisionInfo.gameObject.name == "Goal1" || collisionInfo.gameObject.name == "Goal2"){
           
           
                        GoalImpactAudio.PlayOneShot(GoalImpactSfx, ImpactVolume);
                        
        } 


        if(collisionInfo.gameObject.tag == "Floor"){
               
                FloorImpactAudio.PlayOneShot(FloorImpactSfx, ImpactVolume);
        }
        if(collisionInfo.gameObject.tag == "Box"){
              
            BoxImpactAudio.PlayOneShot(BoxImpactSfx, ImpactVolume);
        }

       // The parent and grandparent are checked for null first, because reading the grandparent's
       // tag on a root or first-level object would throw.
       if(collisionInfo.gameObject.transform.parent != null){
       if(collisionInfo.gameObject.transform.parent.parent != null){    
        if(collisionInfo.gameObject.transform.parent.parent.tag == "Teams"){
            if(ImpactVolume > 0.02 || ImpactVolume < -0.02){ 
                PlayerImpactAudio.PlayOneShot(PlayerImpactSfx, ImpactVolume);
            }
        }
       } 
       }
    }
    
   

    










    }
