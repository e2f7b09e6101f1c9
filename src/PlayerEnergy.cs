/*
 * Tracks the player's energy between 0 and maxEnergy, starting full. Spending works only when
 * enough energy is left. Restoring and resting add energy, clamped to the maximum. Each change,
 * and the first Start, is broadcast through the static OnEnergyChanged event as (current, max).
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerEnergy : MonoBehaviour
{
    [Header("Energy Settings")]
    [SerializeField] private float maxEnergy = 100f;
    private float currentEnergy;

    [Header("Rest Settings")]
    [SerializeField] private float restRegenSpeed = 5f;
    private bool isResting;

    /// <summary>
    /// Because the event is static, listeners subscribe without an instance reference, and every
    /// PlayerEnergy raises this same event.
    /// </summary>
    public static event System.Action<float, float> OnEnergyChanged;

    public float CurrentEnergy => currentEnergy;
    public float MaxEnergy => maxEnergy;

    void Awake()
    {
        currentEnergy = maxEnergy;
    }

    void Start()
    {
        // Sent in Start, after Awake, so listeners registered by then receive the starting value.
        OnEnergyChanged?.Invoke(currentEnergy, maxEnergy);
    }

    void Update()
    {
        // "Восстановление энергии" эффект показался бы MIND BLOWING если бы мы уже ее потратили.
        if (isResting && currentEnergy < maxEnergy)
        {
            // Resting regenerates at restRegenSpeed per second. At 5 per second, going from empty
            // to 100 takes 20 s.
            currentEnergy += restRegenSpeed * Time.deltaTime;
            currentEnergy = Mathf.Clamp(currentEnergy, 0, maxEnergy);

            OnEnergyChanged?.Invoke(currentEnergy, maxEnergy);
        }
    }

    public void SetResting(bool resting)
{
    isResting = resting;
    if (isResting) Debug.Log("Персонаж начал отдыхать.");
    else Debug.Log("Персонаж закончил отдыхать.");
}

    public bool UseEnergy(float amount)
    {
        // Spending is all or nothing: with 3 left, a cost of 5 returns false and takes nothing.
        if (currentEnergy >= amount)
        {
            currentEnergy -= amount;
            currentEnergy = Mathf.Clamp(currentEnergy, 0, maxEnergy);

            OnEnergyChanged?.Invoke(currentEnergy, maxEnergy);
            return true;
        }
        return false;
    }

    public void RestoreEnergy(float amount)
    {
        // Negative amounts also work here and clamp at 0.
        currentEnergy += amount;
        currentEnergy = Mathf.Clamp(currentEnergy, 0, maxEnergy);

        OnEnergyChanged?.Invoke(currentEnergy, maxEnergy);
    }

    
}
