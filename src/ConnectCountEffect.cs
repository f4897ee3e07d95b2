/*
 * Shows a connection count with digit images, one per element of connectNumber at place values 1,
 * 10, 100 and so on, and destroys itself once it has no child objects left.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectCountEffect : MonoBehaviour {

    int num;

    [SerializeField]
    private GameObject[] connectNumber;

    //生成したときのつながった数
    public void SetUp(int connect)
    {
        this.num = connect;
        int denominator = 1;
        for( int i = 0; i < connectNumber.Length; i++ )
        {
            connectNumber[i].GetComponent<NumberImage>().NumberImageUpdate(num, denominator, connectNumber[i], false);

            denominator *= 10;
        }
    }

    private void Update()
    {
        if(transform.childCount == 0)
        {
            Destroy(this.gameObject);
        }
    }

}
