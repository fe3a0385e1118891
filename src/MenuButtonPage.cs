/*
 * Builds a custom menu page by cloning an existing page object held by MenuBinder, stripping and
 * rewiring the clone, and registering its UIPage with the menu state controller so it can be
 * switched to like a built-in root page. RefreshPages shows the page and records where the user
 * came from. It either pushes the previously active MenuButtonPage onto a shared static stack or
 * remembers the controller's current page name. OnBackButtonClicked later uses that record in a
 * fixed priority order. The stack, active page and previous name are static, so all instances
 * share one navigation history. The extra button under buttonRoot can be rewired, retitled,
 * re-iconed or duplicated after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VRC.Localization;
using VRC.UI.Core.Styles;
using VRC.UI.Elements;
using Object = UnityEngine.Object;

namespace App.Ui
{
    internal class MenuButtonPage : PageHost
    {
        private bool isShown;

        /// <summary>
        /// Set only at the end of RefreshPages, where, while its page is still shown, it tells that
        /// the user arrived from another MenuButtonPage.
        /// </summary>
        private static MenuButtonPage activePage;

        private static MenuButtonPage lastPage;

        /// <summary>
        /// Navigation history shared by every instance: RefreshPages pushes onto it, a non-root
        /// back click pops from it, and a root back click clears it.
        /// </summary>
        private static Stack<MenuButtonPage> pageStack = new Stack<MenuButtonPage>();

        /// <summary>
        /// Name of a page that is not a MenuButtonPage, used by the back button only when pageStack
        /// is empty; it is cleared whenever a custom page is pushed, so the two records never both
        /// apply.
        /// </summary>
        private static string previousPageName;

        /// <summary>
        /// Invoked at the end of every back-button click, whichever branch ran, including when no
        /// branch matched.
        /// </summary>
        public Action OnActivate;

        public TextMeshProUGUI Label;

        public RectMask2D ContentMask;

        private GameObject backButton;

        /// <summary>
        /// Template for the extra button; ConfigureButton clones it, so the clone starts with
        /// whatever state this object has at that moment.
        /// </summary>
        internal GameObject buttonRoot;

        public bool IsRoot { get => GetIsShown(); private set => SetIsShown(value); }

        public UIPage UiPage { get => Page(); set => SetPage(value); }

        public new Transform Container { get => base.Container(); set => SetContainer(value); }

        public new string Title => base.Title();

        public Action OnOpen { get => OnClose(); set => SetOnClose(value); }

        public void Open() => RefreshPages();

        public bool GetIsShown()
        {
            return isShown;
        }

        public void SetIsShown(bool a)
        {
            isShown = a;
        }

        public static MenuButtonPage GetActivePage()
        {
            return activePage;
        }

        private static void SetActivePage(MenuButtonPage page)
        {
            activePage = page;
        }

        public static MenuButtonPage GetLastPage()
        {
            return lastPage;
        }

        private static void SetLastPage(MenuButtonPage page)
        {
            lastPage = page;
        }

        public MenuButtonPage(string name, bool isRoot = false, bool showBackButton = true, bool showExtraButton = false, Action extraButtonAction = null, string pageTitle = "", Sprite maincategorySprite = null, bool removeBackground = false)
        {
            // Throws when MenuBinder is not ready, but returns with nothing built when
            // DescriptionLabel is null.
            if (!MenuBinder.IsReady)
                throw new Exception();

            if (MenuBinder.DescriptionLabel == null)
                return;

            // The Guid suffix makes the name unique even when two pages share a display name; the
            // same string is the dictionary key below and the value RefreshPages searches for.
            Name = $"{Strings.Get(5206)}{name}{Strings.Get(5220)}{Guid.NewGuid()}";
            IsRoot = isRoot;
            SetTitle(pageTitle);

            try
            {
                var templatePage = Object.Instantiate(MenuBinder.DescriptionLabel, MenuBinder.DescriptionLabel.transform.parent);
                templatePage.name = Name;
                templatePage.transform.SetSiblingIndex(9);
                // The clone starts hidden; RefreshPages activates it.
                templatePage.gameObject.SetActive(false);

                Object.DestroyImmediate(MenuCache.GetOrAddComponent<MonoBehaviour1PublicBuExTaBuToEnIcBuEnGaUnique>(templatePage));
                UiPage = templatePage.gameObject.AddComponent<UIPage>();
                // Both the controller lookups in RefreshPages and OnBackButtonClicked compare
                // pages by this string field.
                UiPage.field_Public_String_0 = Name;

                UiPage.field_Public_Boolean_0 = true;

                var pageFactory = MenuBinder.StateController.field_Private_IUIPageFactory_0.Cast<UIPageFactory>();
                if (pageFactory != null)
                {
                    var registeredPages = pageFactory.field_Private_Dictionary_2_String_IUIPage_0;
                    if (registeredPages != null)
                        registeredPages.Add(Name, UiPage?.TryCast<IUIPage>());
                }

                var pageListFactory = MenuBinder.StateController.field_Private_IUIPageFactory_0.Cast<UIPageFactory>();
                if (pageListFactory != null)
                    pageListFactory.field_Private_List_1_IUIPage_0.Add(UiPage.TryCast<IUIPage>());

                // The root page array is rebuilt with this page appended, so the index
                // RefreshPages finds is valid for SwitchToRootPage.
                var rootPages = MenuBinder.StateController.field_Public_ArrayOf_UIPage_0.ToList();
                rootPages.Add(UiPage);
                MenuBinder.StateController.field_Public_ArrayOf_UIPage_0 = rootPages.ToArray();

                Container = templatePage.transform.Find(Strings.Get(5226));
                Container.GetComponent<HorizontalOrVerticalLayoutGroup>().enabled = true;
                // Empties the content container so the page does not keep the template's entries.
                Container.DestroyChildren(null);

                Label = templatePage.Find(Strings.Get(5308)).GetComponent<TextMeshProUGUI>();
                Label.fontSizeMax = 54.7f;
                Label.text = name;
                Label.enableAutoSizing = true;

                backButton = templatePage.transform.GetChild(0).Find(Strings.Get(5396)).gameObject;
                backButton.SetActive(showBackButton);

                var button = backButton.GetComponentInChildren<Button>();
                // A fresh click event drops any listeners copied from the template, so only
                // OnBackButtonClicked runs.
                button.onClick = new Button.ButtonClickedEvent();
                button.onClick.AddListener(new Action(OnBackButtonClicked));

                buttonRoot = templatePage.transform.GetChild(0).Find(Strings.Get(5458)).gameObject;
                buttonRoot.SetActive(showExtraButton);

                // The extra button is reset the same way; with a null action it stays without
                // listeners.
                buttonRoot.GetComponentInChildren<Button>().onClick = new Button.ButtonClickedEvent();
                if (extraButtonAction != null)
                    buttonRoot.GetComponentInChildren<Button>().onClick.AddListener(extraButtonAction);

                if (maincategorySprite != null)
                {
                    var iconTransform = buttonRoot.transform.Find(Strings.Get(5194));
                    iconTransform.GetComponentInChildren<Image>().sprite = maincategorySprite;

                    // removeBackground only takes effect when a sprite was given.
                    if (removeBackground)
                    {
                        iconTransform.GetComponentInChildren<Image>().color = Color.clear;
                        iconTransform.GetComponentInChildren<StyleElement>(true).enabled = false;
                    }
                }

                ContentMask = MenuCache.GetOrAddComponentOnObject<VRCRectMask2D>(Container.parent.gameObject);
                ContentMask.enabled = true;
                MenuCache.GetOrAddComponent<VRCScrollRect>(templatePage.transform.Find(Strings.Get(5532))).enabled = true;
                MenuCache.GetOrAddComponent<ScrollRect>(templatePage.transform.Find(Strings.Get(5532))).verticalScrollbar = MenuCache.GetOrAddComponent<Scrollbar>(templatePage.transform.Find(Strings.Get(5556)));
                MenuCache.GetOrAddComponent<ScrollRect>(templatePage.transform.Find(Strings.Get(5532))).verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHide;

                // The predicate is false only for the two children named by those strings, so
                // everything else is passed for removal.
                templatePage.DestroyChildren(child => child.name != Strings.Get(5532) && child.name != Strings.Get(676976));

                templatePage.transform.Find(Strings.Get(5600)).GetComponent<VRCRectMask2D>().enabled = true;
                templatePage.transform.Find(Strings.Get(5532)).GetComponent<VRCScrollRect>().enabled = true;

                UiPage.GetComponent<Canvas>().enabled = true;
                UiPage.GetComponent<CanvasGroup>().enabled = true;
                UiPage.GetComponent<UIPage>().enabled = true;
                UiPage.GetComponent<GraphicRaycaster>().enabled = true;
            }
            catch (Exception)
            {
            }
        }

        public void ConfigureButton(Action a, string tooltip, Sprite icon)
        {
            // Each clone is moved to sibling index 0; calling this for A and then B leaves the
            // order B, A, then the earlier siblings.
            var clonedButton = Object.Instantiate(buttonRoot, buttonRoot.transform.parent);
            clonedButton.transform.SetSiblingIndex(0);
            clonedButton.SetActive(true);
            // The clone's copied listeners are replaced so only the given action runs.
            clonedButton.GetComponentInChildren<Button>().onClick = new Button.ButtonClickedEvent();
            clonedButton.GetComponentInChildren<Button>().onClick.AddListener(a);
            clonedButton.GetComponent<ToolTip>().localizableString = LocalizableStringExtensions.Localize(tooltip, null, null, null);
            clonedButton.GetComponentInChildren<Image>().overrideSprite = icon;
            clonedButton.GetComponentInChildren<Image>().sprite = icon;
        }

        public void RefreshPages()
        {
            var controller = MenuBinder.StateController;
            var rootPages = controller.field_Public_ArrayOf_UIPage_0;
            UiPage.gameObject.SetActive(true);

            // Defaults to index 0 when no page matches; if several match, the last one wins.
            int pageIndex = 0;
            for (int i = 0; i < rootPages.Count; i++)
            {
                if (rootPages[i].field_Public_String_0 == UiPage.field_Public_String_0)
                    pageIndex = i;
            }

            // Coming from another custom page that is still shown pushes it and clears
            // previousPageName. Otherwise the controller's current page name is recorded unless it
            // is this page. Example: opening X from a built-in page stores that page's name;
            // opening Y from X pushes X, so Y's back button reopens X.
            MenuButtonPage currentActivePage = GetActivePage();
            if (currentActivePage != null && currentActivePage != this && controller.GetCurrentPage() == currentActivePage.UiPage)
            {
                pageStack.Push(currentActivePage);
                previousPageName = null;
            }
            else
            {
                var currentPage = controller.GetCurrentPage();
                if (currentPage != null && currentPage.Name != UiPage.field_Public_String_0)
                    previousPageName = currentPage.Name;
            }

            // The switch happens after the history is recorded, while GetCurrentPage still reports
            // the page being left.
            controller.SwitchToRootPage(pageIndex, null, true, false);

            // OnOpen runs before this page becomes the active page, so handlers still see the
            // previous one through GetActivePage.
            OnOpen?.Invoke();
            SetActivePage(this);
        }

        public GameObject GetContentRoot()
        {
            return Container.gameObject;
        }

        public void SetLabelText(string a)
        {
            Label.text = a;
        }

        public void ClosePage()
        {
            UiPage.Close();
        }

        public void SetButtonActive(bool a)
        {
            buttonRoot?.SetActive(a);
        }

        public void BindButtonClick(Action a)
        {
            if (buttonRoot != null && buttonRoot.GetComponentInChildren<Button>() != null)
            {
                buttonRoot.GetComponentInChildren<Button>().onClick = new Button.ButtonClickedEvent();
                buttonRoot.GetComponentInChildren<Button>().onClick.AddListener(a);
            }
        }

        public void SetTooltipText(string a)
        {
            if (buttonRoot != null && buttonRoot.GetComponentInChildren<ToolTip>() != null)
            {
                buttonRoot.GetComponentInChildren<ToolTip>().localizableString = LocalizableStringExtensions.Localize(a, null, null, null);
            }
        }

        public void SetButtonImage(Sprite a)
        {
            if (buttonRoot != null && buttonRoot.GetComponentInChildren<Image>() != null)
            {
                buttonRoot.GetComponentInChildren<Image>().overrideSprite = a;
                buttonRoot.GetComponentInChildren<Image>().sprite = a;
            }
        }

        /// <summary>
        /// Priority: a root page goes to the main page; otherwise the stacked page, then the
        /// remembered page name, and last of all this page is closed.
        /// </summary>
        private void OnBackButtonClicked()
        {
            var controller = MenuBinder.StateController;

            if (IsRoot)
            {
                // A root page discards all history before returning to the main page.
                pageStack.Clear();
                previousPageName = null;

                var rootPages = controller.field_Public_ArrayOf_UIPage_0;
                int mainPageIndex = 0;
                for (int i = 0; i < rootPages.Count; i++)
                {
                    if (rootPages[i].field_Public_String_0 == Strings.Get(5642))
                        mainPageIndex = i;
                }

                // When no page matches the main page name, mainPageIndex stays 0 and the first
                // root page is shown.
                controller.SwitchToRootPage(mainPageIndex, null, false, false);
            }
            else if (pageStack.Count > 0)
            {
                // Popping removes the entry, so repeated back clicks walk the stack down one page
                // at a time.
                MenuButtonPage previousPage = pageStack.Pop();
                previousPage.Open();
                // Open records the page being left as where the user came from; going back drops that record.
                if (pageStack.Count > 0 && pageStack.Peek() == this) pageStack.Pop();
            }
            else if (!string.IsNullOrEmpty(previousPageName))
            {
                var rootPages = controller.field_Public_ArrayOf_UIPage_0;
                int previousIndex = -1;
                for (int i = 0; i < rootPages.Count; i++)
                {
                    if (rootPages[i].field_Public_String_0 == previousPageName)
                        previousIndex = i;
                }

                // If the remembered page is no longer in the root array, previousIndex stays -1
                // and nothing is switched.
                if (previousIndex >= 0)
                    controller.SwitchToRootPage(previousIndex, null, false, false);
            }
            else if (UiPage is not null)
            {
                // Reached only when there is no history at all.
                UiPage.Close();
            }

            OnActivate?.Invoke();
        }
    }
}
