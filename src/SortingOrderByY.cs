using UnityEngine;

[ExecuteInEditMode] // Позволяет скрипту работать прямо в редакторе Unity, без нажатия Play
public class SortingOrderByY : MonoBehaviour
{
    public int sortingOrder;
    public SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Lower sprites draw in front. For example, y = 1.25 gives order -12; the cast truncates,
        // so positions under 0.1 apart can share an order.
        sortingOrder = -(int)(transform.position.y * 10);
        spriteRenderer.sortingOrder = sortingOrder;
    }
}
