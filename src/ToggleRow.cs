/*
 * Builds a labelled on/off row. A copy of the header panel under the tab holds the label and a
 * Toggle. A LabelGrid created with the clear flag and empty text supplies the objects the row is
 * attached to. Changes on the Toggle reach OnToggleChanged, which forwards the new value to the
 * handler set with SetOnChanged, if there is one. ApplyChecked is registered separately as an
 * Action<bool> in the constructor and passes a value on through two setter calls.
 */
using System;
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui
{
    internal class ToggleRow : DialogBuilder
    {
        /// <summary>
        /// These backing fields are hidden from the debugger. The accessor pairs below read and
        /// write them without any checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isChecked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private GameObject _rowObject;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LabelGrid _labelGrid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Transform _container;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<bool> _onChanged;

        public bool IsChecked()
        {
            return _isChecked;
        }

        internal void SetChecked(bool value)
        {
            _isChecked = value;
        }

        public GameObject RowObject()
        {
            return _rowObject;
        }

        internal void SetRowObject(GameObject value)
        {
            _rowObject = value;
        }

        public LabelGrid LabelGrid()
        {
            return _labelGrid;
        }

        internal void SetLabelGrid(LabelGrid value)
        {
            _labelGrid = value;
        }

        public Transform Container()
        {
            return _container;
        }

        public void SetContainer(Transform value)
        {
            _container = value;
        }

        public Action<bool> OnChanged()
        {
            return _onChanged;
        }

        public void SetOnChanged(Action<bool> value)
        {
            _onChanged = value;
        }

        /// <summary>
        /// Throws a NullReferenceException before instantiating anything if the same readiness
        /// check used by LabelGrid fails.
        /// </summary>
        public ToggleRow(Transform tab, string text, bool addPadding = true)
        {
            Bootstrap.Invoke(Bootstrap.Instance01);
            Bootstrap.Invoke(Bootstrap.Instance02);
            if (!StateHolder065.Invoke(StateHolder065.Ready))
                throw new NullReferenceException(Strings.Invoke(6432, Strings.Instance01));
            StateHolder022.Invoke(this, UnityEngine.Object.Instantiate(MenuBinder.HeaderPanel, tab), StateHolder022.Item06);
            // The label written here is the text combined with a second string through Holder0032.
            // The plain text is written separately a few steps later.
            Holder0142.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Gamma), Holder0032.Invoke(text, Strings.Invoke(8936, Strings.Instance01), Holder0032.Instance02), Holder0142.Instance01);
            ChildCleaner.Invoke(Holder0092.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Gamma), TransformFactory.Primary), Strings.Invoke(6776, Strings.Instance01), Holder0092.Instance01), null, ChildCleaner.DestroyChildren);
            Holder0122.Invoke(this, Holder0092.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Gamma), TransformFactory.Primary), Strings.Invoke(6776, Strings.Instance01), Holder0092.Instance01), Holder0122.Instance15);
            Holder0382.Invoke(this, Holder0092.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Gamma), TransformFactory.Primary), Strings.Invoke(6740, Strings.Instance01), Holder0092.Instance01).GetComponent<TextMeshProUGUI>(), Holder0382.Instance03);
            SerializerToggle.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), true, SerializerToggle.Tertiary);
            Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), text, Holder0142.Instance05);
            LabelGrid grid;
            // Passing true skips LabelGrid's sidebar panel, so only its footer copy is created.
            // Its grid keeps UpperCenter alignment until SetAnchor is called on it.
            AssignLabelGrid.Invoke(this, grid = new LabelGrid(tab, string.Empty, true, TextAnchor.UpperCenter), AssignLabelGrid.Row);
            StateHolder022.Invoke(this, ObjectFinder.Invoke(grid, ObjectFinder.Delta), StateHolder022.Item01);
            StateHolder022.Invoke(this, ObjectFinder.Invoke(Holder054.Invoke(this, Holder054.Instance), ObjectFinder.Alpha), StateHolder022.Item05);
            AssignOnChanged.Invoke(this, new Action<bool>(ApplyChecked), AssignOnChanged.Row);
            // The Toggle is looked up under the header copy using a string key through Holder0092.
            Toggle toggle = Holder0092.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Gamma), TransformFactory.Primary), Strings.Invoke(8986, Strings.Instance01), Holder0092.Instance01).GetComponent<Toggle>();
            SerializerToggle.Invoke(toggle, addPadding, SerializerToggle.Omega);
            // OnToggleChanged looks the handler up again on every change instead of capturing it
            // here. A handler set later with SetOnChanged therefore still receives the values.
            toggle.onValueChanged.AddListener(new Action<bool>(OnToggleChanged));
        }

        /// <summary>
        /// Passes the new state both to the child of the Holder054 object that ObjectFinder.Delta
        /// returns and to this row through Holder095.
        /// </summary>
        private void ApplyChecked(bool value)
        {
            SerializerToggle.Invoke(ObjectFinder.Invoke(Holder054.Invoke(this, Holder054.Instance), ObjectFinder.Delta), value, SerializerToggle.Alpha);
            Holder095.Invoke(this, value, Holder095.Alpha);
        }

        /// <summary>
        /// The handler is fetched on every change. When none is set, the new value is simply
        /// dropped and nothing else happens.
        /// </summary>
        private void OnToggleChanged(bool value)
        {
            Action<bool> handler = OnChangedOf.Invoke(this, OnChangedOf.Row);
            if (handler != null)
                handler.Invoke(value);
        }
    }
}
