/*
 * Traffic car that drives along its local y at a random whole speed from 30 to 59. Its engine
 * sound gets louder as it nears the player racer, and it is moved once it falls more than 100
 * units below the racer.
 */
using UnityEngine;

public class RacerOtherController : MonoBehaviour
{
    public enum Type
    {
        Forward,
        Backward,
    }

    public Type type = Type.Backward;

    public float speed;

    public AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        speed = Random.Range(30, 60);
    }

    // Update is called once per frame
    void Update()
    {
        if (RacerController.instance == null)
        {
            return;
        }

        transform.Translate(0.0f, Time.deltaTime * speed, 0.0f);

        audioSource.pitch = 0.5f + speed / 70;

        var distance = Vector3.Distance(transform.position, RacerController.instance.transform.position);

        if (distance > 100)
        {
            distance = 100;
        }

        // Volume falls linearly from 1 at the racer to 0 at 100 units or more; for example, 25
        // units gives 0.75.
        audioSource.volume = (100 - distance) / 100;

        // Both types use the same test, more than 100 world units below the racer in y. Backward
        // cars are then moved -450 to -151 along their local y, and forward cars 150 to 449.
        if (type == Type.Backward)
        {
            if (transform.position.y - RacerController.instance.transform.position.y < -100)
            {
                transform.Translate(0.0f, Random.Range(-450, -150), 0.0f);
            }
        }
        else
        {
            if (transform.position.y - RacerController.instance.transform.position.y < -100)
            {
                transform.Translate(0.0f, Random.Range(150, 450), 0.0f);
            }
        }
    }
}
