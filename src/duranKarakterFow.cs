using UnityEngine;

/// <summary>
/// Field-of-view check for a guard that does not patrol; the result is kept in isinFov.
/// </summary>
public class duranKarakterFow : MonoBehaviour
{
    public float maxAngle;
    public float maxRadius;
    private Transform player;
    // Start is called before the first frame update
    public bool isinFov;
    void Start()
    {
        player=GameObject.Find("Karakter").transform;
    }

    /// <summary>
    /// A target counts as seen only if it is within maxRadius, within maxAngle of forward on the
    /// horizontal plane, and the first raycast hit is tagged "karakter".
    /// </summary>
    public static bool inFOV(Transform checkingObject,Transform target,float maxAngle,float maxRadius){
        // The overlap buffer holds 10 colliders; if more are in range, the target may be left out
        // and go unseen.
        Collider[] overlaps =new Collider[10];
        int count =Physics.OverlapSphereNonAlloc(checkingObject.position,maxRadius,overlaps);

        for (int i = 0; i < count; i++)
        {
            if(overlaps[i]!=null){
                if(overlaps[i].transform==target){
                   
                    Vector3 directionBetween =(target.position - checkingObject.position).normalized;
                    // Dropping y makes the angle test horizontal only, so height differences do
                    // not widen or narrow the cone.
                    directionBetween.y*=0;
                    float angle = Vector3.Angle(checkingObject.forward,directionBetween);
                    if(angle <=maxAngle){


                        // Both ends are raised by 0.1 so the ray does not start at floor level.
                        Ray ray=new Ray(new Vector3(checkingObject.position.x,checkingObject.position.y+.1f,checkingObject.position.z),new Vector3(target.position.x-checkingObject.position.x,(target.position.y+.1f)-checkingObject.position.y,target.position.z-checkingObject.position.z));
                        RaycastHit hit;

                        // If anything else is hit first, the target is blocked and not seen.
                        if(Physics.Raycast(ray,out hit,maxRadius)){
                            if(hit.transform.tag=="karakter"){
                               Debug.Log("gordu");
                                return true;
                           }
                        }
                          
                       
                    }
                }
            }
        }

        return false;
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

    // Update is called once per frame
    void FixedUpdate()
    {
        // This close-range flag stands within 6 units; the cone check below runs only beyond
        // that.
        if(Vector3.Distance(player.position,transform.position)<=6f && isinFov==false){
            isinFov=true;
        }
        if(Vector3.Distance(player.position,transform.position)<=60f && Vector3.Distance(player.position,transform.position)>6f){
            isinFov=inFOV(transform,player,maxAngle,maxRadius);
        }


    }
}
