/*
 * Drives the baike AR play scene with simulated card tracking: track and lose commands stand for
 * cards entering and leaving the camera. Each test checks the models, scenery, name texts, buttons
 * and the controller's State. MainPlay loads the scene directly, Now reads the state from
 * MainPlayController.Instance(), and OffCard locates the copy of a model kept under the camera
 * after its card is lost. Sounds are checked as ordered Sound lines in the Play log, counted from
 * a saved log position so earlier entries are excluded.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = MainPlayController.State;

// Issue 6: baike AR main play — scanning cards, models, the trial list and activation.
public class Issue6MainPlayTests
{
    static State Now { get { return MainPlayController.Instance().GetState(); } }
    static bool On(string path) { return Play.Find(path) != null; }
    static bool Enabled(string button) { return Play.Find(button).GetComponent<Button>().interactable; }
    // the off-card model (a copy under the camera's two gesture roots: translation, then pitch)
    static Transform OffCard(string card) { return Play.Find("ARCamera/New Game Object/New Game Object/" + card + "(Clone)").transform; }

    /// <summary>
    /// Opens the play scene directly, skipping the menu and loading screen, then runs the given
    /// commands.
    /// </summary>
    static Play MainPlay(params string[] then) { return new Play("baike").Do("load baike_MainPlay").Do(then); }

    [Fact]
    public void TrialCardShowsModelHaloNamesAndButtons()
    {
        using (var p = MainPlay())
        {
            // With no card seen yet, the name and play buttons are disabled.
            Assert.False(Enabled("BtnChinese") || Enabled("BtnEnglish") || Enabled("BtnPlay"));
            p.Do("track tiger");
            Assert.True(On("tiger/tiger(Clone)/model") && On("tiger/tiger(Clone)/halo(Clone)"));
            p.Do("wait 2.5");
            // Names are spoken Chinese first, then English; menu music is left out of the filter.
            Assert.Equal(new[] { "Sound: 老虎", "Sound: tiger" }, p.Log.Where(l => l.StartsWith("Sound: ") && l != "Sound: menu_music"));
            Assert.Contains("老虎", Play.Texts());
            Assert.Contains("tiger", Play.Texts());
            Assert.True(Enabled("BtnChinese") && Enabled("BtnEnglish") && Enabled("BtnPlay"));
            p.Do("track environment");   // the tiger's scenery, not the rotation's first (SpringFestival)
            Assert.True(On("environment/Forest(Clone)"));
        }
    }

    [Fact]
    public void OtherCardOpensActivationWhichRefusesCodeAndCloses()
    {
        using (var p = MainPlay("track lion"))
        {
            // A card that is not a trial card switches to Activation and shows neither the main
            // panel nor its model.
            Assert.Equal(State.Activation, Now);
            Assert.True(On("ActivationPanel"));
            Assert.False(On("MainPanel") || On("lion/lion(Clone)"));
            p.Do("type CodeInput 1234-5678", "click BtnSubmit");
            // A wrong code shows the refusal text and keeps the panel open. Closing the panel
            // returns to Play without activating.
            Assert.Contains("激活码无效", Play.Texts());
            Assert.True(On("ActivationPanel"));
            p.Do("click BtnClose");
            Assert.Equal(State.Play, Now);
            Assert.True(On("MainPanel") && !On("ActivationPanel"));
            Assert.False(PritaDex.ActivationStore.Instance.isActivated);
            // Losing and tracking the card again reopens activation.
            p.Do("lose lion", "track lion");
            Assert.Equal(State.Activation, Now);
        }
    }

    [Fact]
    public void TrialCardIsRefusedWhileActivationPanelIsOpen()
    {
        using (var p = MainPlay("track lion", "track tiger"))
        {
            Assert.False(On("tiger/tiger(Clone)"));
            // The state-change line appears exactly once, so tracking the trial card with the
            // panel open changed nothing.
            Assert.Equal(1, p.Count("Play||Activation"));
        }
    }

    [Fact]
    public void LostCardStaysOffCardAndAnswersTaps()
    {
        using (var p = MainPlay("track tiger", "wait 2.5", "lose tiger"))
        {
            Assert.False(On("tiger/tiger(Clone)"));
            // After the card is lost, the model moves under the camera's gesture roots and its
            // names stay shown.
            Assert.Equal("model", OffCard("tiger").GetChild(0).name);
            Assert.Contains("老虎", Play.Texts());
            int from = p.Log.Count;
            p.Do("tap 540 700", "wait 3.5");   // on the model: one focus (CameraAutofocus), yell and names
            // One tap on the model gives the yell, then both names, and a single focus request.
            Assert.Equal(new[] { "Sound: tiger_yell", "Sound: 老虎", "Sound: tiger" }, p.Log.Skip(from).Where(l => l.StartsWith("Sound: ")));
            Assert.Equal(1, p.Count("Device: CameraDevice.SetFocusMode(FOCUS_MODE_TRIGGERAUTO)"));
            p.Do("tap 50 1850");               // on nothing: the off-card controller asks for focus too
            // The empty tap adds two focus requests, taking the count from 1 to 3, and plays no
            // sound.
            Assert.Equal(3, p.Count("Device: CameraDevice.SetFocusMode(FOCUS_MODE_TRIGGERAUTO)"));
            Assert.Equal(3, p.Log.Skip(from).Count(l => l.StartsWith("Sound: ")));
        }
    }

    [Fact]
    public void LostCardWithSceneryVisibleLeavesNoModel()
    {
        using (var p = MainPlay("track environment", "track tiger", "lose tiger"))
        {
            // With scenery shown, losing the card creates no off-card roots and disables the name
            // and play buttons and the Chinese text.
            Assert.Null(Play.Find("New Game Object"));
            Assert.False(Enabled("BtnChinese") || Enabled("BtnPlay"));
            Assert.False(Play.Find("ChineseText").GetComponent<Text>().enabled);
        }
    }

    [Fact]
    public void GesturesTurnMoveAndZoomWithinLimits()
    {
        using (var p = MainPlay("track tiger", "lose tiger"))
        {
            // The model itself turns on yaw, its parent turns on pitch, and the root moves and
            // zooms.
            Transform model = OffCard("tiger"), pitch = model.parent, root = pitch.parent;
            p.Do("drag 300 500 840 500");      // half the screen's width: -90 degrees of yaw, 45 wraps to 315
            Assert.Equal(315f, model.localEulerAngles.y, 1);
            p.Do("drag 540 200 540 1700");     // up: pitch clamped at 30
            Assert.Equal(30f, pitch.localEulerAngles.x, 1);
            p.Do("drag 540 1700 540 100");     // down: clamped at -70
            // A pitch of -70 reads back as 290 in localEulerAngles.
            Assert.Equal(290f, pitch.localEulerAngles.x, 1);
            p.Do("drag 300 900 700 900 2");    // two fingers move it sideways, keeping its distance
            Assert.True(root.localPosition.x > 0.2f);
            Assert.Equal(1.5f, root.localPosition.z, 3);
            // Starting from a depth of 1.5, the two pinches are expected to stop at the limits 0.8
            // and 3.
            p.Do("pinch 540 960 200 1300");
            Assert.Equal(0.8f, root.localPosition.z, 3);
            p.Do("pinch 540 960 1300 100");
            Assert.Equal(3f, root.localPosition.z, 3);
        }
    }

    [Fact]
    public void TwoCardsLosingOneMakesTheOtherCurrent()
    {
        using (var p = MainPlay("track tiger", "track shark"))
        {
            Assert.Contains("鲨鱼", Play.Texts());
            // Losing the newer card makes the tiger current again, and the shark's model is
            // removed rather than kept off-card.
            p.Do("lose shark");
            Assert.Contains("老虎", Play.Texts());
            Assert.False(On("shark/shark(Clone)") || On("New Game Object"));
            Assert.True(On("tiger/tiger(Clone)"));
            p.Do("lose tiger");
            Assert.NotNull(OffCard("tiger"));
        }
    }

    [Fact]
    public void PlayPanelPlaysNamesNarrationAndGoesBack()
    {
        using (var p = MainPlay("track tiger", "wait 2.5"))
        {
            Button play = Play.Find("BtnPlay").GetComponent<Button>();
            int from = p.Log.Count;
            p.Do("click BtnEnglish", "click BtnChinese", "click BtnPlay");
            // While narration plays the button shows the pause icon, then returns to the play icon
            // once done.
            Assert.Equal("pause_icon", play.image.sprite.name);
            p.Do("wait 2.2");
            // The expected order is the English name, the Chinese name, then the introduction and
            // description started by the play button.
            Assert.Equal(new[] { "Sound: tiger", "Sound: 老虎", "Sound: tiger_introduction", "Sound: tiger_description" }, p.Log.Skip(from).Where(l => l.StartsWith("Sound: ")));
            Assert.Equal("play_icon", play.image.sprite.name);
            p.Do("click BtnBack");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
        }
    }

    [Fact]
    public void EnvironmentShowsRotatesWaitsAndHidesForNone()
    {
        using (var p = MainPlay("track environment"))
        {
            Assert.True(On("environment/SpringFestival(Clone)"));
            // A card lost for 0.8 s and then seen again keeps its scenery. Lost for 1.3 s, the
            // scenery is removed, and the next track shows the rotation's next scenery, Forest.
            p.Do("lose environment", "wait 0.8", "track environment"); // back within 1.2 s: kept
            Assert.True(On("environment/SpringFestival(Clone)"));
            p.Do("lose environment", "wait 1.3");
            Assert.False(On("SpringFestival(Clone)"));
            p.Do("track environment");
            Assert.True(On("environment/Forest(Clone)"));
            p.Do("track zalvenix");                                   // Scenery.None
            Assert.False(On("Forest(Clone)"));
        }
    }

    [Fact]
    public void BackKeyInEachState()
    {
        // Tracking the lion after the tiger opens activation; Escape closes it, then the lion card
        // is lost.
        using (var p = MainPlay("track tiger", "track lion", "key Escape", "lose lion"))
        {
            Assert.Equal(State.Play, Now);                            // Activation: panel closed, main UI back
            Assert.True(On("MainPanel") && !On("ActivationPanel"));
            // From TakePhoto, Escape goes back to Play.
            p.Do("click BtnPhoto", "key Escape");
            Assert.Equal(State.Play, Now);                            // TakePhoto
            string[] before = Play.Gallery();
            p.Do("click BtnPhoto", "click BtnTakePhoto", "key Escape");
            // Photos taken here are found by comparing the gallery before and after, then deleted,
            // so runs leave no files behind.
            foreach (string f in Play.Gallery().Except(before)) File.Delete(f);
            Assert.Equal(State.TakePhoto, Now);                       // PhotoPreview
            // Two more presses follow: TakePhoto back to Play, then Play leaves for the menu.
            p.Do("key Escape", "key Escape");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);       // Play
            // No Escape along the way may reach the unhandled-back branch.
            Assert.False(p.Logged("Unhandled back button event!"));
        }
    }

    // GAPS.md M: activation opened from the menu leaves the state at Activation
    [Fact]
    public void ActivationFromMenuClosesToMainUiAndBackWorks()
    {
        // The six-second wait covers the loading screen into the play scene.
        using (var p = new Play("baike").Do("click BtnActivation", "wait 6"))
        {
            Assert.Equal(State.Activation, Now);
            Assert.True(On("ActivationPanel") && !On("MainPanel"));
            p.Do("click BtnClose");
            Assert.Equal(State.Play, Now);
            Assert.True(On("MainPanel"));
            p.Do("key Escape", "wait 1");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
            Assert.False(p.Logged("Unhandled back button event!"));
            p.Do("click BtnScanCards", "wait 6");                     // the menu's request is used up
            Assert.Equal(State.Play, Now);
            Assert.True(On("MainPanel"));
        }
    }
}
