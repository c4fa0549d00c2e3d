/*
 * Moves the player's Rigidbody from the raw Horizontal and Vertical axes, turns it to face the
 * input, and sprints while Left Shift is held. It drives the Karakter1 child's Animator bools and
 * exposes karakterSpeed for characterAnimator. It sets hazineAlindi once the "hazine" object is
 * within 4 units, which panelScript treats as finishing the level.
 */
using UnityEngine;

public class karakterKontrolScript : MonoBehaviour
{
    // Start is called before the first frame update
    Rigidbody rb;
    [SerializeField]
    float speed;
    Vector3 direction;
    Animator anim;
    [HideInInspector]
    public float karakterSpeed;
    public float donusHizi;
    public bool hazineAlindi;
    public bool kosma;
    public bool yurume;
    GameObject child,hazine;
    float hiz,ilkHiz;
    
    void Start()
    {
        hazine=GameObject.Find("hazine");
        ilkHiz=speed;
        // Sprint speed is 1.7 times the inspector speed, so 10 gives 17. ilkHiz keeps the walking
        // value to switch back.
        hiz=speed*1.7f;
        child=GameObject.Find("/Karakter/Karakter1");
        anim=GameObject.Find("Karakter/Karakter1").GetComponent<Animator>();
        rb=GetComponent<Rigidbody>();   
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(Vector3.Distance(transform.position,hazine.transform.position)<4 && hazineAlindi==false)
        {
            hazineAlindi=true;
        }
         // The model child is pinned 1.5 units below the body every step.
         child.transform.position = transform.position+ new Vector3(0,-1.5f,0);

        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");
        kosma=Input.GetKey(KeyCode.LeftShift);
         if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            kosma=false;
        }
        if (vertical!=0 || horizontal!=0)
        {
            direction = Vector3.forward * vertical + Vector3.right * horizontal;
            yurume=true;
            if(kosma){
                yurume=false;
                speed = hiz;
                anim.SetBool("kosmaBool",true);
            }
            else{
                speed=ilkHiz;
                anim.SetBool("kosmaBool",false);
            }

            transform.rotation = Quaternion.LookRotation(direction);
            if(horizontal!=0 && vertical !=0)
            {
                // Diagonal input (1,1) has length about 1.41, so it is normalized to keep diagonal
                // speed equal to straight speed. Velocity is also multiplied by Time.deltaTime, so
                // speed values must be large.
                rb.velocity = Vector3.Normalize(direction)*Time.deltaTime*speed;
            }
            else{
                rb.velocity = direction*(Time.deltaTime*speed);
            }
           
            // Ranges from 0 to 2: 1 for one axis, 2 for diagonal input.
            karakterSpeed=Mathf.Abs(horizontal)+Mathf.Abs(vertical);
            anim.SetBool("hareket",true);
            

        }
             else
        {                      
            yurume=false;
            anim.SetBool("kosmaBool",false);
            // Without input the body stops at once instead of sliding.
            rb.velocity = new Vector3(0,0,0);

            anim.SetBool("hareket",false);
        }
        
    }
}
