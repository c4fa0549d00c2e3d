using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class bulut : MonoBehaviour
{
    private Vector3 poz;
    public GameObject bulutpre;
    public GameObject arka;
    // Start is called before the first frame update
    void Start()
    {
        poz = transform.position;
        StartCoroutine("olustur");

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Spawns one copy of the prefab at this object's starting position after 10 seconds, then
    /// destroys itself 10 seconds later.
    /// </summary>
    IEnumerator olustur()
    {
        yield return new WaitForSeconds(10f);
        GameObject bulut = Instantiate(bulutpre, poz, transform.rotation);
                bulut.transform.parent = arka.transform;
        yield return new WaitForSeconds(10f);
        Destroy(gameObject);
    }
}
