/*
 * Holds state for one page: a title, a close action, a UIPage and a container transform, each
 * reached through a getter and setter pair. SetOnClose is the only public setter.
 */
using System;
using UnityEngine;

#nullable disable
namespace App.Ui
{
  internal class PageHost : TooltipController
  {
    private string title;
    private Action onClose;
    private VRC.UI.Elements.UIPage page;
    private Transform container;

    public string Title() => this.title;

    internal void SetTitle(string value) => this.title = value;

    public Action OnClose() => this.onClose;

    public void SetOnClose(Action action) => this.onClose = action;

    public VRC.UI.Elements.UIPage Page() => this.page;

    internal void SetPage(VRC.UI.Elements.UIPage uiPage) => this.page = uiPage;

    public Transform Container() => this.container;

    internal void SetContainer(Transform transform) => this.container = transform;

    public static implicit operator Transform(PageHost page) => page?.Container();

    /// <summary>
    /// The constructor sets nothing, so all four fields stay null until their setters are called.
    /// </summary>
    public PageHost()
    {
    }
  }
}
