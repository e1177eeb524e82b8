/*
 * Sets up the chosen field in Awake, before other scripts run their Start, using
 * gameoptions.FieldNumber. Field 1 turns on its set and colours both teams' players, spheres and
 * goalkeepers green and red. Fields 2 and 3 turn on their set and swap the materials on the field
 * base and upper base. Field 3 also recolours one material slot on each player and the
 * goalkeepers. Any other number leaves the scene unchanged.
 */
using UnityEngine;

public class FieldSetting : MonoBehaviour {


    public GameObject [] Team1players;

    public GameObject[] Team2players;

    public GameObject [] Team1spheres;

    public GameObject[] Team2spheres;

    public GameObject Goalkeeper1;

    public GameObject Goalkeeper2;

    /// <summary>
    /// Scratch array that is reused for each renderer's material slots in turn.
    /// </summary>
    Material[] MatList;


    public GameObject FieldSet1;
    public GameObject FieldSet2;
    public GameObject FieldSet3;
    public GameObject FieldBase;
    public GameObject FieldBaseUP2;

    public Material GreenT;
    public Material RedT;

    public Material Field2Mat;
    public Material FieldUP2Mat;

    public Material Field3Mat;
    public Material FieldUP3Mat;

    
    void Awake(){


        if(VolumeSingletonScript.gameoptions.FieldNumber == 1){
          FieldSet1.SetActive(true);




        // Indexes 0 to 9 directly, so each team's player and sphere arrays need at least ten
        // entries. Each player renderer needs at least four material slots, or an
        // IndexOutOfRangeException is thrown.
        for (int x =0;x<10;x++){
        // Renderer.materials returns a copy of the array, so slots edited here take effect only
        // when the array is assigned back.
        MatList = Team1players[x].GetComponent<Renderer>().materials;


         for (int i =0; i<4; i++){
            MatList[i] = GreenT;
             }
        
          Team1players[x].GetComponent<Renderer>().materials = MatList;


          }

       

        for (int x =0;x<10;x++){
        MatList = Team2players[x].GetComponent<Renderer>().materials;


         for (int i =0; i<4; i++){
            MatList[i] = RedT;
             }
        
          Team2players[x].GetComponent<Renderer>().materials = MatList;


          }


          for(int i = 0; i<10; i++){

          // Assigning .material replaces only the first material slot of each sphere.
          Team1spheres[i].GetComponent<Renderer>().material = GreenT;
            }

            for(int i = 0; i<10; i++){

            Team2spheres[i].GetComponent<Renderer>().material = RedT;
            }



          // Only slot 0 of each goalkeeper is recoloured, and the edited array is written back for
          // the same reason as with the players.
          MatList = Goalkeeper1.GetComponent<Renderer>().materials;
          MatList[0] = GreenT;
          Goalkeeper1.GetComponent<Renderer>().materials = MatList;
          MatList = Goalkeeper2.GetComponent<Renderer>().materials;
          MatList[0] = RedT;
          Goalkeeper2.GetComponent<Renderer>().materials = MatList;
        


        }

        else if(VolumeSingletonScript.gameoptions.FieldNumber == 2){
            FieldSet2.SetActive(true);
            FieldBase.GetComponent<Renderer>().material = Field2Mat;
            FieldBaseUP2.GetComponent<Renderer>().material = FieldUP2Mat;
        }

        else if(VolumeSingletonScript.gameoptions.FieldNumber == 3){
            FieldSet3.SetActive(true);
            FieldBase.GetComponent<Renderer>().material = Field3Mat;
            FieldBaseUP2.GetComponent<Renderer>().material = FieldUP3Mat;
            for (int x =0;x<10;x++){
        MatList = Team1players[x].GetComponent<Renderer>().materials;


         
            // On field 3 only slot 1 is recoloured, so the players' other slots keep their scene
            // materials.
            MatList[1] = GreenT;
             
        
          Team1players[x].GetComponent<Renderer>().materials = MatList;


          }

       

        for (int x =0;x<10;x++){
        MatList = Team2players[x].GetComponent<Renderer>().materials;


        
            MatList[1] = RedT;
             
        
          Team2players[x].GetComponent<Renderer>().materials = MatList;


          }

          MatList = Goalkeeper1.GetComponent<Renderer>().materials;
          MatList[0] = GreenT;
          Goalkeeper1.GetComponent<Renderer>().materials = MatList;
          MatList = Goalkeeper2.GetComponent<Renderer>().materials;
          MatList[0] = RedT;
          Goalkeeper2.GetComponent<Renderer>().materials = MatList;
        



        }
       




    }
    
}
