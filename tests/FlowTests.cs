using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests
{
    static T Make<T>(string name = "obj") where T : Component => new GameObject(name).AddComponent<T>();

    static SettingsController MakeSettings()
    {
        var s = Make<SettingsController>("Settings");
        s.soundButtonImage = Make<Image>(); s.vibroButtonImage = Make<Image>();
        s.aSoundSprite = new Sprite(); s.dSoundSprite = new Sprite(); s.aVibroSprite = new Sprite(); s.dVibroSprite = new Sprite();
        return s;
    }

    [Fact]
    public void Settings()
    {
        Host.Reset();
        for (int start = 0; start < 3; start++)
        {
            foreach (var g in new System.Collections.Generic.List<GameObject>(Host.Objects)) Object.Destroy(g);
            Host.RunFrames(1);
            Save.Load();
            var s = MakeSettings();
            Host.RunFrames(2);
            System.Console.WriteLine($"start {start}: sound {s.isSoundEnabled} vibro {s.isVibroEnabled} saved {Save.data.isSoundOn}/{Save.data.isVibroOn} listener {AudioListener.volume}");
        }
        Assert.Empty(Host.Errors);
    }
}
