/*
 * Decides each frame whether this enemy sees the character and passes that on. Seeing sets the
 * enemy's enemyPatrol.goruldu and the static gorme, which panelScript reads to end the level.
 * Sight is automatic within 6 units and tested by inFOV between 6 and 60 units. OnDrawGizmos draws
 * the radius and the cone edges in the editor.
 */
using UnityEngine;

public class fowScript : MonoBehaviour
{
    public float maxAngle;
    public float maxRadius;
    private Transform player;
    // Start is called before the first frame update
    public static bool gorme;
    public bool isinFov;
    enemyPatrol enemyGorme;
    void Start()
    {
        // Static fields survive a scene reload, so gorme is cleared here before any check runs.
        gorme=false;
        enemyGorme=transform.GetComponent<enemyPatrol>();
        player=GameObject.Find("Karakter").transform;
    }

    void OnDrawGizmos() {
         Gizmos.color = Color.white;
         Gizmos.DrawWireSphere(transform.position,maxRadius);
         Vector3 fovline1 =Quaternion.AngleAxis(maxAngle ,transform.up) *
         transform.forward*maxRadius;

         Vector3 fovline2 = Quaternion.AngleAxis(-maxAngle ,transform.up) *
         transform.forward*maxRadius;
         
         Gizmos.color=Color.blue;

         Gizmos.DrawRay(transform.position ,fovline1);
         Gizmos.DrawRay(transform.position ,fovline2);
         if(!isinFov){
            Gizmos.color=Color.red;
         }
        }
    /// <summary>
    /// Finds the target among at most 10 colliders inside maxRadius, matching by transform, so the
    /// collider must sit on the target's own transform. It then checks the angle and the line of
    /// sight.
    /// </summary>
    public static bool inFOV(Transform checkingObject,Transform target,float maxAngle,float maxRadius){
        Collider[] overlaps =new Collider[10];
        int count =Physics.OverlapSphereNonAlloc(checkingObject.position,maxRadius,overlaps);

        for (int i = 0; i < count; i++)
        {
            if(overlaps[i]!=null){
                if(overlaps[i].transform==target){
                   
                    Vector3 directionBetween =(target.position - checkingObject.position).normalized;
                    // With y removed, the angle measures mainly the horizontal bearing. A target
                    // at (3,0,4) from an enemy facing +z gives about 36.9 degrees, inside a
                    // maxAngle of 45.
                    directionBetween.y*=0;
                    float angle = Vector3.Angle(checkingObject.forward,directionBetween);
                    if(angle <=maxAngle){


                        // The ray starts 0.1 above the enemy's pivot and aims 0.1 above the
                        // target's. The first hit within maxRadius must be tagged "karakter", so
                        // any other collider in between blocks sight.
                        Ray ray=new Ray(new Vector3(checkingObject.position.x,checkingObject.position.y+.1f,checkingObject.position.z),new Vector3(target.position.x-checkingObject.position.x,(target.position.y+.1f)-checkingObject.position.y,target.position.z-checkingObject.position.z));
                        RaycastHit hit;

                        if(Physics.Raycast(ray,out hit,maxRadius)){
                            if(hit.transform.tag=="karakter"){
                                return true;
                           }
                        }
                          
                       
                    }
                }
            }
        }

        return false;
    }

    // Update is called once per frame
    void Update()
    {
        // Within 6 units the character is seen whatever the cone; the cone check runs only beyond
        // that.
        if(Vector3.Distance(player.position,transform.position)<=6f && isinFov==false){
            isinFov=true;
        }
        // Beyond 60 units, isinFov keeps its last value.
        if(Vector3.Distance(player.position,transform.position)<=60f && Vector3.Distance(player.position,transform.position)>6f){
            isinFov=inFOV(transform,player,maxAngle,maxRadius);
        }

        // goruldu is only ever set here, never cleared, so a seen enemy chases for the rest of the
        // scene.
        if(isinFov && enemyGorme.goruldu==false){
            enemyGorme.goruldu=true;
        }
        // gorme is shared by every fowScript, so one enemy seeing the character is enough.
        if(isinFov){
            gorme=true;
        }
    }
}
