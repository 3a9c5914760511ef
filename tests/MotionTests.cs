using UnityEngine;
using Xunit;

public class MotionTests
{
    static T Make<T>(string name = "obj") where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void HelpersMoveTurnScaleTintAndFollowAsTheirFieldsSay()
    {
        Host.Reset();
        var rotator = Make<Rotator>();
        rotator.dir = new Vector3(0, 90, 0);
        rotator.mul = 1f;
        var sin = Make<SinMovement>();
        sin.speed = 1f;
        sin.amplitude = new Vector3(0, 2, 0);
        var scaler = Make<SinScaler>();
        scaler.startScale = Vector3.one;
        scaler.targetScale = 3 * Vector3.one;
        scaler.speed = 1f;
        scaler.SetActiveScaler(true);
        var tint = Make<SpriteRenderer>().gameObject.AddComponent<SinSpriteColorChanger>();
        tint.onlyAlpha = true;
        tint.alphaRange = new MinMaxSlider { minVal = 0.5f, maxVal = 1f };
        tint.speed = 1f;
        tint.isActive = true;
        var target = new GameObject("target").transform;
        target.position = new Vector3(5, 1, 0);
        target.rotation = Quaternion.Euler(0, 45, 0);
        var copy = Make<CopyTransform>();
        copy.targetTransform = target;
        copy.followPosition = copy.followRotation = true;
        var copyRot = Make<CopyRotation>();
        copyRot.target = target;
        var look = Make<LookAtTransform>();
        look.target = target;
        var mover = Make<MoveByBazier>();
        mover.time = 0.5f;
        mover.bezierCurve = new BezierCurve { bezierPoints = new[] { new BezierCurve.BezierPoint { p0 = Vector3.zero, p1 = Vector3.up }, new BezierCurve.BezierPoint { p0 = new Vector3(10, 0, 0), p1 = new Vector3(10, -1, 0) } } };
        mover.BeginMovement();

        Host.RunSeconds(1f);
        Assert.Equal(90f, rotator.transform.eulerAngles.y, 0);
        Assert.InRange(sin.transform.localPosition.y, -2f, 2f);
        Assert.NotEqual(0f, sin.transform.localPosition.y);
        Assert.InRange(scaler.transform.localScale.x, 1.01f, 3f);
        Assert.InRange(tint.GetComponent<SpriteRenderer>().color.a, 0.5f, 1f);
        Assert.Equal(target.position, copy.transform.position);
        Assert.Equal(45f, copyRot.transform.eulerAngles.y, 1);
        Assert.Equal(45f, look.transform.eulerAngles.y, 1);
        Assert.Equal(new Vector3(10, 0, 0), mover.transform.position);
    }

    [Fact]
    public void RotatorCustomRampsUpToItsSpeedAndResetsOnStop()
    {
        Host.Reset();
        var rotator = Make<RotatorCustom>();
        rotator.dir = Vector3.up;
        rotator.speed = 100f;
        rotator.speedIncrPerSec = 100f;
        rotator.zeroSpeedOnStart = rotator.activeOnStart = true;
        Host.RunSeconds(0.5f);
        Assert.InRange(rotator.currSpeed, 40f, 60f);
        Host.RunSeconds(1f);
        Assert.Equal(100f, rotator.currSpeed);
        rotator.SetActive(false);
        Assert.Equal(0f, rotator.currSpeed);
        rotator.ResetRot();
        Assert.Equal(Quaternion.identity, rotator.transform.rotation);
    }

    [Fact]
    public void MaterialPropertiesReachTheirValuesAndFireOnComplete()
    {
        Host.Reset();
        var renderer = Make<MeshRenderer>();
        renderer.sharedMaterial = new Material((Shader)null);
        var change = renderer.gameObject.AddComponent<MaterialPropertyChangeWithTime>();
        change.materialPropertyFloatDatas = new[] { new MaterialPropertyChangeWithTime.MaterialPropertyFloatData { name = "_Dissolve", startValue = 0f, endValue = 1f, time = 0.5f, curve = AnimationCurve.Linear(0, 0, 1, 1) } };
        int completed = 0;
        change.onComplete.AddListener(() => completed++);
        change.BeginPropertiesChange();
        Host.RunSeconds(0.25f);
        Assert.InRange(renderer.sharedMaterial.GetFloat("_Dissolve"), 0.3f, 0.7f);
        Host.RunSeconds(0.5f);
        Assert.Equal(1f, renderer.sharedMaterial.GetFloat("_Dissolve"));
        Assert.Equal(1, completed);

        var byDistance = renderer.gameObject.AddComponent<MaterialValueByPlayerDistance>();
        byDistance.myTargetTransform = new GameObject("player").transform;
        byDistance.myTargetTransform.position = new Vector3(15, 0, 0);
        byDistance.distanceRange = new MinMaxSlider { minVal = 10, maxVal = 20 };
        byDistance.valueRange = new MinMaxSlider { minVal = 0, maxVal = 1 };
        byDistance.propertyName = "_Glow";
        Host.RunFrames(2);
        Assert.Equal(0.5f, renderer.material.GetFloat("_Glow"), 3);
    }

    [Fact]
    public void SlidersGiveValuesInRange()
    {
        var slider = new MinMaxSlider { minVal = 2f, maxVal = 3f };
        var ints = new MinMaxSliderInt { minVal = 1, maxVal = 2 };
        for (int i = 0; i < 50; i++)
        {
            Assert.InRange(slider.getRandomValue(), 2f, 3f);
            Assert.InRange(slider.getRandomValueFromCurve(AnimationCurve.Linear(0, 0, 1, 1)), 2f, 3f);
            Assert.InRange(ints.getRandomValue(), 1, 2);
        }
    }

    [Fact]
    public void DelaysDestroyOrDisableAfterTheirDelayOnEachEnable()
    {
        Host.Reset();
        var destroy = Make<DelayDestroy>();
        destroy.delay = 0.5f;
        var holder = new GameObject("holder");
        holder.SetActive(false);
        var disable = holder.AddComponent<DelayDisable>();
        disable.delay = 0.5f;
        holder.SetActive(true);
        Host.RunSeconds(0.3f);
        Assert.True(destroy && disable.gameObject.activeSelf);
        Host.RunSeconds(0.3f);
        Assert.False(destroy);
        Assert.False(disable.gameObject.activeSelf);
        disable.gameObject.SetActive(true);
        Host.RunSeconds(0.6f);
        Assert.False(disable.gameObject.activeSelf);
    }
}
