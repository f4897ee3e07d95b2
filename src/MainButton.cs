using UnityEngine;

/// <summary>
/// The part of a menu screen that the shared main buttons are routed to by MainButtonManager.
/// </summary>
public class MainButton : MonoBehaviour
{
    public GameObject mainManager;
    public GameObject menuButtonManager;

    public void ModeUpdate()
    {
        throw new System.NotImplementedException();
    }

    public void Init()
    {
        throw new System.NotImplementedException();
    }

    public void PushButton1()
    {
        throw new System.NotImplementedException();
    }

    public void PushButton2()
    {
        throw new System.NotImplementedException();
    }

    public void PushButton3()
    {
        throw new System.NotImplementedException();
    }

    public void PushButton4()
    {
        throw new System.NotImplementedException();
    }

    public void PushButton5()
    {
        throw new System.NotImplementedException();
    }

    public void PushButton6()
    {
        throw new System.NotImplementedException();
    }

    public void PushButton7()
    {
        throw new System.NotImplementedException();
    }
}
