/*
 * Tests the setup coroutines that restyle the quick menu and the social menu. Steps replays the
 * later part of the setup sequence on a RoutineHost so that Engine.RunUntil can drive it by
 * frames. The other tests step single OverlayController routines with MoveNext to check that each
 * one waits for what it needs, skips missing objects and writes the expected log line. Pointing
 * Obsatia.Main.folderPath at the test's base directory decides whether icon sprites get applied,
 * as the avatar test shows by running both cases.
 */
using System;
using System.Collections;
using App.Ui;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VRC.Core;
using Xunit;

public class SetupRoutineTests
{
    /// <summary>
    /// Has no members; it only hosts the coroutine started in the first test.
    /// </summary>
    internal class RoutineHost : MonoBehaviour { }

    private static string S(int id) => StandInGame.S(id);

    /// <summary>
    /// Finds a GameObject by path under the game's UserInterface.
    /// </summary>
    private static GameObject Under(StandInGame game, string path) => game.UserInterface.transform.Find(path).gameObject;

    [Fact]
    public void SetupStepsBehindTheChecksRestyleTheMenuInOrder()
    {
        StandInGame game = TestWorld.Fresh();
        Obsatia.Main.folderPath = AppContext.BaseDirectory;
        bool done = false;
        // Running Steps on a host lets frames drive it; done flips to true when Steps finishes.
        new GameObject("Host").AddComponent<RoutineHost>().StartCoroutine(Steps(() => done = true));
        GameObject background = Under(game, "QuickMenu/QuickMenu_NewElements/_Background");

        // Engine.RunUntil must report done becoming true within the limit of 3.
        Assert.True(Engine.RunUntil(() => done, 3));
        Assert.False(background.activeSelf);
        Assert.False(Under(game, "QuickMenu/QuickMenu_NewElements/_Background_TopDecoration").activeSelf);

        Assert.Equal("Known User", OverlayController.StatusText);
        Assert.Equal(new Vector2(241f, 100f), Under(game, S(662902)).GetComponent<GridLayoutGroup>().cellSize);
        Assert.False(Under(game, S(663598) + "/Content/Scroll View/Viewport/Vertical Layout Group/OSC/" + S(8640)).activeSelf);
        Assert.Equal(Color.red, Under(game, S(678024) + "/_Avatar & Light/Title/TitleText").GetComponent<TextMeshProUGUIEx>().color);
        Image bar = background.transform.Find("NotificationBar").GetComponent<Image>();
        Assert.Same(SpriteLibrary.SeventhIcon, bar.sprite);
        Assert.Equal(0.7f, bar.pixelsPerUnitMultiplier);
        Assert.False(background.transform.Find("QuickActions/Button_DirectAccessLeft").gameObject.activeSelf);
        Assert.Equal(new Vector3(0f, 100f, 0f), background.transform.Find("QuickActions/Button_DirectAccessRight").localPosition);
        Assert.Equal(S(0), Under(game, S(662468)).GetComponent<TextMeshProUGUI>().text);
        // The exact log sequence pins down the order in which the steps run.
        Assert.Equal(new[] { "[Info] Local Rank: Known User", "[Info] Notification bar colors changed", "[Info] Main menu button colors changed",
            "[Info] Attempting to initialize QuickMenu...", "[Info] QuickMenu initialized successfully", $"[Info] {S(662764)}" }, TestWorld.Log);
    }

    /// <summary>The sequence's steps after the checks, as RunSetupSequence yields them.</summary>
    private static IEnumerator Steps(Action done)
    {
        yield return Holder037.Primary();
        yield return Holder037.Alpha();
        yield return Holder037.Gamma();
        yield return Holder037.Delta();
        // AfterSetup runs after the four Holder037 steps, which is why its line comes last in the
        // log.
        EventLogger.AfterSetup();
        done();
    }

    [Fact]
    public void RoutinesWaitForWhatTheyNeedAndSkipMissingLabels()
    {
        StandInGame game = TestWorld.Fresh();
        APIUser user = APIUser.CurrentUser;
        // With CurrentUser cleared, LogStatusRoutine yields without setting the text; restoring
        // the user lets the next step finish.
        APIUser.CurrentUser = null;
        OverlayController.StatusText = "";
        IEnumerator status = OverlayController.LogStatusRoutine();
        Assert.True(status.MoveNext());
        Assert.Equal("", OverlayController.StatusText);
        APIUser.CurrentUser = user;
        Assert.False(status.MoveNext());
        Assert.Equal("Known User", OverlayController.StatusText);

        IEnumerator cleanup = OverlayController.CleanupRoutine();
        // CleanupRoutine yields until an object named by S(202) exists, then logs and ends.
        Assert.True(cleanup.MoveNext());
        new GameObject(S(202));
        Assert.False(cleanup.MoveNext());
        Assert.Equal($"[Info] {S(680124)}", TestWorld.Log[^1]);

        GameObject social = Under(game, S(678024));
        // An inactive social menu makes LabelColorRoutine yield once.
        social.SetActive(false);
        IEnumerator labels = OverlayController.LabelColorRoutine();
        Assert.True(labels.MoveNext());
        social.SetActive(true);
        Transform title = social.transform.Find("_Avatar & Light/Title/TitleText");
        // After the rename the routine cannot find the title text, so it colors the other parts
        // and leaves the title alone.
        title.name = "Gone";
        Assert.False(labels.MoveNext());
        Assert.Equal(Color.red, social.transform.Find("_Avatar & Light/QuickMenuOpenButton/OpenMenu (1)/NameText").GetComponent<TextMeshProUGUIEx>().color);
        Assert.Equal(Color.white, social.transform.Find("_Avatar & Light/QuickMenuOpenButton/OpenMenu (1)/ButtonIcon").GetComponent<Image>().color);
        Assert.Equal(Color.red, social.transform.Find("_Avatar & Light/Title/TitleBorder").GetComponent<Image>().color);
        Assert.NotEqual(Color.red, title.GetComponent<TextMeshProUGUIEx>().color);
        Assert.Equal("[Info] Main menu button colors changed", TestWorld.Log[^1]);
    }

    [Fact]
    public void AvatarRoutineWaitsForThePanelAndAppliesTheIconOnlyWhenItsSpriteExists()
    {
        StandInGame game = TestWorld.Fresh();
        GameObject social = Under(game, S(678024));
        Image panel = social.transform.Find(S(678166)).GetComponent<Image>();
        Image decoration = Under(game, S(678186)).GetComponent<Image>();
        Sprite blank = panel.sprite;

        social.SetActive(false);
        // With the social menu inactive, AvatarRoutine ends on its first step.
        Assert.False(OverlayController.AvatarRoutine().MoveNext());
        social.SetActive(true);
        // While the panel is renamed the routine yields, and it ends once the name is put back.
        panel.name = "Gone";
        IEnumerator routine = OverlayController.AvatarRoutine();
        Assert.True(routine.MoveNext());
        panel.name = S(678166);
        Assert.False(routine.MoveNext());
        // Without folderPath set to the base directory the panel keeps its original sprite, yet
        // the routine still logs.
        Assert.Same(blank, panel.sprite);
        Assert.Equal("[Info] Social Menu fixed", TestWorld.Log[^1]);

        Obsatia.Main.folderPath = AppContext.BaseDirectory;
        // With the folder set, both the panel and the decoration get the background icon, a 0.7
        // multiplier and black color.
        Assert.False(OverlayController.AvatarRoutine().MoveNext());
        foreach (Image image in new[] { panel, decoration })
        {
            Assert.Same(SpriteLibrary.BackgroundIcon, image.sprite);
            Assert.Equal(0.7f, image.pixelsPerUnitMultiplier);
            Assert.Equal(Color.black, image.color);
        }
    }

    [Fact]
    public void HiddenQuickMenuAndMissingLabelOnlyWarn()
    {
        StandInGame game = TestWorld.Fresh();
        game.QuickMenu.SetActive(false);
        // A hidden quick menu ends the routine at once with a warning and leaves _Background
        // active.
        Assert.False(OverlayController.HidePanelsRoutine().MoveNext());
        Assert.True(Under(game, "QuickMenu/QuickMenu_NewElements/_Background").activeSelf);
        Assert.Equal("[Warning] UserInterface/QuickMenu isn't active!", TestWorld.Log[^1]);

        Under(game, S(662468)).SetActive(false);
        // An inactive label makes ResetLabel log a warning instead of throwing.
        OverlayController.ResetLabel();
        Assert.Equal($"[Warning] {S(662708)}", TestWorld.Log[^1]);
    }
}
