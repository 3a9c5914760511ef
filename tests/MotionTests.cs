/*
 * Checks small motion and visual helpers by adding each to a bare GameObject and advancing the
 * Host clock. It covers rotation, sine movement and scaling, sprite alpha, copying and looking at
 * a transform, bezier movement, speed ramping, material properties driven by time or distance,
 * random sliders, and delayed destroy or disable. xUnit makes a new instance for each test, so the
 * constructor resets Host before every test and Dispose fails the test on any logged error.
 */
using UnityEngine;
using Xunit;

public class MotionTests : System.IDisposable
{
    public MotionTests() => Host.Reset();
    public void Dispose() => Assert.Empty(Host.Errors);

    static T Make<T>() where T : Component => new GameObject().AddComponent<T>();

    [Fact]
    public void HelpersMoveTurnScaleTintAndFollow()
    {
        var rotator = Make<Rotator>();
        (rotator.dir, rotator.mul) = (new Vector3(0, 90, 0), 1f);
        var sin = Make<SinMovement>();
        (sin.speed, sin.amplitude) = (1f, new Vector3(0, 2, 0));
        var scaler = Make<SinScaler>();
        (scaler.startScale, scaler.targetScale, scaler.speed) = (Vector3.one, 3 * Vector3.one, 1f);
        scaler.SetActiveScaler(true);
        var tint = Make<SpriteRenderer>().gameObject.AddComponent<SinSpriteColorChanger>();
        (tint.onlyAlpha, tint.speed, tint.isActive, tint.alphaRange.minVal, tint.alphaRange.maxVal) = (true, 1f, true, 0.5f, 1f);
        var target = new GameObject().transform;
        (target.position, target.rotation) = (new Vector3(5, 1, 0), Quaternion.Euler(0, 45, 0));
        var copy = Make<CopyTransform>();
        (copy.targetTransform, copy.followPosition, copy.followRotation) = (target, true, true);
        var (copyRot, look) = (Make<CopyRotation>(), Make<LookAtTransform>());
        copyRot.target = look.target = target;
        var mover = Make<MoveByBazier>();
        (mover.time, mover.bezierCurve.bezierPoints) = (0.5f, new[] { new BezierCurve.BezierPoint(), new BezierCurve.BezierPoint { p0 = Vector3.right * 10 } });
        mover.BeginMovement();

        Host.RunSeconds(1f);
        Assert.Equal(90f, rotator.transform.eulerAngles.y, 0);
        Assert.InRange(Mathf.Abs(sin.transform.localPosition.y), 0.01f, 2f);
        Assert.InRange(scaler.transform.localScale.x, 1.01f, 3f);
        Assert.InRange(tint.GetComponent<SpriteRenderer>().color.a, 0.5f, 1f);
        Assert.Equal(target.position, copy.transform.position);
        Assert.Equal(45f, copyRot.transform.eulerAngles.y, 1);
        Assert.Equal(45f, look.transform.eulerAngles.y, 1);
        Assert.Equal(new Vector3(10, 0, 0), mover.transform.position);
    }

    [Fact]
    public void RotatorCustomRampsUpAndStops()
    {
        var rotator = Make<RotatorCustom>();
        (rotator.dir, rotator.speed, rotator.speedIncrPerSec, rotator.zeroSpeedOnStart, rotator.activeOnStart) = (Vector3.up, 100f, 100f, true, true);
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
    public void MaterialPropertiesFollowTimeAndDistance()
    {
        var renderer = Make<MeshRenderer>();
        renderer.sharedMaterial = new Material((Shader)null);
        var change = renderer.gameObject.AddComponent<MaterialPropertyChangeWithTime>();
        // A linear curve over 0.5 s toward 1 gives about 0.5 at 0.25 s. By 0.75 s the value is
        // clamped at 1 and onComplete has fired exactly once.
        change.materialPropertyFloatDatas = new[] { new MaterialPropertyChangeWithTime.MaterialPropertyFloatData { name = "_Dissolve", endValue = 1f, time = 0.5f, curve = AnimationCurve.Linear(0, 0, 1, 1) } };
        int completed = 0;
        change.onComplete.AddListener(() => completed++);
        change.BeginPropertiesChange();
        Host.RunSeconds(0.25f);
        Assert.InRange(renderer.sharedMaterial.GetFloat("_Dissolve"), 0.3f, 0.7f);
        Host.RunSeconds(0.5f);
        Assert.Equal((1f, 1), (renderer.sharedMaterial.GetFloat("_Dissolve"), completed));

        var byDistance = renderer.gameObject.AddComponent<MaterialValueByPlayerDistance>();
        var player = byDistance.myTargetTransform = new GameObject().transform;
        player.position = new Vector3(15, 0, 0);
        (byDistance.distanceRange.minVal, byDistance.distanceRange.maxVal, byDistance.valueRange.maxVal, byDistance.propertyName) = (10, 20, 1, "_Glow");
        Host.RunFrames(2);
        Assert.Equal(0.5f, renderer.material.GetFloat("_Glow"), 3);
    }

    [Fact]
    public void SlidersGiveValuesInRange()
    {
        var (slider, ints) = (new MinMaxSlider { minVal = 2f, maxVal = 3f }, new MinMaxSliderInt { minVal = 1, maxVal = 2 });
        int sum = 0;
        // The sum is taken after each body, so it adds 50 values of 1 or 2 (50 to 100 in total).
        // The bounds 51 and 99 require at least one of each.
        for (int i = 0; i < 50; i++, sum += ints.getRandomValue())
        {
            Assert.InRange(slider.getRandomValue(), 2f, 3f);
            Assert.InRange(slider.getRandomValueFromCurve(AnimationCurve.Linear(0, 0, 1, 1)), 2f, 3f);
        }
        Assert.InRange(sum, 51, 99); // ones and twos
    }

    [Fact]
    public void DelaysDestroyOrDisable()
    {
        var destroy = Make<DelayDestroy>();
        var holder = new GameObject();
        // The holder is inactive while DelayDisable is added and set up. Its timer is expected to
        // start when the holder becomes active.
        holder.SetActive(false);
        (destroy.delay, holder.AddComponent<DelayDisable>().delay) = (0.5f, 0.5f);
        holder.SetActive(true);
        Host.RunSeconds(0.3f);
        // Unity's bool conversion of `destroy` turns false once the object has been destroyed.
        Assert.True(destroy && holder.activeSelf);
        Host.RunSeconds(0.3f);
        Assert.False(destroy || holder.activeSelf);
        // Reactivating restarts the disable delay, so after 0.6 s the holder is inactive again.
        holder.SetActive(true);
        Host.RunSeconds(0.6f);
        Assert.False(holder.activeSelf);
    }
}
