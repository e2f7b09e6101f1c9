using UnityEngine;

public class DungeonPlayerController : Mover
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        // Moves 4 units per second on each axis, so diagonal input is about 1.41 times faster.
        float speed = Time.deltaTime * 4.0f;

        if (Input.GetKey(KeyCode.W))
            pos.y += speed;
        if (Input.GetKey(KeyCode.S))
            pos.y -= speed;
        if (Input.GetKey(KeyCode.A))
            pos.x -= speed;
        if (Input.GetKey(KeyCode.D))
            pos.x += speed;

        transform.position = pos;
    }
}
