/*
 * Spawns a batch of fish at this object's position over repeated FishMakerUpdate calls. It takes
 * fish from FishManager's pool and passes each one a count of at most four. It destroys itself
 * once the whole count is handed out, and SetUp must run first to choose that count.
 */
using UnityEngine;

public class FishMaker : MonoBehaviour {

    private GameObject fishObj;

    [SerializeField]
    private float x;
    [SerializeField]
    private float y;

    private int num;
    private float time;
    private float wait;

    [SerializeField]
    private int[] numTable = new int[]{ 4, 8, 8, 8, 8,
                                        8, 8, 12, 12, 12,
                                        12, 16, 16, 16, 16,
                                        16, 20, 20, 20, 20,
                                        20 };

    // Use this for initialization
    public void SetUp (int connect) {
        // time starts at zero, so the first FishMakerUpdate call spawns at once; later spawns come
        // every wait seconds.
        time = 0.0f;
        wait = 0.2f;
        // connect is offset by 6 into the 21-entry table, so it must be at least 6: 6 gives 4, 13
        // gives 12, and anything above 26 gives 22.
        if (connect > numTable.Length - 1 + 6)
        {
            num = 22;
        }
        else
        {
            connect -= 6;
            num = numTable[connect];
        }
	}
	
	public void FishMakerUpdate () {
        time -= Time.deltaTime;
        if (time < 0.0f)
        {
            time = wait;
            MakeFish();
        }
	}

    public void MakeFish()
    {
        fishObj = FishManager.instance.FindSpace();
        if(fishObj != null)
        {
            fishObj.SetActive(true);
            RectTransform fishRect = fishObj.GetComponent<RectTransform>();
            fishRect.position = new Vector2(transform.position.x, transform.position.y);

            // A total of 22 is handed out as 4, 4, 4, 4, 4, 2 over six spawns; with no free fish
            // num stays unchanged and the next tick retries.
            if (num > 4)
            {
                fishObj.GetComponent<Fish>().SetUp(4, new Vector2(x, y));
                num -= 4;
            }else{
                fishObj.GetComponent<Fish>().SetUp(num, new Vector2(x, y));
                num = 0;
            }
            if(num <= 0 )
            {
                Destroy(this.gameObject);
            }
        }
        
    }
}
