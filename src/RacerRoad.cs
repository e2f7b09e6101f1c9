/*
 * Road segment that lists itself in a shared static list while enabled. It jumps 128 units along
 * its local y once it is more than 80 units from the racer vertically.
 */
using System.Collections.Generic;
using UnityEngine;

public class RacerRoad : MonoBehaviour
{
    public static List<RacerRoad> list = new List<RacerRoad>();
    public void OnEnable()
    {
        list.Add(this);
    }

    public void OnDisable()
    {
        list.Remove(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (RacerController.instance == null)
        {
            return;
        }

        var distance = Mathf.Abs(transform.position.y - RacerController.instance.transform.position.y);

        if (distance > 80)
        {
            transform.Translate(0, 128, 0);
        }
    }
}
