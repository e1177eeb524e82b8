/*
 * Places the main camera at one of three fixed views, chosen by screen aspect ratio when the scene
 * starts. CycleCam steps through the views using a press counter. In two-player mode the cycling
 * button is hidden.
 */
using UnityEngine;

public class CamScript : MonoBehaviour {


    private Vector3 firstView;
    private Vector3 secondView;
    private Vector3 thirdView;

    private Quaternion RfirstView;
    private Quaternion RsecondView;
    private Quaternion RthirdView;

    int hitbutton;

    Camera mainCam;

    public GameObject CameraButton;

	// Use this for initialization
	void Start () {
        mainCam = Camera.main;

        hitbutton = 0;

        if(VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 2){CameraButton.SetActive(false);}

     // Aspect is width divided by height. A tall portrait screen at 0.5 gets the highest views (y
     // 50), 0.6 gets y 43, and any wider screen gets y 40. The tilts are 90, 80 and 70 degrees in
     // every case.
     if(Camera.main.aspect < 0.51){
        firstView = new Vector3(0, 50f, 0);   
        secondView = new Vector3(0, 50, -9);
        thirdView = new Vector3(0, 48f, -19f);

        RfirstView = Quaternion.Euler(90, 0, 0);
        RsecondView = Quaternion.Euler(80, 0, 0);
        RthirdView = Quaternion.Euler(70, 0, 0);
        }
        else if(Camera.main.aspect < 0.65){
        firstView = new Vector3(0, 43f, 0);   
        secondView = new Vector3(0, 43, -9);
        thirdView = new Vector3(0, 41f, -18f);

        RfirstView = Quaternion.Euler(90, 0, 0);
        RsecondView = Quaternion.Euler(80, 0, 0);
        RthirdView = Quaternion.Euler(70, 0, 0);

        }
    else{
        firstView =  new Vector3(0, 40f, 0);
        secondView = new Vector3(0, 39f, -8.5f);
        thirdView = new Vector3(0,39,-16);
 

        RfirstView = Quaternion.Euler(90, 0, 0);
        RsecondView = Quaternion.Euler(80, 0, 0);
        RthirdView = Quaternion.Euler(70, 0, 0);
        }


     mainCam.transform.position = firstView;
     mainCam.transform.rotation = RfirstView;
    }
	
	
    public void CycleCam(){

	// The press counter moves 1 to the second view, 2 to the third, and 3 back to the first, where
	// it resets to 0. The views therefore repeat in a cycle of three presses.
	hitbutton++;

	if(hitbutton == 1){
	 mainCam.transform.position = secondView;
	 mainCam.transform.rotation = RsecondView;
	 }
    if(hitbutton == 2){
	 mainCam.transform.position = thirdView;
	 mainCam.transform.rotation = RthirdView;
	 }
    if(hitbutton == 3){
	 mainCam.transform.position = firstView;
	 mainCam.transform.rotation = RfirstView;
	 hitbutton = 0;
	 }
    }

    
}
