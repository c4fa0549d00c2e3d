/*
 * Moves an enemy with a NavMeshAgent. It cycles through points taken from its "patrol" child until
 * goruldu is set by fowScript. It then chases the character and halts within 7 units. Patrol needs
 * at least two points; with fewer the enemy stays put until seen.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemyPatrol : MonoBehaviour
{
    // Start is called before the first frame update
    GameObject [] gidilecekNoktalar;
    GameObject karakter;
    float mesafe;
    int sayac;
    NavMeshAgent en;
    public bool goruldu;
    void Start()
    {
        en =GetComponent<NavMeshAgent>();
        gidilecekNoktalar=new GameObject[transform.Find("patrol").childCount];
        for (int i = 0; i < gidilecekNoktalar.Length; i++)
        {
            // Detaching a point removes it from "patrol", so child 0 is the next point on each
            // pass. The points then stay fixed in the world instead of moving with the enemy.
            gidilecekNoktalar[i]=transform.Find("patrol").GetChild(0).gameObject;
            gidilecekNoktalar[i].transform.parent=null;
        }

        if(gidilecekNoktalar.Length>1){
            en.SetDestination(gidilecekNoktalar[sayac].transform.position);
        }
        karakter=GameObject.Find("Karakter");
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        en.speed=3.5f;
        if(goruldu){
            if(Vector3.Distance(transform.position,karakter.transform.position)>7f){
                en.destination=karakter.transform.position+new Vector3(0,1,0);
            }
            else{
                en.speed=0;
            }
        }
        else{
           if(gidilecekNoktalar.Length>1){devriye();}  
        }
         

    }
    void devriye()
    {
        mesafe=Vector3.Distance(transform.position,gidilecekNoktalar[sayac].transform.position);
        // A point counts as reached within 10 units. After the last index the route wraps to 0, so
        // with 3 points the order is 0, 1, 2, 0.
        if(mesafe<10) 
        {
            if(sayac==gidilecekNoktalar.Length-1){
                en.SetDestination(gidilecekNoktalar[0].transform.position);
                sayac=0;
            } 
            else{en.SetDestination(gidilecekNoktalar[sayac+1].transform.position);sayac+=1; }
        }
    }
}
