/*
 * Keeps the most recently enabled passenger in a static field and sets the Walk bool on its
 * Animator.
 */
using UnityEngine;

public class Passenger : MonoBehaviour {
    public int passengerNumber;
    Animator passengerAnimator;
    public static Passenger currentPassenger;
    private void OnEnable()
    {
        // Each enable overwrites currentPassenger, and LevelController reads it for the rider
        // number.
        currentPassenger = this;
        passengerAnimator = this.gameObject.GetComponent<Animator>();
    }

    public void Walk(bool value)
    {
        passengerAnimator.SetBool("Walk", value);
    }

}
