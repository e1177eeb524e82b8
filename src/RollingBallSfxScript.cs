/*
 * Plays a rolling sound while the ball touches this object, with volume and pitch following the
 * ball's speed.
 */
using UnityEngine;

public class RollingBallSfxScript : MonoBehaviour 
{
    public Rigidbody TheBallr;
    public float speed;

    public AudioClip RollingBallSfx;
    private AudioSource FieldStayAudio;
    public float FieldStayVolume;

    public float audioVol;
    public float audioPitch;

    void Start()
    {
        FieldStayAudio = GetComponent<AudioSource>();
    }

    void Update()
    {
        speed = TheBallr.velocity.magnitude;
        // Example: speed 5 gives volume 0.1 and pitch 0.5. Pitch is held between 0.25 and 1.1, but
        // volume is not clamped here.
        audioVol = speed / 50f;
        audioPitch = speed / 10f;
        if (audioPitch > 1.1f)
        {
            audioPitch = 1.1f;
        }
        if (audioPitch < 0.25f)
        {
           audioPitch = 0.25f; 
        }
        FieldStayAudio.volume = audioVol;
        FieldStayAudio.pitch = audioPitch;
    }
    void OnCollisionStay(Collision collisionInfo)
    {
        // Collisions are matched by the name "Ball". The sound starts at speed 1 or more, and
        // stops below 1 or when contact ends.
        if (FieldStayAudio.isPlaying == false && speed >= 1 && collisionInfo.gameObject.name == "Ball")
        {
            FieldStayAudio.Play();
        }
        else if (FieldStayAudio.isPlaying == true && speed < 1 && collisionInfo.gameObject.name == "Ball")
        {
            FieldStayAudio.Stop();
        }
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        if (FieldStayAudio.isPlaying == true && collisionInfo.gameObject.name == "Ball")
        {
            FieldStayAudio.Stop();
        }
    }


}
