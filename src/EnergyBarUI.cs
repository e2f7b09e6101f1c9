using UnityEngine;
using UnityEngine.UI;

public class EnergyBarUI : MonoBehaviour
{
    [Header("Visual Settings")]
    [SerializeField] private bool smoothUpdate = true;
    [SerializeField] private float smoothSpeed = 5f;

    private Image energyFillImage;
    
    // Переменная для хранения целевого значения при плавном переходе
    private float targetFillAmount = 1f;

    private void Awake()
    {
        // Получаем компонент Image с объекта, к которому прикреплен скрипт
        energyFillImage = GetComponent<Image>();
    }

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps exactly one handler on the static
    /// event while the bar is enabled.
    /// </summary>
    private void OnEnable()
    {
        // Подписываемся на события при включении объекта
        PlayerEnergy.OnEnergyChanged += UpdateEnergyBar;
    }

    private void OnDisable()
    {
        // Отписываемся при выключении, чтобы избежать ошибок памяти
        PlayerEnergy.OnEnergyChanged -= UpdateEnergyBar;
    }

    private void Update()
    {
        // Плавное изменение полоски (опционально)
        if (smoothUpdate)
        {
            // Lerp with factor deltaTime * smoothSpeed eases toward the target. At 60 fps and
            // speed 5, each frame closes about 8% of the remaining gap.
            energyFillImage.fillAmount = Mathf.Lerp(
                energyFillImage.fillAmount, 
                targetFillAmount, 
                Time.deltaTime * smoothSpeed
            );
        }
    }

    private void UpdateEnergyBar(float currentEnergy, float maxEnergy)
    {
        // Вычисляем процент заполнения (от 0 до 1)
        float fillPercent = currentEnergy / maxEnergy;

        if (smoothUpdate)
        {
            // Если плавность включена, обновляем только целевое значение 
            // (Update сам докрутит до него в течение нескольких кадров)
            targetFillAmount = fillPercent;
        }
        else
        {
            // Если плавность выключена, меняем значение сразу же
            energyFillImage.fillAmount = fillPercent;
        }
    }
}
