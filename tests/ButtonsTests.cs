/*
 * Checks the menu tile and button widgets in a fresh test world. Each test builds widgets under a
 * parent object, asserts on the child transforms, sprites, font sizes and positions they produce,
 * and fires their onClick events to see which callbacks run. Child parts are looked up by the
 * names StandInGame.S returns, so the assertions rest on those names. TileCard is checked for its
 * half-type layouts, icon fallback and member methods. ButtonItem, ListItemView, PageWidget,
 * ToolbarButton, MenuButton and TooltipButton are checked for their clones, texts and click
 * wiring.
 */
using System;
using App.Ui;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonsTests
{
    /// <summary>
    /// Passes the id through to StandInGame.S; the returned string is the name of a child object
    /// that the widgets create or look up.
    /// </summary>
    static string S(int id) => StandInGame.S(id);

    /// <summary>
    /// Transform.Find with a plain name searches only the target's direct children and returns null
    /// on no match, so a wrong name fails as a NullReferenceException inside the assertion.
    /// </summary>
    static Transform Part(MenuItemView view, int id) => view.Target().transform.Find(S(id));

    [Fact]
    public void TileCardIconDisabledButtonAndHalfLayouts()
    {
        StandInGame game = TestWorld.Fresh();
        Transform parent = StandInGame.Make("Parent", game.QuickMenu).transform;
        Sprite icon = MenuBinder.IconSprite;

        // The cast to Action picks the overload that takes an Action. This top-half tile comes out
        // not interactable, with its icon object inactive even though the sprite is assigned, and
        // its selection field points at the card itself.
        var top = new TileCard(parent, "T", "tip", (Action)null, true, false, icon, MenuItemView.HalfType.Top);
        Assert.Same(icon, top.GetIcon().sprite);
        Assert.False(top.button.interactable);
        Assert.Same(top, top.selection);
        Assert.False(top.GetIcon().gameObject.activeSelf);
        Assert.Equal(22f, top.Caption().fontSize);
        // Top-half layout: part 5860 sits 24 below the origin, the image is shortened by 80 and
        // raised 53, and the caption is raised to 90.
        Assert.Equal(new Vector3(0f, -24f, 0f), Part(top, 5860).localPosition);
        Assert.Equal(new Vector2(0f, -80f), Part(top, 5888).GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector3(0f, 90f, 0f), top.Caption().transform.localPosition);
        Assert.Equal(new Vector3(0f, 53f, 0f), Part(top, 5888).localPosition);

        // A null sprite makes the icon fall back to MenuBinder.DefaultSprite; the bottom half
        // shortens the image by 115, lowers it 53 and puts the caption at -5.
        var bottom = new TileCard(parent, "B", "tip", () => { }, true, false, null, MenuItemView.HalfType.Bottom, true);
        Assert.Same(MenuBinder.DefaultSprite, bottom.GetIcon().sprite);
        Assert.True(bottom.button.interactable);
        Assert.Equal(new Vector2(0f, -115f), Part(bottom, 5888).GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector3(0f, -5f, 0f), bottom.Caption().transform.localPosition);
        Assert.Equal(new Vector3(0f, -53f, 0f), Part(bottom, 5888).localPosition);

        // Without a half type the image stays at the origin and the caption sits at 43.
        var normal = new TileCard(parent, "N", "tip", () => { }, true);
        Assert.Equal(new Vector3(0f, 43f, 0f), normal.Caption().transform.localPosition);
        Assert.Equal(Vector3.zero, Part(normal, 5888).localPosition);

        // With no default sprite either, the icon is hidden and the label goes back to the origin.
        MenuBinder.DefaultSprite = null;
        var plain = new TileCard(parent, "P", "tip", () => { });
        Assert.False(plain.GetIcon().gameObject.activeSelf);
        Assert.Equal(Vector3.zero, plain.Caption().transform.localPosition);
    }

    [Fact]
    public void MenuItemViewMembersActOnTheTileParts()
    {
        StandInGame game = TestWorld.Fresh();
        Transform parent = StandInGame.Make("Parent", game.QuickMenu).transform;
        // Both cards get a null callback, so every click result below comes only from handlers
        // bound afterwards.
        var card = new TileCard(parent, "A", "tip", (Action)null);
        var other = new TileCard(parent, "B", "tip", (Action)null);
        string ran = "";

        // The second BindOnClick replaces the first: one click leaves ran as "other" rather than
        // "firstother", and the handler receives the card's selection field instead of the card.
        card.BindOnClick(c => ran += "first");
        card.BindOnClick(c => ran += c == other ? "other" : "wrong");
        card.selection = other;
        card.button.onClick.Invoke();
        Assert.Equal("other", ran);
        // Because this handler assigns ran rather than appending, the "done" result shows it ran
        // and that no handler appended after it.
        card.SetCompleteHandler(() => ran = "done");
        card.button.onClick.Invoke();
        Assert.Equal("done", ran);

        // Part 5860 starts inactive, and SetVisible(true) turns it on.
        Assert.False(Part(card, 5860).gameObject.activeSelf);
        card.SetVisible(true);
        Assert.True(Part(card, 5860).gameObject.activeSelf);
        // SetColor tints the icon image, SetImageSprite writes the Image on part 5888, and
        // ApplySprite is what GetSprite reads back.
        card.SetColor(Color.red);
        Assert.Equal(Color.red, card.GetIcon().color);
        card.SetImageSprite(MenuBinder.IconSprite);
        Assert.Same(MenuBinder.IconSprite, Part(card, 5888).GetComponent<Image>().sprite);
        card.ApplySprite(MenuBinder.HighlightSprite);
        Assert.Same(MenuBinder.HighlightSprite, card.GetSprite());

        // The card has one ToolTip on its own object and another on a child named Tip.
        // BuildTooltipText returns its text, copies it to the label and enables only the first
        // tooltip; an empty string disables that tooltip again.
        ToolTip first = card.Target().GetComponent<ToolTip>(), rest = card.Target().transform.Find("Tip").GetComponent<ToolTip>();
        Assert.Equal("new", card.BuildTooltipText("new"));
        Assert.Equal("new", card.GetLabel());
        Assert.Equal("new", first.localizableString.ToString());
        Assert.True(first.enabled);
        Assert.False(rest.enabled);
        card.BuildTooltipText("");
        Assert.False(first.enabled);
    }

    [Fact]
    public void ButtonItemAndListItemViewBuildTheirClones()
    {
        StandInGame game = TestWorld.Fresh();
        Transform parent = StandInGame.Make("Parent", game.QuickMenu).transform;
        int clicks = 0;
        // The ButtonItem hides its icon, uses a 38-point wrapping text and puts its tip label
        // under its own root at -54.75; one click runs the action once.
        var item = new ButtonItem(parent, "Text", "Tip", () => clicks++);
        Assert.False(item.Element.Icon.activeSelf);
        Assert.Equal("Text", item.TextComponent.text);
        Assert.Equal(new Vector3(0f, 2f, 0f), item.TextComponent.transform.localPosition);
        Assert.Equal(38f, item.TextComponent.fontSize);
        Assert.True(item.TextComponent.enableWordWrapping);
        Assert.Equal("Tip", item.Label.text);
        Assert.Same(item.GameObject.transform, item.Label.transform.parent);
        Assert.Equal(new Vector3(0f, -54.75f, 0f), item.Label.transform.localPosition);
        item.GetButton().onClick.Invoke();
        Assert.Equal(1, clicks);

        // A ListItemView is named after its text; with the extra true argument a second view also
        // adds a child named S(7064) after itself, giving three children in that order.
        var list = StandInGame.Make("List", game.QuickMenu).transform;
        var row = new ListItemView(list, "Row");
        Assert.Equal("Row", row.GameObject.name);
        Assert.Equal("Row", row.TextComponent.text);
        Assert.Equal(1, list.childCount);
        new ListItemView(list, "Mirrored", true);
        Assert.Equal(new[] { "Row", "Mirrored", S(7064) }, new[] { list.GetChild(0).name, list.GetChild(1).name, list.GetChild(2).name });
    }

    [Fact]
    public void PageWidgetAndToolbarButtonOpenTheirPageThenRunTheCallback()
    {
        StandInGame game = TestWorld.Fresh();
        // MenuButtonPage keeps its history in statics, so it is cleared here before any back or
        // open is judged.
        MenuButtonPageTests.ResetHistory();
        var page = new MenuButtonPage("P", pageTitle: "Title");
        var current = new System.Collections.Generic.List<VRC.UI.Elements.UIPage>();
        // Records the current page at the moment each callback runs, which shows whether the page
        // opened before the callback.
        Action record = () => current.Add(game.StateController.GetCurrentPage());

        var widget = new PageWidget(page, "Label") { Callback = record };
        Assert.Equal("Label", widget.TitleText.text);
        // Clicking opens the page first, so the first recorded page is page.UiPage.
        widget.Button.onClick.Invoke();
        // Going back to the root page makes the main page current before the page-less widget is
        // clicked.
        game.StateController.SwitchToRootPage(0, null, false, false);
        // A widget with no page still runs its callback without switching, so the main page is
        // recorded second.
        new PageWidget(null, "No page") { Callback = record }.Button.onClick.Invoke();

        // The toolbar button is parented under the quick menu's S(9084) child and named from the
        // page title plus S(9340); its click again opens the page before recording.
        var toolbar = new ToolbarButton(page, "tip", MenuBinder.IconSprite) { Callback = record };
        Assert.Same(game.QuickMenu.transform.Find(S(9084)), toolbar.Target().transform.parent);
        Assert.Equal("Title" + S(9340), toolbar.Target().name);
        Assert.Same(MenuBinder.IconSprite, toolbar.Icon.sprite);
        Assert.Equal("tip", toolbar.Target().GetComponent<ToolTip>().localizableString.ToString());
        toolbar.Button.onClick.Invoke();
        Assert.Equal(new[] { page.UiPage, game.MainPage, page.UiPage }, current);
    }

    [Fact]
    public void MenuButtonAndTooltipButtonRunOnlyTheirAction()
    {
        StandInGame game = TestWorld.Fresh();
        Transform shortcut = game.QuickMenu.transform.Find("ShortcutMenu");
        string ran = "";
        // This listener sits on the template ActivitiesButton. Since the final result is "af", the
        // clones do not run it.
        shortcut.Find("ActivitiesButton").GetComponent<Button>().onClick.AddListener((Action)(() => ran += "template"));
        // The true flag clones ActivitiesButton and false clones FriendsButton, as the clone names
        // show. Reading them at child indexes 2 and 3 relies on the fresh shortcut menu holding
        // two children before them.
        new MenuButton(game.QuickMenu.transform, "A", () => ran += "a", true, MenuBinder.IconSprite);
        new MenuButton(game.QuickMenu.transform, "F", () => ran += "f", false);
        Transform a = shortcut.GetChild(2), f = shortcut.GetChild(3);
        Assert.Equal(new[] { "A", "F" }, new[] { a.GetComponentInChildren<TextMeshProUGUI>().text, f.GetComponentInChildren<TextMeshProUGUI>().text });
        Assert.Equal(new[] { "ActivitiesButton(Clone)", "FriendsButton(Clone)" }, new[] { a.name, f.name });
        Assert.Same(MenuBinder.IconSprite, a.Find("Icon").GetComponent<Image>().sprite);
        a.GetComponent<Button>().onClick.Invoke();
        f.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("af", ran);

        var menu = new OptionMenu(StandInGame.Make("Parent", game.QuickMenu).transform, "Sel", "tip");
        // SetAnchor must come before CreateButton, which returns the same instance and puts the
        // clone as the first child of the anchor's S(6926) child, without word wrapping. The
        // static Button() then returns that clone's Button.
        var button = new TooltipButton();
        button.SetAnchor(menu.Anchor());
        Assert.Same(button, button.CreateButton("Item", "Hint", () => ran = "item"));
        Transform clone = menu.Anchor().Find(S(6926)).GetChild(0);
        Assert.Equal("Item", clone.name);
        Assert.Equal("Item", button.Caption().text);
        Assert.False(button.Caption().enableWordWrapping);
        Assert.Equal("Hint", clone.GetComponent<ToolTip>().localizableString.ToString());
        Assert.Same(clone.GetComponent<Button>(), TooltipButton.Button());
        TooltipButton.Button().onClick.Invoke();
        Assert.Equal("item", ran);
    }
}
