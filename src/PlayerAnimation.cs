using UnityEngine.InputSystem;
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    private Animator animator;
    private Vector2 moveInput;
    void Awake() {
        animator = GetComponent<Animator>();
        moveInput = new Vector2(0,0);
    }
    /// <summary>
    /// A zero value on release sets isWalking false, so the animator returns to idle.
    /// </summary>
    public void Move(InputAction.CallbackContext context) {

        moveInput = context.ReadValue<Vector2>();

        animator.SetFloat("InputX", moveInput.x);
        animator.SetFloat("InputY", moveInput.y);

        // Проверка: игрок двигается / стоит
        // moveInput.sqrMagnitude — это длина вектора, возведённая в квадрат. Возведение в квадрат убирает
        // необходимость использования квадратного корня, что делает вычисления быстрее.
        if (moveInput.sqrMagnitude > 0.01f) {
            animator.SetBool("isWalking", true);
        }
        else {
            animator.SetBool("isWalking", false);
        }
    }
}
