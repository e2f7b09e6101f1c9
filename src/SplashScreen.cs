using System.Collections;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    [Header("Объекты со сцены (GameObject)")]
    [Tooltip("Перетащите сюда объект логотипа из иерархии сцены")]
    public GameObject logoObject;

    [Tooltip("Перетащите сюда объект главного меню из иерархии сцены")]
    public GameObject menuObject;

    [Header("Настройки времени (в секундах)")]
    [SerializeField] private float fadeInDuration = 1.5f;   // Сколько проявляется логотип
    [SerializeField] private float delayBeforeFade = 2.0f;  // Сколько логотип висит на экране
    [SerializeField] private float fadeOutDuration = 1.5f;  // Длительность перехода в меню
    private CanvasGroup logoGroup;
    private CanvasGroup menuGroup;

    void Start()
    {
        // Получаем компоненты при запуске
        if (logoObject != null) logoGroup = logoObject.GetComponent<CanvasGroup>();
        if (menuObject != null) menuGroup = menuObject.GetComponent<CanvasGroup>();

        // Проверка на ошибки
        if (logoGroup == null || menuGroup == null)
        {
            Debug.LogError("Ошибка: На объектах Logo или Menu отсутствует компонент Canvas Group!");
            return;
        }

        // Включаем объекты (так как они могли быть выключены для редактора)
        logoObject.SetActive(true);
        menuObject.SetActive(true);

        // Подготовка: Логотип невидим, Меню невидимо
        logoGroup.alpha = 0f;
        menuGroup.alpha = 0f;

        StartCoroutine(DoFullTransition());
    }

    IEnumerator DoFullTransition()
    {
        // --- ЭТАП 1: ПОЯВЛЕНИЕ ЛОГОТИПА ---
        float counter = 0f;
        while (counter < fadeInDuration)
        {
            counter += Time.deltaTime;
            // Lerp clamps the last frame's overshoot to 1. A zero duration skips the loop.
            logoGroup.alpha = Mathf.Lerp(0f, 1f, counter / fadeInDuration);
            yield return null;
        }
        logoGroup.alpha = 1f; // Убеждаемся, что альфа ровно 100%

        // --- ЭТАП 2: ОЖИДАНИЕ ---
        // Ждем, пока пользователь разглядывает логотип
        yield return new WaitForSeconds(delayBeforeFade);

        // --- ЭТАП 3: КРОССФЕЙД (ПЕРЕХОД) ---
        counter = 0f;
        while (counter < fadeOutDuration)
        {
            counter += Time.deltaTime;
            // With fadeOutDuration 1.5 and counter 0.75, progress is 0.5, and both alphas are 0.5.
            float progress = counter / fadeOutDuration;

            // Одновременно убираем лого (Out) и показываем меню (In)
            logoGroup.alpha = Mathf.Lerp(1f, 0f, progress);
            menuGroup.alpha = Mathf.Lerp(0f, 1f, progress);
            yield return null;
        }

        // --- ФИНАЛ ---
        logoGroup.alpha = 0f;
        menuGroup.alpha = 1f;

        // Only the logo is deactivated, after it is fully transparent. The menu stays active.
        logoObject.SetActive(false); // Выключаем лого
    }
}
