/*
 * Moves a fish 0.2 units per FishUpdate call in a straight line toward the target given to SetUp;
 * once it is within 0.2 units it adds its count to ScoreManager and deactivates.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{

    Vector2 target;
    Vector2 v;

    int count;

    public void FishUpdate()
    {

        float dis = Vector2.Distance(transform.position, target);
        if (dis < 0.2f)
        {
            ScoreManager.instance.FishCountUp(count);
            gameObject.SetActive(false);
        }

        transform.position = new Vector2(transform.position.x + v.x, transform.position.y + v.y);
    }

    public void SetUp(int fishCount, Vector2 pos)
    {
        count = fishCount;
        SetTarget(pos);
    }

    void SetTarget(Vector2 pos)
    {
        target = pos;
        // From (0,0) to (3,4), the step is (0.12, 0.16), so the fish arrives after about 25 calls.
        v = pos - ((Vector2)transform.position);
        v.Normalize();
        v.x *= 0.2f;
        v.y *= 0.2f;
    }
}
