/*
 * Drives camera and UI components through the host's frame and time stepping and checks what they
 * show: the follow camera blending to a room's settings and back, a click that fires once and then
 * once more after a delay, menus that animate closed, queue and hide, and screen indicators that
 * sit at the canvas edge and fade with distance. Each test starts from Host.Reset in the
 * constructor. Dispose fails the test if the host logged any error.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraUiTests : System.IDisposable
{
    public CameraUiTests() => Host.Reset();
    /// <summary>
    /// Because the error check runs in Dispose, a test whose asserts all pass still fails when the
    /// game code logged an error along the way.
    /// </summary>
    public void Dispose() => Assert.Empty(Host.Errors);

    static T Make<T>() where T : Component => new GameObject().AddComponent<T>();

    static FollowCameraSettings Settings(Vector3 offset, float fov)
    {
        var settings = ScriptableObject.CreateInstance<FollowCameraSettings>();
        (settings.followOffset, settings.cameraFov, settings.followTransform) = (offset, fov, new GameObject().transform);
        return settings;
    }

    [Fact]
    public void CameraMovesToRoomSettingsAndBack()
    {
        Host.LogToConsole = false;
        var vcam = Make<CinemachineVirtualCamera>();
        var follow = vcam.gameObject.AddComponent<FollowCamera>();
        follow.camera = Make<Camera>();
        // The home settings belong to the camera itself, so its first frame must set the lens to
        // their 50 degree field of view before any room asks for a change.
        var home = follow.followCameraSettings = Settings(new Vector3(0, 10, -10), 50f);
        home.followTransform.position = new Vector3(0, 0, 10);
        var room = Make<Room>();
        var near = room.followCameraSettings = Settings(new Vector3(0, 20, -5), 70f);
        near.followTransform.position = new Vector3(10, 0, 0);
        Host.RunFrames(1);
        Assert.Equal(50f, vcam.m_Lens.FieldOfView);
        void Reached(FollowCameraSettings s)
        {
            // 1205 frames is taken as long enough for the blend to settle; the field of view must
            // match to two decimals and the offset to within 0.01.
            Host.RunFrames(1205);
            Assert.Equal(s.cameraFov, vcam.m_Lens.FieldOfView, 2);
            Assert.True(Vector3.Distance(s.followOffset, vcam.GetCinemachineComponent<CinemachineTransposer>().m_FollowOffset) < 0.01f);
        }
        // Spawning the room hands its 70 degree settings to the camera, and
        // SetLastFollowCameraSettings then returns it to the 50 degree home settings.
        room.OnRoomSpawnedEvents();
        Reached(near);
        follow.SetLastFollowCameraSettings();
        Reached(home);
        Assert.True(Vector3.Distance(-Vector3.forward, vcam.transform.forward) < 0.01f); // aims along the camera's line to home's target

        var focuser = Make<CameraFocuser>();
        var focus = focuser.focusVirtualCam = new GameObject();
        // Stopping first shows that BeginFocus is what activates the focus camera, not the default
        // state of a new object.
        focuser.StopFocus();
        Assert.False(focus.activeSelf);
        focuser.BeginFocus();
        Assert.True(focus.activeSelf);
    }

    [Fact]
    public void ClickFiresThenAfterDelayOnce()
    {
        var button = Make<Button>();
        var clickable = button.gameObject.AddComponent<ClickableButton>();
        clickable.delay = 0.5f;
        int clicks = 0, after = 0;
        clickable.OnClick.AddListener(() => clicks++);
        clickable.AfterDelay.AddListener(() => after++);

        // The second invoke comes while the delay is still pending and must not count, so clicks
        // stays at 1 and AfterDelay has not fired yet.
        button.onClick.Invoke();
        button.onClick.Invoke();
        Assert.Equal((1, 0), (clicks, after));
        // 0.6 seconds passes the 0.5 second delay, so AfterDelay fires exactly once and a later
        // click is accepted again.
        Host.RunSeconds(0.6f);
        Assert.Equal(1, after);
        button.onClick.Invoke();
        Assert.Equal(2, clicks);
        button.gameObject.SetActive(false); // its panel closes before the delay ends
        button.gameObject.SetActive(true);
        // The disable and enable must leave the component ready even though its pending delay was
        // cut short, so this click counts as the third.
        button.onClick.Invoke();
        Assert.Equal(3, clicks);
    }

    [Fact]
    public void MenusOpenCloseAndQueue()
    {
        var menu = Make<UIMenu>();
        menu.anims = menu.gameObject.AddComponent<Animator>();
        (menu.anims.runtimeAnimatorController = new RuntimeAnimatorController()).animationClips = new[] { new AnimationClip { name = "Close", length = 0.5f } };
        Host.RunFrames(1);
        menu.Open();
        menu.Close();
        Host.RunSeconds(0.3f); // the close animation plays out
        Assert.True(menu.gameObject.activeSelf);
        // Opening at 0.3 seconds, inside the 0.5 second close, must cancel the pending
        // deactivation, so the menu is still active a second later.
        menu.Open();
        Host.RunSeconds(1f);
        Assert.True(menu.gameObject.activeSelf);
        menu.Close();
        // 0.6 seconds is past the clip length, so this close runs to its end and deactivates the
        // menu.
        Host.RunSeconds(0.6f);
        Assert.False(menu.gameObject.activeSelf);

        var cm = Make<CMMenuController>();
        var cmMenu = cm.cmMenu = new GameObject();
        cm.SetActiveMenu(false);
        Assert.False(cmMenu.activeSelf);

        var queue = Make<MenusQueueController>();
        var (first, second) = (new GameObject(), new GameObject());
        foreach (var m in new[] { first, second }) { m.SetActive(false); queue.AddMenu(m); }
        // Both menus were added inactive. The queue shows only the first, and it shows the second
        // only after the first has been turned off.
        Host.RunFrames(2);
        Assert.True(first.activeSelf && !second.activeSelf);
        first.SetActive(false);
        Host.RunFrames(2);
        Assert.True(second.activeSelf);

        var arrows = Make<HelpArrows>();
        var arrow = (arrows.helpArrows = new[] { Make<HelpArrow>() })[0];
        arrows.SetActiveArrows(false);
        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void IndicatorsFollowAtTheEdgeAndFade()
    {
        Make<Camera>();
        var controller = Make<UIIndicatorsController>();
        (controller.canvasRect = controller.gameObject.AddComponent<RectTransform>()).sizeDelta = new Vector2(1000, 2000);
        (controller.indicatorDistFromCenter, controller.distCurve) = (100f, AnimationCurve.Linear(0, 0, 1, 1));
        var range = controller.fadeDistanceRange;
        (range.minVal, range.maxVal) = (10, 30);
        var source = Make<UIIndicator>().gameObject;
        source.transform.SetParent(controller.transform);
        source.AddComponent<RectTransform>();
        source.AddComponent<CanvasGroup>();
        Host.RunFrames(1);
        // The indicator placed under the controller is the template for new indicators and is
        // hidden on the first frame.
        Assert.False(source.activeSelf);

        var target = new GameObject().transform;
        target.position = new Vector3(100, 0, 20);
        var indicator = controller.CreateNewIndicator(UIIndicatorsController.IndicatorType.Chest, target);
        var alpha = indicator.GetComponent<CanvasGroup>();
        Host.RunFrames(2);
        // With a 1000 by 2000 canvas, 100 as the distance from center and a linear distance curve,
        // the target far to the right must put the indicator 400 units along x.
        Assert.Equal(400f, indicator.GetComponent<RectTransform>().anchoredPosition.x, 1);
        Assert.Equal(1f, alpha.alpha);
        target.position = new Vector3(12, 0, 12);
        Host.RunFrames(1);
        // The target is now about 17 units out, inside the 10 to 30 fade range; straight
        // interpolation would give (17 - 10) / 20 = 0.35, which falls inside the checked band.
        Assert.InRange(alpha.alpha, 0.2f, 0.5f);

        var group = Make<CanvasGroup>();
        var hide = group.gameObject.AddComponent<CanvasGroupHideByDistance>();
        (hide.canvasGroup, hide.myTargetTransform, hide.distanceRange, hide.valueRange.maxVal) = (group, target, range, 1);
        // Hiding by distance runs the other way: alpha is 1 below 10 and then 1 - (d - 10) / 20,
        // so 11 gives 0.95, 29 gives 0.05, and alpha is 0 past 30.
        foreach (var (x, a) in new[] { (9f, 1f), (11f, 0.95f), (29f, 0.05f), (31f, 0f) })
        {
            target.position = new Vector3(x, 0, 0);
            Host.RunFrames(1);
            Assert.Equal(a, group.alpha, 3);
        }
    }
}
