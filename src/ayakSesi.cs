using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds footstep clips and a reference to the character's walking flag.
/// </summary>
public class ayakSesi : MonoBehaviour
{
    // Start is called before the first frame update
    AudioClip left1,left2;
    AudioClip right1,right2;

    karakterKontrolScript krk;
    void Start()
    {

        krk = GameObject.Find("Karakter").GetComponent<karakterKontrolScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // The condition ends in an empty statement, so this line has no effect.
        if (krk.yurume);
    }

    IEnumerator yurume(){

        yield return new WaitForSeconds(.5f);
    }
}
