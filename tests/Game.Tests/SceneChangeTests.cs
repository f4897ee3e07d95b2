/*
 * A scene change with a fade is checked using two small registered scenes. Boot holds a
 * GameManager and an EventSystem. Next records the fade value at the moment it is built. The test
 * checks that input is blocked while the screen fades out, that the load happens when the screen
 * is fully covered, and that a second request during the fade is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneChangeTests
{
    static float Alpha()
    {
        // Before any fade exists the field is null, so Alpha reports 0 instead of throwing.
        Fade fade = Host.Get<Fade>(FadeManager.instance, "fade");
        return fade == null ? 0f : (float)fade.Current;
    }

    [Fact]
    public void LoadSceneFadesOutLoadsWhileCoveredAndFadesIn()
    {
        Host.Reset();
        EventSystem bootInput = null;
        float alphaAtLoad = -1f;
        Host.RegisterScene("Boot", () =>
        {
            new GameObject("GameManager", typeof(GameManager));
            bootInput = new GameObject("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
        });
        Host.RegisterScene("Next", () =>
        {
            // Next's builder runs at load time, so this captures how covered the screen is at that
            // moment.
            alphaAtLoad = Alpha();
            new GameObject("EventSystem", typeof(EventSystem));
        });
        SceneManager.LoadScene("Boot");
        Host.Frame();

        GameManager.instance.LoadScene("Next", 0.5f);
        Host.Frames(10);
        Assert.True(FadeManager.instance.isFading);
        Assert.False(bootInput.enabled);
        Assert.Equal("Boot", Host.ActiveScene);
        // Ten frames into a half-second fade, the value must be partway between clear and covered.
        Assert.InRange(Alpha(), 0.1f, 0.9f);

        // A second request during the fade is dropped.
        GameManager.instance.LoadScene("Other", 0.1f);

        Assert.True(Host.RunUntil(() => Host.ActiveScene != "Boot", 120));
        Assert.Equal("Next", Host.ActiveScene);
        Assert.Equal(1f, alphaAtLoad);
        Assert.True(FadeManager.instance.isFading);

        Assert.True(Host.RunUntil(() => !FadeManager.instance.isFading, 120));
        // Sixty more frames after the fade ends show that the dropped "Other" request never loads
        // later.
        Host.Frames(60);
        Assert.Equal("Next", Host.ActiveScene);
    }
}
