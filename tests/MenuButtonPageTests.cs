/*
 * Tests MenuButtonPage in a fresh menu: how it registers with the page factory and state
 * controller, the order in which its back button falls back, where its constructor stops early,
 * and its extra header button. Pages share their navigation history through static fields, so each
 * test that opens pages first calls ResetHistory. Page counts activations in a static counter
 * through OnActivate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Ui;
using UnityEngine;
using UnityEngine.UI;
using VRC.UI.Elements;
using Xunit;

public class MenuButtonPageTests
{
    /// <summary>Clears the navigation history that all pages share.</summary>
    internal static void ResetHistory()
    {
        Type type = typeof(MenuButtonPage);
        const BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
        // GetField looks the private statics up by name; if a name does not match, it returns null
        // and the call throws.
        type.GetField("activePage", flags).SetValue(null, null);
        type.GetField("previousPageName", flags).SetValue(null, null);
        ((Stack<MenuButtonPage>)type.GetField("pageStack", flags).GetValue(null)).Clear();
    }

    /// <summary>
    /// Only the back-button test resets and asserts this counter; the other tests also add to it.
    /// </summary>
    static int activations;

    static MenuButtonPage Page(string name, bool root = false) => new(name, root) { OnActivate = () => activations++ };

    /// <summary>
    /// The back button is the S(5396) child of the page's first child.
    /// </summary>
    static GameObject BackButton(MenuButtonPage page) => page.UiPage.transform.GetChild(0).Find(StandInGame.S(5396)).gameObject;

    static void Back(MenuButtonPage page) => BackButton(page).GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void OpenedPageIsRegisteredAndItsBackButtonReturnsToThePageLeft()
    {
        StandInGame game = TestWorld.Fresh();
        ResetHistory();
        MenuStateController controller = game.StateController;
        // This entry comes from the template under DescriptionLabel; it is checked later to
        // survive while the page's copy is destroyed.
        Transform entry = MenuBinder.DescriptionLabel.Find(StandInGame.S(5226)).GetChild(0);

        MenuButtonPage page = Page("Page");
        UIPage ui = page.UiPage;

        // The page is stored in the factory's dictionary under its Name and in its list, and it is
        // appended to the controller's pages after the main page.
        var factory = (UIPageFactory)controller.field_Private_IUIPageFactory_0;
        Assert.Same(ui, factory.field_Private_Dictionary_2_String_IUIPage_0[page.Name]);
        Assert.Contains(ui, factory.field_Private_List_1_IUIPage_0);
        Assert.Equal(new[] { game.MainPage, ui }, controller.field_Public_ArrayOf_UIPage_0.ToArray());
        Assert.Equal(page.Name, ui.field_Public_String_0);
        // Two pages with the same label get different Names.
        Assert.NotEqual(page.Name, Page("Page").Name);
        Assert.Equal("Page", page.Label.text);
        Assert.True(BackButton(page).activeSelf);
        Assert.Same(page.Container.gameObject, page.GetContentRoot());
        Assert.False(ui.gameObject.activeSelf);
        Transform copied = page.Container.GetChild(0);
        TestWorld.Frames(1);
        // Unity destroys objects at the end of the frame, so only after one frame does the copied
        // child compare equal to null.
        Assert.True(copied == null && entry != null);

        page.Open();
        Assert.Same(ui, controller.GetCurrentPage());
        Back(page);
        Assert.Same(game.MainPage, controller.GetCurrentPage());
        Assert.False(ui.gameObject.activeSelf);
    }

    [Fact]
    public void BackButtonFollowsRootThenStackThenRememberedPageThenClose()
    {
        StandInGame game = TestWorld.Fresh();
        ResetHistory();
        MenuStateController controller = game.StateController;
        UIPage other = StandInGame.Make("Other", game.MainPage.transform.parent, typeof(UIPage)).GetComponent<UIPage>();
        other.field_Public_String_0 = "Other";
        controller.field_Public_ArrayOf_UIPage_0 = new[] { other, game.MainPage };
        MenuButtonPage x = Page("X"), y = Page("Y"), z = Page("Z"), root = Page("R", true);
        // Seven Open calls follow: x, y and z, root twice, and x twice. The back clicks that
        // return to y and x add nothing, so going back does not fire OnActivate.
        activations = 0;

        controller.SwitchToRootPage(0, null, false, false);
        x.Open();
        y.Open();
        z.Open();
        Back(z);
        Assert.Same(y.UiPage, controller.GetCurrentPage());
        Back(y);
        Assert.Same(x.UiPage, controller.GetCurrentPage());

        // A root page goes back to the main page even with x still below it, and it empties the
        // history.
        root.Open();
        Back(root);
        Assert.Same(game.MainPage, controller.GetCurrentPage());
        // History is gone: the next back click closes the page.
        x.UiPage.gameObject.SetActive(true);
        Back(x);
        Assert.False(x.UiPage.gameObject.activeSelf);
        Assert.Same(game.MainPage, controller.GetCurrentPage());

        // With the main page renamed, the root page's back goes to Other instead.
        game.MainPage.field_Public_String_0 = "renamed";
        root.Open();
        Back(root);
        Assert.Same(other, controller.GetCurrentPage());

        ResetHistory();
        x.Open();
        Back(x);
        Assert.Same(other, controller.GetCurrentPage());
        x.Open();
        // Once the first controller entry is removed, the back click leaves x current.
        controller.field_Public_ArrayOf_UIPage_0 = controller.field_Public_ArrayOf_UIPage_0.Skip(1).ToArray();
        Back(x);
        Assert.Same(x.UiPage, controller.GetCurrentPage());
        Assert.Equal(7, activations);
    }

    [Fact]
    public void PageOpenedFromABuiltInPageGoesBackThereEvenAfterAnotherCustomPage()
    {
        StandInGame game = TestWorld.Fresh();
        ResetHistory();
        MenuStateController controller = game.StateController;
        MenuButtonPage a = Page("A"), b = Page("B");

        // After A has gone back, B opened from the main page returns there; B opened on top of A
        // returns to A.
        a.Open();
        Back(a);
        b.Open();
        Back(b);
        Assert.Same(game.MainPage, controller.GetCurrentPage());

        a.Open();
        b.Open();
        Back(b);
        Assert.Same(a.UiPage, controller.GetCurrentPage());
    }

    [Fact]
    public void ConstructorStopsWhenTheMenuIsNotReadyOrTheTemplateIsMissing()
    {
        for (int i = 0; i < 2; i++)
        {
            TestWorld.Fresh();
            Transform pages = MenuBinder.DescriptionLabel.parent;
            int count = pages.childCount;
            if (i == 0)
            {
                // With the close button gone and Capture run again, the constructor throws. In the
                // next pass, a null DescriptionLabel leaves UiPage null. In both passes nothing is
                // added to the pages parent or the controller's list.
                UnityEngine.Object.DestroyImmediate(MenuBinder.CloseButton);
                MenuBinder.Capture();
                Assert.ThrowsAny<Exception>(() => new MenuButtonPage("P"));
            }
            else
            {
                MenuBinder.DescriptionLabel = null;
                Assert.Null(new MenuButtonPage("P").UiPage);
            }
            Assert.Equal(count, pages.childCount);
            Assert.Single(MenuBinder.StateController.field_Public_ArrayOf_UIPage_0);
        }
    }

    [Fact]
    public void ExtraButtonMembersActOnTheButtonAndPage()
    {
        TestWorld.Fresh();
        ResetHistory();
        Sprite sprite = MenuBinder.IconSprite;
        string ran = "";
        // The constructor arguments hide the back button and create an active extra button with a
        // clear-tinted sprite.
        MenuButtonPage page = new("P", false, false, true, () => ran += "e", "", sprite, true);
        GameObject extra = page.buttonRoot;
        Image icon = extra.GetComponentInChildren<Image>();
        Assert.False(BackButton(page).activeSelf);
        Assert.True(extra.activeSelf);
        Assert.Same(sprite, icon.sprite);
        Assert.Equal(Color.clear, icon.color);

        // ConfigureButton adds a clone as the first sibling, with its own click, tooltip and
        // override sprite, and leaves the extra button as it was.
        page.ConfigureButton(() => ran += "c", "tip", sprite);
        Transform clone = extra.transform.parent.GetChild(0);
        Assert.NotSame(extra.transform, clone);
        clone.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("c", ran);
        Assert.Equal("tip", clone.GetComponent<ToolTip>().localizableString.ToString());
        Assert.Same(sprite, clone.GetComponentInChildren<Image>().overrideSprite);

        // The extra button's click adds only "b", so the constructor's action does not run on it.
        page.BindButtonClick(() => ran += "b");
        extra.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("cb", ran);
        page.SetButtonActive(false);
        Assert.False(extra.activeSelf);
        page.SetTooltipText("t2");
        Assert.Equal("t2", extra.GetComponent<ToolTip>().localizableString.ToString());
        // SetButtonImage(null) clears the icon sprite, and ClosePage deactivates the opened page.
        page.SetButtonImage(null);
        Assert.Null(icon.sprite);
        page.SetLabelText("L");
        Assert.Equal("L", page.Label.text);
        page.Open();
        page.ClosePage();
        Assert.False(page.UiPage.gameObject.activeSelf);
    }
}
