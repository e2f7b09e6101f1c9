using UnityEngine;

public class Health : MonoBehaviour
{
    [SerializeField] private float maxHealth = 1f;
    [SerializeField] private float currentHealth = 1f;

    public float CurrentHealth => currentHealth;

    /// <summary>
    /// Heals by the amount, capped at maxHealth.
    /// </summary>
    public void Heal(float amount)
    {
        currentHealth = Mathf.Clamp(currentHealth + amount, 0, maxHealth);
    }
}
