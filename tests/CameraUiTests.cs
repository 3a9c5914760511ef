using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraUiTests
{
    static T Make<T>(string name = "obj") where T : Component => new GameObject(name).AddComponent<T>();

    static FollowCameraSettings Settings(Vector3 offset, float fov, Vector3 position)
    {
        var settings = ScriptableObject.CreateInstance<FollowCameraSettings>();
        settings.followOffset = offset;
        settings.cameraFov = fov;
        settings.followTransform = new GameObject("target").transform;
        settings.followTransform.position = position;
        settings.lerpSpeed = 1f;
        return settings;
    }

    [Fact]
    public void RoomSettingsStartATransitionThatEndsOnThemAndGoesBack()
    {
        Host.Reset();
        Host.LogToConsole = false;
        var vcam = Make<CinemachineVirtualCamera>("vcam");
        var follow = vcam.gameObject.AddComponent<FollowCamera>();
        follow.camera = Make<Camera>("camera");
        follow.followCameraSettings = Settings(new Vector3(0, 10, -10), 50f, Vector3.zero);
        var room = Make<Room>("Room1");
        room.followCameraSettings = Settings(new Vector3(0, 20, -5), 70f, new Vector3(30, 0, 0));
        Host.RunFrames(1);
        var transposer = vcam.GetCinemachineComponent<CinemachineTransposer>();
        Assert.Equal(50f, vcam.m_Lens.FieldOfView);

        room.OnRoomSpawnedEvents();
        Host.RunFrames(1205);
        Assert.Equal(70f, vcam.m_Lens.FieldOfView, 2);
        Assert.True(Vector3.Distance(new Vector3(0, 20, -5), transposer.m_FollowOffset) < 0.01f);

        follow.SetLastFollowCameraSettings();
        Host.RunFrames(1205);
        Assert.Equal(50f, vcam.m_Lens.FieldOfView, 2);
        Assert.True(Vector3.Distance(new Vector3(0, 10, -10), transposer.m_FollowOffset) < 0.01f);

        var focuser = Make<CameraFocuser>();
        focuser.focusVirtualCam = new GameObject("focus");
        focuser.StopFocus();
        Assert.False(focuser.focusVirtualCam.activeSelf);
        focuser.BeginFocus();
        Assert.True(focuser.focusVirtualCam.activeSelf);
    }

    [Fact]
    public void AClickFiresThenAfterDelayAndIsIgnoredWhilePressed()
    {
        Host.Reset();
        var button = Make<Button>("button");
        var clickable = button.gameObject.AddComponent<ClickableButton>();
        clickable.delay = 0.5f;
        int clicks = 0, after = 0;
        clickable.OnClick.AddListener(() => clicks++);
        clickable.AfterDelay.AddListener(() => after++);

        button.onClick.Invoke();
        button.onClick.Invoke();
        Assert.Equal(1, clicks);
        Host.RunSeconds(0.6f);
        Assert.Equal(1, after);
        button.onClick.Invoke();
        Assert.Equal(2, clicks);
        Host.RunSeconds(0.6f);
    }

    [Fact]
    public void MenusOpenCloseAndQueuedMenusShowOneAtATime()
    {
        Host.Reset();
        var menu = Make<UIMenu>("menu");
        menu.anims = menu.gameObject.AddComponent<Animator>();
        menu.Open();
        Assert.True(menu.gameObject.activeSelf);
        menu.Close();
        Host.RunFrames(2);
        Assert.False(menu.gameObject.activeSelf);

        var cm = Make<CMMenuController>();
        cm.cmMenu = new GameObject("cm");
        cm.SetActiveMenu(false);
        Assert.False(cm.cmMenu.activeSelf);

        var queue = Make<MenusQueueController>();
        var first = new GameObject("first");
        var second = new GameObject("second");
        first.SetActive(false);
        second.SetActive(false);
        queue.AddMenu(first);
        queue.AddMenu(second);
        Host.RunFrames(2);
        Assert.True(first.activeSelf);
        Assert.False(second.activeSelf);
        first.SetActive(false);
        Host.RunFrames(2);
        Assert.True(second.activeSelf);

        var arrows = Make<HelpArrows>("arrows");
        var arrow = Make<HelpArrow>("arrow");
        arrow.transform.SetParent(arrows.transform);
        arrows.helpArrows = arrows.GetComponentsInChildren<HelpArrow>();
        arrows.SetActiveArrows(false);
        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void AnIndicatorFollowsItsTargetAtTheEdgeAndFadesWithDistance()
    {
        Host.Reset();
        var cam = Make<Camera>("camera");
        var controller = Make<UIIndicatorsController>("indicators");
        controller.canvasRect = controller.gameObject.AddComponent<RectTransform>();
        controller.canvasRect.sizeDelta = new Vector2(1000, 2000);
        controller.indicatorDistFromCenter = 100f;
        controller.fadeDistanceRange = new MinMaxSlider { minVal = 10, maxVal = 30 };
        controller.distCurve = AnimationCurve.Linear(0, 0, 1, 1);
        controller.cam = cam;
        var source = new GameObject("chestIndicator");
        source.transform.SetParent(controller.transform);
        source.AddComponent<RectTransform>();
        source.AddComponent<CanvasGroup>();
        controller.indicators = new[] { source.AddComponent<UIIndicator>() };
        Host.RunFrames(1);
        Assert.False(source.activeSelf);

        var target = new GameObject("chest").transform;
        target.position = new Vector3(100, 0, 20);
        var indicator = controller.CreateNewIndicator(UIIndicatorsController.IndicatorType.Chest, target);
        Host.RunFrames(2);
        var rect = indicator.GetComponent<RectTransform>();
        Assert.Equal(400f, rect.anchoredPosition.x, 1);
        Assert.Equal(1f, indicator.GetComponent<CanvasGroup>().alpha);

        target.position = new Vector3(12, 0, 12);
        Host.RunFrames(1);
        Assert.InRange(indicator.GetComponent<CanvasGroup>().alpha, 0.2f, 0.5f);

        var group = Make<CanvasGroup>("hint");
        var hide = group.gameObject.AddComponent<CanvasGroupHideByDistance>();
        hide.canvasGroup = group;
        hide.myTargetTransform = target;
        hide.distanceRange = controller.fadeDistanceRange;
        hide.valueRange = new MinMaxSlider { minVal = 0, maxVal = 1 };
        Host.RunFrames(1);
        Assert.InRange(group.alpha, 0.2f, 0.5f);
        target.position = new Vector3(100, 0, 0);
        Host.RunFrames(1);
        Assert.Equal(0f, group.alpha);
    }
}
