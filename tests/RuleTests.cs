/*
 * Checks edge rules with the TourTest helpers: gaze selects only under the headset and only pins,
 * and an opened panel stays open for a while; tapping a panel neither scores nor opens it; the
 * editor's mouse pitch stops at 90 degrees; a Press keeps its Touch; and a bad command returns a
 * message instead of stopping the run.
 */
using UnityEngine;
using Xunit;

public class RuleTests : TourTest
{
    [Fact]
    public void GazeSelectsOnlyWithTheHeadsetOnlyPinsAndOnceWithinTheBuffer()
    {
        EnterPark();
        // Without the headset, 1.5 s of gazing at a pin scores nothing.
        Run("look Pin", "wait 1.5");
        Assert.Equal("0 / 2", Field("score"));
        Run("look Arrow", "wait 0.1");
        Near(0.1f, Find("Arrow").localScale.x);

        Run("call Director OnClickCardboard", "look Content", "wait 1.5");
        Assert.Equal("-", Field("open"));
        Run("look Pin", "wait 1.3");
        Assert.NotEqual("-", Field("open"));
        // Opened after 1.3 s of gazing, the panel is still open 1.2 s later and closed 2.7 s after
        // that.
        Run("wait 1.2");
        Assert.NotEqual("-", Field("open"));
        Run("wait 2.7");
        Assert.Equal("-", Field("open"));
        Assert.Equal("1 / 2", Field("score"));
    }

    [Fact]
    public void TappingAPanelNeitherCountsNorOpensIt()
    {
        EnterPark();
        Run("drag -1030 0", "tap Content");
        Assert.Equal("0 / 2", Field("score"));
        Assert.Equal("-", Field("open"));
    }

    [Fact]
    public void InTheEditorTheGyroscopesMousePitchStopsAtNinety()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        try
        {
            EnterPark();
            Run("call Director OnClickGyro");
            for (int i = 0; i < 13; i++)
            {
                Input.axes["Mouse Y"] = 0.5f;
                // Thirteen frames of 0.5 would give 13 × 7.5 = 97.5 degrees upward, but the pitch
                // stops at 270 (-90); one frame of -0.5 then gives 277.5.
                Engine.Step(Tour.Frame);
            }
            NearAngle(270, Camera().eulerAngles.x);
            Input.axes["Mouse Y"] = -0.5f;
            Engine.Step(Tour.Frame);
            NearAngle(277.5f, Camera().eulerAngles.x);
        }
        finally
        {
            // Application.platform is shared static state, so it is restored even when an assert
            // fails.
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }

    [Fact]
    public void APressKeepsItsTouch()
    {
        Touch touch = new Touch { position = new Vector2(3, 4), deltaPosition = new Vector2(1, 2), phase = TouchPhase.Moved };
        Press press = new Press(touch);
        Assert.Equal(TouchPhase.Moved, press.TouchInfo.phase);
        Assert.Equal(4, press.TouchInfo.position.y);
    }

    [Fact]
    public void AWrongCommandSaysSoAndTheRunGoesOn()
    {
        Assert.Equal("unknown command: jump", tour.Run("jump"));
        Assert.Equal("no active object Nowhere", tour.Run("tap Nowhere"));
        Assert.Equal("not a number: x", tour.Run("wait x"));
        Assert.Equal("Arrow is not on the screen", tour.Run("tap Arrow"));
        Assert.Null(tour.Run("# a note"));
        Assert.StartsWith("t=0.04 |", tour.Run("wait 0.02"));
    }
}
