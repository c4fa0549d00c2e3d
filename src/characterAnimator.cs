/*
 * Each physics step, it feeds karakterKontrolScript.karakterSpeed into the Animator's
 * "speedKarakter" float, damped over 0.1 seconds so locomotion blends smoothly.
 */
using UnityEngine;

public class characterAnimator : MonoBehaviour
{
  const float locomotionAnimationSmooth=0.1f;
    Animator animator;
    karakterKontrolScript kod;
    // Start is called before the first frame update
    void Start()
    {
      kod=GetComponent<karakterKontrolScript>();
      animator=GetComponentInChildren<Animator>();
    }




      private void FixedUpdate() {
        animator.SetFloat("speedKarakter",kod.karakterSpeed,locomotionAnimationSmooth,Time.deltaTime);
      }
}
