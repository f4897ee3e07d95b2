/*
 * Shows single decimal digits as sprites: sprite holds the images for 0–9, and SetNumber puts one
 * on this object's UI Image (flag true) or SpriteRenderer (flag false). The update helpers pick
 * one digit out of a larger number and pass it to the NumberImage on a target object, either
 * plainly or from a seconds count split into hours, minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberImage : MonoBehaviour {

    public enum KIND
    {
        SECOND=0,
        MINUTE,
        HOUR
    }

    public Sprite[] sprite = new Sprite[10];

    //UIだったら
    public void SetNumber(long num,bool flag)
    {
        // num indexes sprite directly, so it must be 0–9.
        if (flag)
        {
            Image image = gameObject.GetComponent<Image>();
            image.sprite = sprite[num];
        }
        else
        {
            SpriteRenderer sp = gameObject.GetComponent<SpriteRenderer>();
            sp.sprite = sprite[num];
        }
    }

    /// <summary>
    /// digitNum is the place value, not a digit count: 4725 with digitNum 10 gives 472, then 2.
    /// allNum must be non-negative, since C# % keeps the sign and a negative digit is not a valid
    /// index.
    /// </summary>
    public  void NumberImageUpdate(long allNum, int digitNum, GameObject[] numberObjects, int arrayNum, bool flag)
    {
        long num = allNum;
        //符号あり変数
        num /= digitNum;
        //分解
        num %= 10;
        NumberImage sp = numberObjects[arrayNum].GetComponent<NumberImage>();
        sp.SetNumber(num, flag);
    }

    /// <summary>
    /// Same as the array overload but takes the target object directly.
    /// </summary>
    public  void NumberImageUpdate(long allNum, int digitNum, GameObject numberObject, bool flag)
    {
        long num = allNum;
        //符号あり変数
        num /= digitNum;
        //分解
        num %= 10;
        NumberImage sp = numberObject.GetComponent<NumberImage>();
        sp.SetNumber(num, flag);
    }

    /// <summary>
    /// allNum is a count of seconds; e.g. 3725 gives 5 for SECOND, 2 for MINUTE (3725 % 3600 = 125,
    /// then / 60 = 2) and 1 for HOUR.
    /// </summary>
    public void NumberImageUpdateSexagesimalScale(long allNum, int digitNum, GameObject numberObject, NumberImage.KIND kind, bool flag)
    {
        long num = allNum;
        NumberImage sp = numberObject.GetComponent<NumberImage>();

        switch(kind)
        {
            case NumberImage.KIND.SECOND:
                {
                    //符号あり変数
                    num %= 60;
                    num /= digitNum;
                    //分解
                    num %= 10;
                    sp.SetNumber(num, flag);
                }
                break;
            case NumberImage.KIND.MINUTE:
                {
                    //符号あり変数
                    num %= 60 * 60;
                    num /= 60;
                    num /= digitNum;
                    //分解
                    num %= 10;
                    sp.SetNumber(num, flag);
                }
                break;
            case NumberImage.KIND.HOUR:
                {
                    //符号あり変数
                    num /= (60 * 60);
                    num /= digitNum;
                    //分解
                    num %= 10;

                    sp.SetNumber(num, flag);
                }
                break;
        }




    }
}
