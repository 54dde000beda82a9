/*
 * Reacts to the end of a cast animation by toggling an effect placed under the parent's
 * actionPosition child, picked by the Animator's CastType integer.
 */
using UnityEngine;

public class animationEventHandler : MonoBehaviour
{
        // This function will be called from the animation event
        public void OnCastAnimationComplete()
        {
            Transform parent = transform.parent;

            // Each lookup (parent, actionPosition, Animator, effect child) is checked, and a
            // missing one ends the call silently.
            if(parent)
        {
            Transform effectPostion=parent.Find("actionPosition");
            if(effectPostion){
                Animator animator=GetComponent<Animator>();

                if(animator){
                    int castType=animator.GetInteger("CastType");
                    Transform activeBall=null;


                    // CastType 1 toggles the effects component on Sphere, 2 toggles the pullEffect
                    // on attraction, and any other value does nothing.
                    switch (castType)
                    {
                        case 1: // Sphere effect
                            activeBall = effectPostion.Find("Sphere");
                
                            if (activeBall)
                            {
                                activeBall.GetComponent<effects>().toggle();
                            }
                            break;
                        case 2: // Pull effect
                            activeBall = effectPostion.Find("attraction");
                
                            if (activeBall)
                            {
                                activeBall.GetComponent<pullEffect>().toggle();
                            }
                            break;
                        default:
                            break;

                    }
                }
            }
        }
            
        }
} 
