using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opening sequence of a draw. A new cat plays the new-cat animation first; its end shows the
/// cat and lets the next draw run.
/// </summary>
public class GatyaOpenManager : MonoBehaviour {
  [SerializeField]
  private GameObject newAnim;
  [SerializeField]
  private GameObject result;
  [SerializeField]
  private Image nekoImage;
  [SerializeField]
  private Text nekoName;

  private GameObject anim;

  public void Open(NekoData.NekoID id, bool isNew) {
    NekoData neko = NekoDataManager.instance.GetNekoData(id);
    nekoImage.sprite = neko.GetNekoImage();
    nekoName.text = neko.nekoName;
    result.SetActive(false);

    if (isNew) {
      anim = CreateObject.CreateGameObject(newAnim, transform);
      return;
    }
    Show();
  }

  public void SearchNekoNewAnimEnd() {
    Destroy(anim);
    Show();
  }

  private void Show() {
    result.SetActive(true);
    GatyaManager.instance.prevention = false;
  }
}
