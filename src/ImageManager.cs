/*
 * Adjusts colour on a UI Image (flag true) or a SpriteRenderer (flag false) of the given object:
 * ChangeAlpha changes only transparency, ChangeDiffuse only the RGB channels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageManager : MonoBehaviour
{
    public void ChangeAlpha(GameObject obj, float alpha, bool flag)
    {
        if (flag)
        {
            //　Image取得
            Image image = obj.GetComponent<Image>();

            // Rebuilds the colour from the old RGB, since a Color is a struct and must be
            // reassigned whole.
            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
        }
        else
        {
            SpriteRenderer sp = obj.GetComponent<SpriteRenderer>();
            sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, alpha);
        }
    }
    public void ChangeDiffuse(GameObject obj, float diffuse, bool flag)
    {
        if (flag)
        {
            //　Image取得
            Image image = obj.GetComponent<Image>();

            // All three channels get the same value, e.g. 0.5 gives a grey tint (0.5, 0.5, 0.5)
            // and drops any earlier hue, while alpha is kept.
            image.color = new Color(diffuse, diffuse, diffuse, image.color.a);
        }
        else
        {
            SpriteRenderer sp = obj.GetComponent<SpriteRenderer>();
            sp.color = new Color(diffuse, diffuse, diffuse, sp.color.a);
        }
    }
}
