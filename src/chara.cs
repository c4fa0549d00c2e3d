/*
 * Empty animator state behaviour that adds nothing to the base class.
 */
using UnityEngine;

public class chara : StateMachineBehaviour
{

}
