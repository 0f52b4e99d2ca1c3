/*
 * Sets the bool parameter TransiButon to true on this object's Animator whenever AnimButton is
 * called.
 */
using UnityEngine;

public class AnimationButton : MonoBehaviour
{
	public void AnimButton ()
    {
        this.GetComponent<Animator>().SetBool("TransiButon", true);
    }
}
