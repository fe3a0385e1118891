/*
 * Clones a template transform found under MenuBinder.ScrollView into a container reached from this
 * item. It then sets the clone's label and tooltip, replaces the click event and attaches the
 * given action. Because the method returns this, calls can be chained.
 */
using System;
using UnityEngine;

#nullable disable
namespace App.Ui
{
  internal class TooltipButton : MenuItemView
  {
    /// <summary>
    /// Being static, this field is shared by every TooltipButton; only the private SetButton writes
    /// it.
    /// </summary>
    private static UnityEngine.UI.Button button;

    public TooltipButton CreateButton(string text, string tooltip, Action onClick)
    {
      Transform transform = UnityEngine.Object.Instantiate<Transform>(Holder0092.Invoke(TransformFactory.Invoke(MenuBinder.ScrollView, TransformFactory.Primary), Strings.Invoke(7004, Strings.Instance01), Holder0092.Instance01), Holder0092.Invoke(TransformFactory.Invoke(this, TransformFactory.Zeta), Strings.Invoke(6926, Strings.Instance01), Holder0092.Instance01));
      Holder0142.Invoke(transform, text, Holder0142.Instance01);
      Holder0382.Invoke(this, Holder0092.Invoke(transform, Strings.Invoke(6590, Strings.Instance01), Holder0092.Instance01).GetComponent<TMPro.TextMeshProUGUI>(), Holder0382.Instance03);
      Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), text, Holder0142.Instance05);
      SerializerToggle.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), true, SerializerToggle.Tertiary);
      SerializerToggle.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), false, SerializerToggle.Kappa);
      Holder087.Invoke(transform.GetComponent<ToolTip>(), LocalizationHelper.Invoke(tooltip, null, null, null, LocalizationHelper.Localize), Holder087.Instance);
      AssignTooltipButton.Invoke(transform.GetComponent<UnityEngine.UI.Button>(), AssignTooltipButton.Button);
      // Assigning a new ButtonClickedEvent drops the listeners that were already on that event, so
      // the wrapped onClick added next is the only one attached.
      StateHolder039.Invoke(StateHolder039.Current).onClick = new UnityEngine.UI.Button.ButtonClickedEvent();
      Holder0252.Invoke(StateHolder039.Invoke(StateHolder039.Current).onClick, Holder118.Invoke(onClick, Holder118.Instance01), Holder0252.Instance01);
      SerializerToggle.Invoke(ObjectFinder.Invoke(transform, ObjectFinder.Shared), true, SerializerToggle.Alpha);
      // Returns this item rather than a new object.
      return this;
    }

    public static UnityEngine.UI.Button Button() => TooltipButton.button;

    internal static void SetButton(UnityEngine.UI.Button value) => TooltipButton.button = value;
  }
}
