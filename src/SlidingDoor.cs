/*
 * Plays the door's Open animation when the player enters the trigger and Close when they leave; it
 * also sends Close once at start.
 */
using UnityEngine;

public class SlidingDoor : MonoBehaviour
{
    [SerializeField] private Animator doorAnimator;
    private bool isOpen;

    private void Start()
    {
        doorAnimator.SetTrigger("Close");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // isOpen stops repeated enter or exit events from firing the same animator trigger again.
        if (other.CompareTag("Player") && !isOpen)
        {
            isOpen = true;
            doorAnimator.SetTrigger("Open");
            Debug.Log("Дверь открывается");
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player") && isOpen)
        {
            isOpen = false;
            doorAnimator.SetTrigger("Close");
            Debug.Log("Дверь закрывается");
        }
    }
}
