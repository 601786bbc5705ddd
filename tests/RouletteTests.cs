/*
 * Builds the scene as Program.BuildScene does, sets the level and diamond statics, advances
 * frames, and asserts texts, rewards, totals and which objects are shown. StopAt presses Stop,
 * zeroes actualgirospeed and places the wheel at a chosen angle, so a case decides where the spin
 * ends instead of leaving it to the random spin. The quarter table then pins which angle yields
 * which rew and which button label.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the scene, run one at a time.
public class RouletteTests {
    static RouletteScript Open(int level, int diamonds) {
        LevelManager.LevelInt    = level;
        DataSaveManager.diamonds = diamonds;
        RouletteScript roulette = Program.BuildScene();
        // One frame runs every behaviour's Start before a test acts.
        Wait(1);
        return roulette;
    }

    static void Wait(int frames) {
        for (int i = 0; i < frames; i++) Scene.Frame();
    }

    static float Angle(RouletteScript roulette) => roulette.Girador.transform.localEulerAngles.z;

    /// <summary>
    /// This uses up one frame: it compares the wheel's angle before that frame with the angle after
    /// it.
    /// </summary>
    static bool Turns(RouletteScript roulette) {
        float angle = Angle(roulette);
        Wait(1);
        return angle != Angle(roulette);
    }

    // Presses Stop, and sets the wheel at angle as it is about to stop.
    static RouletteScript StopAt(float angle, int level = 7, int diamonds = 100) {
        RouletteScript roulette = Open(level, diamonds);
        roulette.StartGirar();
        // With the speed at zero, the angle set next is where the wheel is about to stop.
        roulette.actualgirospeed = 0;
        roulette.Girador.transform.localEulerAngles = new Vector3(0, 0, angle);
        Wait(1);
        return roulette;
    }

    [Fact]
    public void OpeningOffersTheLevel() {
        RouletteScript roulette = Open(7, 0);
        Assert.Equal(("7", "14", "Stop"), (roulette.SmallRewText.text, roulette.BigRewText.text, roulette.BigText.text));
        Assert.True(Turns(roulette));
    }

    [Fact]
    public void StoppingPicksTheQuarterUnderThePointer() {
        RouletteScript roulette = Open(7, 0);
        Wait(20);
        roulette.StartGirar();
        Assert.Equal("Wait...", roulette.BigText.text);
        Wait(400);
        Assert.False(Turns(roulette));
        Assert.InRange(roulette.rew, 1, 4);
        Assert.True(roulette.SpinAgainForVideo.activeSelf);

        // The table pins both edges of each quarter: 45 still gives 1 while 45.1 gives 4, and 135
        // gives 3 while 134.9 gives 4. The last row, 450, reads back as 90 through Transform's
        // wrap into [0, 360).
        var quarters = new (float, int, string)[] {
            (0, 1, "Collect"), (45, 1, "Collect"), (315, 1, "Collect"), (45.1f, 4, "Close"), (90, 4, "Close"), (134.9f, 4, "Close"),
            (135, 3, "Collect"), (180, 3, "Collect"), (225, 3, "Collect"), (225.1f, 2, "Close"), (270, 2, "Close"), (314.9f, 2, "Close"),
            (360 + 90, 4, "Close"), // past a whole turn
        };
        foreach (var (angle, rew, text) in quarters) {
            roulette = StopAt(angle);
            // The angle is part of the compared tuple, so a failure names the row that broke.
            Assert.Equal((angle, rew, text), (angle, roulette.rew, roulette.BigText.text));
        }
    }

    static void AssertDone(RouletteScript roulette, int diamonds) {
        Assert.Equal((diamonds, "" + diamonds), (DataSaveManager.diamonds, roulette.DiamondTarget.GetComponent<Text>().text));
        Assert.False(roulette.gameObject.activeSelf || roulette.bloqueador.bloqueador.activeSelf);
        Assert.True(roulette.MyButtons[0].activeSelf && roulette.MyButtons[1].activeSelf);
    }

    [Theory]
    [InlineData(7, 0, 7)]
    [InlineData(30, 0, 30)]
    [InlineData(30, 180, 60)]
    public void CollectingFliesTheWholeRewardIn(int level, float angle, int reward) {
        RouletteScript roulette = StopAt(angle, level);
        // This is the second press, made after the stop, which collects or closes.
        roulette.StartGirar();
        // A diamond needs ten updates to land, so 100 frames leave time for every flight.
        Wait(100);
        AssertDone(roulette, 100 + reward);
        Assert.Equal(100 + reward, PlayerPrefs.GetInt("diamonds"));
        // The collected reward's text ends at 0 once all of it has flown.
        Assert.Equal("0", angle == 0 ? roulette.SmallRewText.text : roulette.BigRewText.text);
    }

    [Fact]
    public void ClosingGivesNothing() {
        RouletteScript roulette = StopAt(90);
        roulette.StartGirar();
        Wait(100);
        AssertDone(roulette, 100);
    }

    [Fact]
    public void SpinningAgainCostsTheLevel() {
        // With 10 diamonds at level 7, one paid spin leaves 3. The next spin cannot be paid, so
        // the diamonds stay at 3 and the shop opens.
        RouletteScript roulette = StopAt(90, 7, 10);
        roulette.SpinAgain();
        Assert.Equal((3, "3", "Stop"), (DataSaveManager.diamonds, roulette.DiamondTarget.GetComponent<Text>().text, roulette.BigText.text));
        Assert.True(Turns(roulette));

        roulette.SpinAgain();
        Assert.Equal(3, DataSaveManager.diamonds);
        Assert.True(roulette.Shopp.activeSelf && roulette.ShoppDiamondsWindow.activeSelf);
    }

    [Fact]
    public void SpinningAgainAfterAVideoIsFree() {
        RouletteScript roulette = StopAt(90);
        roulette.SpinAgainVideo();
        // After the video, the spin starts with the 100 diamonds left untouched.
        Assert.Equal((100, "Stop"), (DataSaveManager.diamonds, roulette.BigText.text));
        Assert.True(Turns(roulette));
    }
}
