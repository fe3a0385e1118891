/*
 * Proxies for the widgets' own members: the getters and setters that their constructors fill
 * through these calls, the readiness checks, the click and change handlers, and the helpers that
 * empty a container and run a handler safely.
 */
using System;
using System.Reflection.Emit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VRC.Localization;

namespace App.Ui
{
    internal class Holder048 : Proxy
    {
        public static Func<object, Image> Default = v => ((ToggleView)v).BackgroundImage;
        public static Func<object, Image> Secondary = v => ((ToggleView)v).BackgroundImage;
        public static Func<object, Image> Primary = v => ((ToggleView)v).HighlightImage;
        public static Func<object, Image> Tertiary = v => ((ToggleView)v).HighlightImage;
        public static Func<object, Image> Shared = v => ((MenuItemView)v).GetIcon();
        public static Func<object, Image> Alpha = v => ((MenuItemView)v).GetIcon();
        public static Func<object, Image> ToolbarIcon = b => ((ToolbarButton)b).Icon;
    }

    internal class Holder094 : Proxy
    {
        public static Action<object, Image> Shared = (o, img) => ((MenuItemView)o).SetIcon(img);
        public static Action<object, Image> Secondary = (o, img) =>
        {
            if (o is ToolbarButton button)
                button.Icon = img;
            else
                ((ToggleView)o).BackgroundImage = img;
        };
        public static Action<object, Image> Primary = (o, img) => ((ToggleView)o).HighlightImage = img;
    }

    internal class Holder010 : Proxy
    {
        public static Action<ToggleView, Action<bool, ToggleRow2>> Instance = (v, h) => v.ValueChangedHandler = h;
    }

    internal class HandlerOf : Proxy
    {
        public static Func<object, Action<bool, ToggleRow2>> View = o => ((ToggleView)o).ValueChangedHandler;
    }

    internal class Delegates : Proxy
    {
        public static Func<Delegate, Delegate, Delegate> Combine = Delegate.Combine;
    }

    internal class Holder0862 : Proxy
    {
        public static Func<object, Toggle> Instance01 = o => ((ToggleView)o).Toggle;
    }

    internal class AssignToggle : Proxy
    {
        public static Action<object, Toggle> View = (o, t) => ((ToggleView)o).Toggle = t;
    }

    internal class Holder0382 : Proxy
    {
        public static Action<object, TextMeshProUGUI> Instance03 = (w, t) => ((TooltipController)w).SetCaption(t);
        public static Action<object, TextMeshProUGUI> OptionCaption = (w, t) => ((OptionMenu)w).Caption = t;
        public static Action<object, TextMeshProUGUI> Instance = (w, t) => ((SliderWidget)w).SetLabel(t);
    }

    internal class InstanceHolder05 : Proxy
    {
        public static Func<object, TextMeshProUGUI> First = o => ((TooltipController)o).Caption();
        public static Func<object, TextMeshProUGUI> Third = o => ((TooltipController)o).Caption();
        public static Func<object, TextMeshProUGUI> Second = o => ((SliderWidget)o).Label();
        public static Func<object, TextMeshProUGUI> OptionCaption = o => ((OptionMenu)o).Caption;
    }

    internal class StateHolder022 : Proxy
    {
        public static Action<object, GameObject> Item01 = (o, g) => ((TooltipController)o).SetTarget(g);
        public static Action<object, GameObject> Item03 = (o, g) => ((SliderWidget)o).SetRootObject(g);
        public static Action<object, GameObject> Item04 = (o, g) => ((DialogBuilder)o).Container = g;
        public static Action<object, GameObject> Item05 = (o, g) => ((DialogBuilder)o).Content = g;
        public static Action<object, GameObject> Item06 = (o, g) => ((ToggleRow)o).SetRowObject(g);
    }

    internal class StateHolder013 : Proxy
    {
        public static Action<object, TileCard> First = (d, t) => ((ConfirmDialog)d).SetOkButton(t);
        public static Action<object, TileCard> Second = (d, t) => ((ConfirmDialog)d).SetCancelButton(t);
        public static Action<object, TileCard> Third = (d, t) => ((ChoiceDialog)d).SetTitle(t);
        public static Action<object, TileCard> Fourth = (d, t) => ((ChoiceDialog)d).SetConfirm(t);
        public static Action<object, TileCard> Fifth = (d, t) => ((ChoiceDialog)d).SetCancel(t);
    }

    internal class Holder0242 : Proxy
    {
        public static Action<object, ToggleRow2> Instance01 = (d, r) => ((ToggleDialog)d).SetPrimaryToggle(r);
        public static Action<object, ToggleRow2> Instance02 = (d, r) => ((ToggleDialog)d).SetSecondaryToggle(r);
    }

    internal class Holder066 : Proxy
    {
        public static Func<object, TileCard> Instance = o => ((ChoiceDialog)o).Title();
    }

    internal class Holder026 : Proxy
    {
        public static Func<object, Transform> Instance = d => ((ChoiceDialog)d).RootTransform();
    }

    internal class HalfPlacement : Proxy
    {
        public static Action<object, MenuItemView.HalfType, bool> View = (v, h, s) => ((MenuItemView)v).PlaceHalf(h, s);
    }

    internal class StateHolder051 : Proxy
    {
        public static Func<object, string, string> First = (o, s) => ((TooltipController)o).BuildTooltipText(s);

        /// <summary>TooltipController's own BuildTooltipText, called without the override, as a base call is.</summary>
        public static Func<object, string, string> Second = BaseCall();

        private static Func<object, string, string> BaseCall()
        {
            var method = new DynamicMethod(nameof(TooltipController.BuildTooltipText), typeof(string), new[] { typeof(object), typeof(string) }, typeof(TooltipController).Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, typeof(TooltipController));
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(TooltipController).GetMethod(nameof(TooltipController.BuildTooltipText)));
            il.Emit(OpCodes.Ret);
            return (Func<object, string, string>)method.CreateDelegate(typeof(Func<object, string, string>));
        }
    }

    internal class DefaultSprites : Proxy
    {
        public static Func<object, bool, Sprite, Sprite, ValueTuple<Sprite, Sprite>> View = (v, a, on, off) => ((ToggleView)v).SetDefaultSprites(a, on, off);
    }

    internal class StateHolder007 : Proxy
    {
        public static Action<object, Action<TileCard>> Current = (v, h) => ((MenuItemView)v).BindOnClick(h);
    }

    internal class StateHolder132 : Proxy
    {
        public static Action<object, Action> First = (v, a) => ((MenuItemView)v).SetClicked(a);
        public static Action<object, Action> MenuItem = (i, a) => ((OptionMenu.MenuItem)i).Callback = a;
    }

    internal class ClickActionOf : Proxy
    {
        public static Func<object, Action> View = o => ((MenuItemView)o).GetClicked();
        public static Func<object, Action> MenuItem = o => ((OptionMenu.MenuItem)o).Callback;
    }

    internal class StateHolder111 : Proxy
    {
        public static Func<object, Button> Second = v => ((MenuItemView)v).GetTargetButton();
        public static Func<object, Button> Toolbar = b => ((ToolbarButton)b).Button;
    }

    internal class Holder1142 : Proxy
    {
        public static Action<object, Button> Instance02 = (o, b) => ((MenuItemView)o).SetTargetButton(b);
        public static Action<object, Button> Instance04 = (o, b) => ((ToolbarButton)o).Button = b;
    }

    internal class SelectOption : Proxy
    {
        public static Action<object, int> Index = (o, i) => ((OptionMenu)o).Select(i);
    }

    internal class AssignTip : Proxy
    {
        public static Action<object, ToolTip> Primary = (o, t) => ((OptionMenu)o).PrimaryTip = t;
        public static Action<object, ToolTip> Secondary = (o, t) => ((OptionMenu)o).SecondaryTip = t;
    }

    internal class Holder087 : Proxy
    {
        public static Action<ToolTip, LocalizableString> Instance = (t, s) => t.localizableString = s;
    }

    internal class LocalizationHelper : Proxy
    {
        public static Func<string, Il2CppSystem.Object, Il2CppSystem.Object, Il2CppSystem.Object, LocalizableString> Localize = LocalizableStringExtensions.Localize;
    }

    internal class StateHolder085 : Proxy
    {
        public static Action<object, RectMask2D> Current = (o, m) => ((DialogBuilder)o).ContentMask = m;
    }

    internal class AssignLabelGrid : Proxy
    {
        public static Action<object, LabelGrid> Row = (o, g) => ((ToggleRow)o).SetLabelGrid(g);
    }

    internal class Holder054 : Proxy
    {
        public static Func<object, LabelGrid> Instance = o => ((ToggleRow)o).LabelGrid();
    }

    internal class OnChangedOf : Proxy
    {
        public static Func<object, Action<bool>> Row = o => ((ToggleRow)o).OnChanged();
    }

    internal class AssignOnChanged : Proxy
    {
        public static Action<object, Action<bool>> Row = (r, a) => ((ToggleRow)r).SetOnChanged(a);
    }

    internal class StateHolder014 : Proxy
    {
        public static Func<object, SnapSliderExtendedCallbacks> First = w => ((SliderWidget)w).SliderCallbacks();
    }

    internal class AssignSliderCallbacks : Proxy
    {
        public static Action<object, SnapSliderExtendedCallbacks> Widget = (w, c) => ((SliderWidget)w).SetSliderCallbacks(c);
    }

    internal class AddSliderButton : Proxy
    {
        public static Func<object, Action<SliderWidget>, string, Sprite, SliderWidget> Widget = (w, cb, tip, icon) => ((SliderWidget)w).Button(cb, tip, icon);
    }

    internal class AssignTooltipButton : Proxy
    {
        public static Action<Button> Button = TooltipButton.SetButton;
    }

    internal class StateHolder039 : Proxy
    {
        public static Func<Button> Current = TooltipButton.Button;
    }

    internal class AssignTargetPage : Proxy
    {
        public static Action<object, MenuButtonPage> Toolbar = (a, p) => ((ToolbarButton)a).SetTarget(p);
    }

    internal class TargetPageOf : Proxy
    {
        public static Func<object, MenuButtonPage> Toolbar = o => ((ToolbarButton)o).GetTarget();
    }

    internal class SafeCall : Proxy
    {
        public static Action<Action, string> Plain = ActionHelper.SafeInvoke;
        public static Action<bool, Action<bool>, string> WithValue = ActionHelper.SafeInvoke;
    }

    internal class StateHolder065 : Proxy
    {
        public static Func<bool> Ready = () => MenuBinder.IsReady;
        public static Func<bool> Instance01 = () => MenuBinder.IsReady;
        public static Func<bool> Instance = () => MenuBinder.IsInitialized;
        public static Func<bool> Second = OverlayController.isAllowed;
    }

    internal class ChildCleaner : Proxy
    {
        public static Action<Transform, Func<Transform, bool>> DestroyChildren = MenuCache.DestroyChildren;
    }
}
