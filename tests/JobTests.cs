/*
 * Drives a Tour through one-line text commands and checks the fields of the status line each
 * command returns, along with positions, angles and meshes read straight from the scene. TourTest
 * holds the Tour and the latest status, and supplies helpers that parse a status field, walk into
 * the first park, find active objects by name, and compare floats within 0.01 and angles modulo
 * 360. Each JobTests test follows one path through the menu, a park, the map or the control modes,
 * and reads the result only after its last command.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's scene and drives it with the example's commands.</summary>
public abstract class TourTest
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so each test constructs its own
    /// Tour.
    /// </summary>
    protected readonly Tour tour = new Tour();
    /// <summary>
    /// Holds only the reply to the last command sent, so a test must read a field before it sends
    /// the next command.
    /// </summary>
    protected string status;

    protected void Run(params string[] lines)
    {
        // Each reply overwrites the last one, so Run("a", "b") leaves only the reply to "b" to
        // check.
        foreach (string line in lines) status = tour.Run(line);
    }

    /// <summary>A field of the last status line.</summary>
    protected string Field(string name)
    {
        // Takes the last line, splits it on " | " and picks the first piece that starts with the
        // name and a colon; for a piece "score: 0 / 2" and the name "score" it returns "0 / 2"
        // after trimming. A missing field makes First throw, and so does a null status, which a
        // comment line returns.
        string field = status.Split('\n').Last().Split(" | ").First(f => f.StartsWith(name + ":"));
        return field.Substring(name.Length + 1).Trim();
    }

    /// <summary>From the menu to a park's first panorama, by touch.</summary>
    protected void EnterPark()
    {
        // Half a second for the menu, then the park options, the switch to the Independence
        // Outdoors panorama, the menu hidden and one second for the fade; most later tests start
        // from this state.
        Run("wait 0.5", "call Director ShowParkOptions", "call Director SwitchScene \"Independence Outdoors\"",
            "call \"Park Options Menu\" Hide", "wait 1");
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so a hidden or missing name makes .transform throw
    /// here.
    /// </summary>
    protected static Transform Find(string name) { return GameObject.Find(name).transform; }
    protected static Transform Camera() { return CameraOperator.GetActiveCamera().transform; }

    /// <summary>
    /// Accepts any value within 0.01 of the expected one, on either side.
    /// </summary>
    protected static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

    /// <summary>
    /// Shifts the difference into the range -180 to 180 before comparing it with zero, so angles
    /// that differ by whole turns pass: expected 350 and actual -10 gives (-10 - 350 + 540) % 360 -
    /// 180 = 180 - 180 = 0. Adding 540 keeps the left side of % non-negative for differences down
    /// to -540, since C#'s % takes the sign of the dividend.
    /// </summary>
    protected static void NearAngle(float expected, float actual) { Near(0, (actual - expected + 540) % 360 - 180); }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Near(expected.x, actual.x);
        Near(expected.y, actual.y);
        Near(expected.z, actual.z);
    }

    protected static Transform[] Panels(string panorama)
    {
        // Enumerating a Transform yields only its direct children, in order, so panels nested
        // deeper are not counted.
        return Find(panorama).Cast<Transform>().Where(t => t.name == "Content-Sample").ToArray();
    }
}

public class JobTests : TourTest
{
    [Fact]
    public void StartShowsTheMenuAlone()
    {
        Run("wait 0.5");
        Assert.Equal("MenuScreen", Field("shows"));
        Assert.Equal("ButtonMap", Field("buttons"));
        // The score is empty on the menu; it reads "0 / 2" once the first panorama is shown.
        Assert.Equal("", Field("score"));
        Assert.Equal("ControlsNormal", Field("controls"));
        Assert.StartsWith("off", Field("reticle"));
        Assert.Equal("AutoRotation", Field("orientation"));
    }

    [Fact]
    public void ChoosingAParkByTouchFadesToItsFirstPanorama()
    {
        Run("wait 0.5", "call Director ShowParkOptions");
        Assert.Equal("MenuScreen, Park Options Menu", Field("shows"));
        Run("call Director SwitchScene \"Independence Outdoors\"");
        // The fader field is "on" followed by its current value, and it reads "off" once the fade
        // is over.
        Assert.Equal("on 1", Field("fader"));
        Run("call \"Park Options Menu\" Hide", "wait 1");
        Assert.Equal("Independence Outdoors", Field("shows"));
        // Entering the park moves the Cameras to this panorama's place; Liberty Bell at 400 and
        // Forest at 800 are checked later.
        Near(new Vector3(200, 0, 0), Find("Cameras").position);
        Assert.Equal("0 / 2", Field("score"));
        Assert.Equal("on", Field("box"));
        Assert.Equal("ButtonMap, ButtonRequestGyro, ButtonRequestCardboard, ButtonRequestParkMenu, ButtonRequestHome", Field("buttons"));
        Assert.Equal("off", Field("fader"));
    }

    [Fact]
    public void EachPanoramaGetsTwoTitledFactPanelsOnTheirBearings()
    {
        // Tour.Parks holds each park's panorama names, so SelectMany visits every panorama of
        // every park.
        foreach (string panorama in Tour.Parks.SelectMany(park => park))
        {
            Assert.Equal(2, Find(panorama).GetComponent<GameModeSphere>().GetTotalContentNum());
            Assert.Equal(2, Panels(panorama).Length);
            foreach (Transform panel in Panels(panorama))
            {
                float bearing = panel.localEulerAngles.y * Mathf.Deg2Rad;
                // A panel turned b degrees about y must sit 9 units out along that bearing: b = 90
                // gives (9, 0, 0) and b = 0 gives (0, 0, 9), with y staying 0.
                Near(new Vector3(Mathf.Sin(bearing) * 9, 0, Mathf.Cos(bearing) * 9), panel.localPosition);
                Text[] texts = panel.GetComponentsInChildren<Text>();
                // Components come back depth first in child order, so the Title text must come
                // before the body Text.
                Assert.Equal(new[] { "Title", "Text" }, texts.Select(t => t.name));
                Assert.All(texts, t => Assert.False(string.IsNullOrEmpty(t.text)));
            }
        }
        NearAngle(22, Panels("Rocky Terrain")[0].localEulerAngles.y);
    }

    [Fact]
    public void DraggingAndKeysTurnTheCamera()
    {
        EnterPark();
        // A drag of -100 pixels raises the yaw by 10 degrees; "a" and "d" then change the yaw by
        // 10 each way, and "s" and "w" do the same for the pitch.
        Run("drag -100 0");
        NearAngle(10, Camera().eulerAngles.y);
        Run("key a");
        NearAngle(0, Camera().eulerAngles.y);
        Run("key d");
        NearAngle(10, Camera().eulerAngles.y);
        Run("key s");
        NearAngle(10, Camera().eulerAngles.x);
        Run("key w");
        NearAngle(0, Camera().eulerAngles.x);
    }

    [Fact]
    public void TappingAFactPinCountsItOnceAndThePanelOpensAndCloses()
    {
        EnterPark();
        Run("drag -1030 0", "tap Pin");
        Assert.Equal("1 / 2", Field("score"));
        // A second tap on the same pin leaves the score at 1, so each pin is counted once.
        Run("tap Pin");
        Assert.Equal("1 / 2", Field("score"));
        // The panel is opened by a direct call here, and a tap on it then closes it; "-" means no
        // panel is open.
        Run("call Content ShowContent");
        Assert.StartsWith("Independence Hall: George Washington", Field("open"));
        Run("tap Content");
        Assert.Equal("-", Field("open"));
    }

    [Fact]
    public void ControlButtonsAndKeyVSwitchTheControls()
    {
        EnterPark();
        Camera simple = Find("Simple Camera").GetComponent<Camera>(), left = Find("Left Eye").GetComponent<Camera>();
        // Kept so that the Box can be checked to return to this place after the headset mode is
        // left.
        Vector3 boxAtFirst = Find("Box").localPosition;
        Run("call Director OnClickGyro");
        Assert.Equal("ControlsGyro", Field("controls"));
        Assert.True(simple.enabled && !left.enabled);
        Assert.StartsWith("off", Field("reticle"));
        Assert.Equal("ButtonMap, ButtonRequestFinger, ButtonRequestCardboard, ButtonRequestParkMenu, ButtonRequestHome", Field("buttons"));
        Assert.Equal("LandscapeLeft", Field("orientation"));

        Run("call Director OnClickCardboard");
        Assert.True(!simple.enabled && left.enabled && Find("Right Eye").GetComponent<Camera>().enabled);
        Assert.StartsWith("on", Field("reticle"));
        // With the headset the Box moves to (-250, 130, 1) and the Cardboard button drops out of
        // the list.
        Near(new Vector3(-250, 130, 1), Find("Box").localPosition);
        Assert.Equal("ButtonMap, ButtonRequestFinger, ButtonRequestParkMenu, ButtonRequestHome", Field("buttons"));
        Assert.Equal("LandscapeLeft", Field("orientation"));

        Run("key v");
        Assert.Equal("ControlsNormal", Field("controls"));
        Assert.True(simple.enabled && !left.enabled);
        Assert.StartsWith("off", Field("reticle"));
        Near(boxAtFirst, Find("Box").localPosition);
        Assert.DoesNotContain("ButtonRequestFinger", Field("buttons"));
        Assert.Equal("AutoRotation", Field("orientation"));
        // From normal controls "v" goes to the gyroscope and not to the headset.
        Run("key v");
        Assert.Equal("ControlsGyro", Field("controls"));
    }

    [Fact]
    public void TurningThePhoneUprightLeavesTheHeadsetForTouch()
    {
        EnterPark();
        Run("call Director OnClickGyro", "tilt portrait", "wait 0.1");
        Assert.Equal("ControlsGyro", Field("controls"));
        Assert.Equal("LandscapeLeft", Field("orientation"));
        // Upright in gyroscope mode changes nothing, but upright with the headset falls back to
        // touch controls within 0.1 s.
        Run("tilt landscape", "call Director OnClickCardboard", "tilt portrait", "wait 0.1");
        Assert.Equal("ControlsNormal", Field("controls"));
        Assert.StartsWith("off", Field("reticle"));
        Assert.Equal("AutoRotation", Field("orientation"));
    }

    [Fact]
    public void TheGyroscopeViewFollowsTheHeadsetTracker()
    {
        EnterPark();
        Run("call Director OnClickGyro", "head 40 10");
        // A head turn of 40 and 10 shows as yaw 40 and x 350, that is -10 degrees.
        NearAngle(350, Camera().eulerAngles.x);
        NearAngle(40, Camera().eulerAngles.y);
    }

    [Fact]
    public void GazingAtAFactPinSelectsIt()
    {
        EnterPark();
        Run("call Director OnClickCardboard", "look Pin", "wait 0.5");
        // After 0.5 s of gazing, the top left quarter arc is part way along, between -0.7 and
        // -0.5; 0.8 s more (1.3 s in all) scores the pin and opens its panel.
        Assert.InRange(Find("QuarterArcTopLeft").localPosition.x, -0.7f, -0.5f);
        Run("wait 0.8");
        Assert.Equal("1 / 2", Field("score"));
        Assert.StartsWith("Independence Hall: Independence Hall is the birthplace", Field("open"));
        Run("look Arrow", "wait 0.1");
        // Gazing at the Arrow under the headset makes it 0.15 wide; without the headset RuleTests
        // finds 0.1.
        Near(0.15f, Find("Arrow").localScale.x);
    }

    [Fact]
    public void ArrowsMoveThroughAParkByTapAndByGaze()
    {
        EnterPark();
        Run("drag -1800 0", "tap Arrow", "wait 1");
        Assert.Equal("Independence Indoors", Field("shows"));
        // After the tapped Arrow leads indoors, 2 s of gaze at an Arrow under the headset leads on
        // to Liberty Bell.
        Run("call Director OnClickCardboard", "look Arrow", "wait 2");
        Assert.Equal("Liberty Bell", Field("shows"));
        Near(new Vector3(400, 0, 0), Find("Cameras").position);
    }

    [Fact]
    public void WithTheHeadsetParkNavigationLeadsToAParkByGaze()
    {
        // The menu is never left here: under the headset, the park options lead to Park Navigation
        // after 0.8 s.
        Run("wait 0.5", "call Director OnClickCardboard", "call Director ShowParkOptions", "wait 0.8");
        Assert.Equal("Park Navigation", Field("shows"));
        // Facing 180 degrees for 2 s picks Forest by gaze.
        Run("head 180 0", "wait 2");
        Assert.Equal("Forest", Field("shows"));
        Near(new Vector3(800, 0, 0), Find("Cameras").position);
    }

    [Fact]
    public void TheMapAndHomeButtonsGoBackToTheMenu()
    {
        EnterPark();
        Run("call Director OnClickMap", "wait 0.5");
        Assert.Equal("MenuScreen", Field("shows"));
        Assert.Equal("ButtonMap", Field("buttons"));
        Assert.Equal("off", Field("box"));
    }

    [Fact]
    public void ResetClearsEveryScoreClosesPanelsAndShowsParkNavigation()
    {
        EnterPark();
        Run("drag -1030 0", "tap Pin", "call Content ShowContent", "drag 1030 0", "tap Reset", "wait 1");
        Assert.Equal("Park Navigation", Field("shows"));
        // FindObjectsOfType returns only objects in active hierarchies, so hidden spheres and
        // panels are not checked.
        Assert.All(Object.FindObjectsOfType(typeof(GameModeSphere)), s => Assert.Equal(0, ((GameModeSphere)s).GetCounterValue()));
        Assert.All(Object.FindObjectsOfType(typeof(UIContentManager)), u => Assert.NotEqual("FadeIn", ((UIContentManager)u).GetComponent<Animator>().lastTrigger));
    }

    [Fact]
    public void ResetsHideAndShow()
    {
        Run("call Director HideResets");
        // After HideResets no active object is named Reset, so Find gives null; after ShowResets
        // there are 12 active ResetObjects.
        Assert.Null(GameObject.Find("Reset"));
        Run("call Director ShowResets");
        Assert.Equal(12, Object.FindObjectsOfType(typeof(ResetObject)).Length);
    }

    [Fact]
    public void TheMapFitsTheScreenAndPansAndZoomsWithinItsBounds()
    {
        // After two drags of 150 each way and two pinches, the map rests at (2, -2, 3).
        Run("wait 0.5", "call Director SwitchScene Map", "drag 150 0", "drag 150 0", "drag 0 -150", "drag 0 -150", "pinch 40", "pinch 40");
        Transform map = Find("Map");
        Near(new Vector3(2, -2, 3), map.position);
        Run("call Director OnClickFinger");
        Near(new Vector3(0, 0, 9), map.position);
        Near(new Vector3(90, 180, 0), map.eulerAngles);
        // The map's half height must be 9 · tan 30 ≈ 5.196, which fills a 60 degree vertical view
        // at distance 9.
        Near(9 * Mathf.Tan(30 * Mathf.Deg2Rad), map.GetComponent<Renderer>().bounds.extents.y);
        Run("key d", "key s");
        // Each of "d" and "s" moves the map 0.5, giving (-0.5, 0.5, 9).
        Near(new Vector3(-0.5f, 0.5f, 9), map.position);
        Run("pinch 40");
        // One pinch from 9 already reaches 3, the same depth that two pinches reached above.
        Near(3, map.position.z);
        Run("key c");
        Near(9, map.position.z);
        Run("key e");
        // "c" puts the map back at 9, and "e" then brings it 0.25 closer.
        Near(8.75f, map.position.z);
    }

    [Fact]
    public void TheMapStandsOnTheHeadsHeadingAndHoldsTheGyroscope()
    {
        Run("head 30 0", "call Director OnClickCardboard", "call Director SwitchScene Map");
        // A heading of 30 places the map 9 units out on that bearing: (9 sin 30, 0, 9 cos 30) =
        // (4.5, 0, 7.79).
        Near(new Vector3(4.5f, 0, 7.79f), Find("Map").position);
        Run("call Director OnClickGyro", "head 60 0");
        // While the map is shown with the gyroscope, a head turn to 60 leaves the yaw at 0; after
        // OnClickMap a turn to 70 is followed.
        NearAngle(0, Camera().eulerAngles.y);
        Run("call Director OnClickMap", "head 70 0");
        NearAngle(70, Camera().eulerAngles.y);
    }

    [Fact]
    public void ScenesFadeOldPanoramasHideAndSpheresAreFlipped()
    {
        EnterPark();
        Run("call Director SwitchScene \"Liberty Bell\"", "wait 0.3");
        Assert.Equal("Independence Outdoors", Field("shows"));
        // Substring(3) drops "on " to read the fader value, which is between 0.7 and 0.9 at 0.3 s;
        // the new panorama shows by 0.4 s.
        Assert.InRange(float.Parse(Field("fader").Substring(3)), 0.7f, 0.9f);
        Run("wait 0.1");
        Assert.Equal("Liberty Bell", Field("shows"));
        Run("wait 0.5");
        Assert.Equal("off", Field("fader"));

        Mesh mesh = Find("Snow").GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { 2, 1, 0, 3, 2, 0, 1, 3, 0, 2, 3, 1 }, mesh.triangles);
        // The u values are rounded to 4 places so that float error in the flipped sphere's
        // coordinates does not fail the exact comparison.
        Assert.Equal(new[] { 0.5f, 0.9f, 0.6f, 0.2f }, mesh.uv.Select(uv => (float)System.Math.Round(uv.x, 4)));
    }

    [Fact]
    public void PanelsMoveInAndGrowWhenLockedLandscapeAndWithTheHeadset()
    {
        EnterPark();
        // The panel's first child is its content, whose scale grows as the panel moves in.
        Transform panel = Panels("Independence Outdoors")[0], content = panel.Cast<Transform>().First();
        Near(9, panel.localPosition.magnitude);
        Near(1, content.localScale.x);
        Run("call Director OnClickGyro");
        // In gyroscope mode panels come in from 9 to 8 and their content grows to 1.3; the headset
        // makes it 1.7, and touch restores 9 and 1.
        Near(8, panel.localPosition.magnitude);
        Near(1.3f, content.localScale.x);
        Run("call Director OnClickCardboard");
        Near(8, panel.localPosition.magnitude);
        Near(1.7f, content.localScale.x);
        Run("call Director OnClickFinger");
        Near(9, panel.localPosition.magnitude);
        Near(1, content.localScale.x);
    }
}
