/*
 * Attaches an extra line of text under each player's existing nameplate and keeps that line
 * refreshed. OnPlayerJoin builds a Nameplate, which clones a child of the player's nameplate into
 * a uniquely named container shifted upward. The Nameplate is kept in a shared static list only
 * when that clone was made. Repeated PruneInstances calls run RefreshLabel on every entry, which
 * rebuilds the text on a throttled, randomized cadence and reports players that are gone so they
 * can be dropped. NameLabel and IconBadge clone template children of the anchor into the container
 * to show text, or a sprite with an optional second sprite.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VRC;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace App.Ui;

internal static class PlayerExtensions
{
    /// <summary>
    /// Uses a direct cast, so an argument that is not a Player throws InvalidCastException; the
    /// result is not registered in Instances, so PruneInstances never refreshes it.
    /// </summary>
    public static Nameplate ToNameplate(this object player) => new Nameplate((Player)player);

    internal class Nameplate
    {
        /// <summary>
        /// Shared registry of decorated nameplates: OnPlayerJoin is the only place that adds, and
        /// PruneInstances is the only place that removes.
        /// </summary>
        private static readonly List<Nameplate> Instances = new();
        /// <summary>
        /// Counts the containers this nameplate created, which sets the height of the next one.
        /// </summary>
        private int _count;

        private Player _player;
        private Transform _anchor;
        private Transform _target;
        private GameObject _container;
        private bool _isVisible;
        private NameLabel _label;
        /// <summary>
        /// Toggled on every RefreshLabel call so that only every second call reaches the tick
        /// logic.
        /// </summary>
        private bool _flip;
        /// <summary>
        /// Counts working passes since the last rebuild; it never exceeds 44, so the byte cannot
        /// overflow.
        /// </summary>
        private byte _ticks;

        public Player GetPlayer() => _player;

        public Transform GetAnchor() => _anchor;

        internal void SetAnchor(Transform anchor) => _anchor = anchor;

        public Transform GetTarget() => _target;

        internal void SetTarget(Transform target) => _target = target;

        public GameObject GetContainer() => _container;

        internal void SetContainer(GameObject container) => _container = container;

        public bool GetIsVisible() => _isVisible;

        public static void OnPlayerJoin(object player)
        {
            // Casting to UnityEngine.Object uses Unity's overloaded equality, so destroyed players
            // count as null too; players whose VrcPlayerOf result is null are skipped because
            // the constructor depends on that value.
            if ((Object)player == null || VrcPlayerOf.Invoke(player, VrcPlayerOf.Player) == null)
                return;

            var nameplate = new Nameplate((Player)player);

            // False here means the constructor found the existing child and returned early, so the
            // same nameplate is not registered twice.
            if (nameplate.GetIsVisible())
                Instances.Add(nameplate);
        }

        public Nameplate(Player player)
        {
            _player = player;

            var playerNameplate = NameplateOf.Invoke(VrcPlayerOf.Invoke(player, VrcPlayerOf.Player), NameplateOf.VrcPlayer);
            var nameplateObject = playerNameplate.gameObject;

            // Already decorated: nothing to add.
            if (nameplateObject.transform.Find(Strings.Invoke(676504, Strings.Instance01)) != null)
            {
                _isVisible = false;
                return;
            }

            VrcPlayerOf.Invoke(player, VrcPlayerOf.Player);

            var anchor = playerNameplate.transform;
            SetAnchor(anchor);

            // Clones one child of the anchor and parents the clone under another child; if either
            // Find returns null, this line throws NullReferenceException.
            var container = Object.Instantiate(
                anchor.Find(Strings.Invoke(676536, Strings.Instance01)).gameObject,
                playerNameplate.transform.Find(Strings.Invoke(676580, Strings.Instance01)));
            SetContainer(container);

            var target = container.transform;
            SetTarget(target);

            // The Guid suffix gives every container a distinct name even when several are created
            // for the same nameplate.
            target.name = $"{Strings.Invoke(676600, Strings.Instance01)}{Guid.NewGuid()}";
            ChildCleaner.Invoke(GetTarget(), null, ChildCleaner.DestroyChildren);

            // Only the first container of this nameplate has these three children zeroed through
            // TransformSetter with Item01.
            if (_count == 0)
            {
                TransformSetter.Invoke(TransformFactory.Invoke(GetTarget(), TransformFactory.Default).Find(Strings.Invoke(676628, Strings.Instance01)), new Vector3(0f, 0f, 0f), TransformSetter.Item01);
                TransformSetter.Invoke(TransformFactory.Invoke(GetTarget(), TransformFactory.Default).Find(Strings.Invoke(676666, Strings.Instance01)), new Vector3(0f, 0f, 0f), TransformSetter.Item01);
                TransformSetter.Invoke(TransformFactory.Invoke(GetTarget(), TransformFactory.Default).Find(Strings.Invoke(676722, Strings.Instance01)), new Vector3(0f, 0f, 0f), TransformSetter.Item01);
            }

            _count = _count + 1;

            // Worked example: the first container gives 87 + (1 - 2) * 30 = 57.
            var offset = 87f + (_count - 2) * 30f;
            TransformSetter.Invoke(GetTarget(), new Vector3(0f, offset, 0f), TransformSetter.Item02);

            GetContainer().SetActive(true);
            _isVisible = true;
        }

        public bool RefreshLabel()
        {
            // Returns false only when the player or its resolved instance is gone, which is the
            // signal PruneInstances uses to remove the entry.
            if (GetPlayer() == null || VrcPlayerOf.Invoke(GetPlayer(), VrcPlayerOf.Player) == null)
                return false;

            // Only every other call does any work.
            _flip = !_flip;
            // Skipped calls still return true, so the entry stays registered.
            if (_flip)
                return true;

            // These three lookups run before the tick check and may each be null; the expressions
            // below guard each one with "is not null".
            var user = ApiUserOf.Invoke(GetPlayer(), ApiUserOf.Player);
            var vrcPlayer = VrcPlayerOf.Invoke(GetPlayer(), VrcPlayerOf.Player);
            var playerApi = ComponentTarget.Invoke(GetPlayer(), ComponentTarget.PlayerApi);

            // Random.Range with ints excludes the upper bound, so each pass draws a fresh
            // threshold from 15 to 44; a rebuild therefore happens after 16 to 45 working passes,
            // which is 32 to 90 calls.
            if (_ticks < 30 + Random.Range(-15, 15))
            {
                _ticks++;
                return true;
            }

            _ticks = 0;

            var stats = HtmlColor.Invoke(RankColorOf.Invoke(GetPlayer(), RankColorOf.Player), HtmlColor.Rgb);

            // A null user or a false KeyInputs check falls through to the second string.
            var platform = user is not null && KeyInputs.Invoke(user, KeyInputs.OnMobile)
                ? Strings.Invoke(676810, Strings.Instance01)
                : Strings.Invoke(676746, Strings.Instance01);

            // Combines a base string chosen by the FlagOf.Friend check with an optional
            // suffix from the FlagOf.Master check; a missing user or playerApi always selects the base
            // string without the suffix.
            var rank = (user is not null && FlagOf.Invoke(user, FlagOf.Friend)
                           ? Strings.Invoke(676886, Strings.Instance01)
                           : Strings.Invoke(676876, Strings.Instance01))
                       + (playerApi is not null && FlagOf.Invoke(playerApi, FlagOf.Master)
                           ? Strings.Invoke(676904, Strings.Instance01)
                           : "");

            var marker = vrcPlayer is not null && IsInVr.Invoke(vrcPlayer, IsInVr.VrcPlayer)
                ? Strings.Invoke(676930, Strings.Instance01)
                : "";

            // Wraps the stats value, the marker and the rank between three fixed strings.
            var details = $"{Strings.Invoke(5912, Strings.Instance01)}{stats}{Strings.Invoke(5930, Strings.Instance01)}{marker}{rank}{Strings.Invoke(5936, Strings.Instance01)}";

            // The same separator string appears between the platform, the PingOf value and the
            // details block.
            var text = $"{Strings.Invoke(9366, Strings.Instance01)}{platform}{Strings.Invoke(676942, Strings.Instance01)}{PingOf.Invoke(GetPlayer(), PingOf.Player)}{Strings.Invoke(676942, Strings.Instance01)}{details}{Strings.Invoke(676924, Strings.Instance01)}";

            // The first rebuild creates the label inside this nameplate's container, and later
            // rebuilds only replace its text, so each nameplate owns one label.
            if (_label == null)
                _label = CreateLabel(text);
            else
                _label.UpdateText(text);

            return true;
        }

        public static void PruneInstances()
        {
            // Iterates over a snapshot so that Remove inside the loop does not invalidate the list
            // enumeration.
            var nameplates = Instances.ToArray();
            for (var i = 0; i < nameplates.Length; i++)
            {
                var nameplate = nameplates[i];

                if (!nameplate.RefreshLabel())
                    Instances.Remove(nameplate);
            }
        }

        public Player FetchPlayer() => GetPlayer();

        /// <summary>
        /// Every call clones a new label object; RefreshLabel tracks only the one it created
        /// itself.
        /// </summary>
        public NameLabel CreateLabel(string text) => new NameLabel(this, text);

        public IconBadge CreateBadge(Sprite sprite, Sprite altSprite = null) => new IconBadge(this, sprite, altSprite);

        internal class NameLabel
        {
            private Nameplate _owner;
            private Transform _root;
            private GameObject _labelObject;
            private TextMeshProUGUI _text;
            private string _labelText;

            public Nameplate GetOwner() => _owner;

            public Transform GetRoot() => _root;

            internal void SetRoot(Transform root) => _root = root;

            public GameObject GetLabelObject() => _labelObject;

            internal void SetLabelObject(GameObject labelObject) => _labelObject = labelObject;

            public TextMeshProUGUI GetText() => _text;

            internal void SetText(TextMeshProUGUI text) => _text = text;

            public string GetLabelText() => _labelText;

            /// <summary>
            /// Caches the string and pushes it to the TextMeshPro component when that component is
            /// present.
            /// </summary>
            public void UpdateText(string text)
            {
                _labelText = text;

                if (GetText() != null)
                    GetText().text = _labelText;
            }

            public NameLabel(Nameplate owner, string text)
            {
                _owner = owner;

                // Clones a template child of the anchor into the owner's container, so the label
                // starts with the template's layout; its color is then forced to opaque white.
                var labelObject = Object.Instantiate(owner.GetAnchor().Find(Strings.Invoke(684558, Strings.Instance01)), owner.GetTarget()).gameObject;
                SetLabelObject(labelObject);

                var root = labelObject.transform;
                SetRoot(root);

                var textComponent = root.GetComponent<TextMeshProUGUI>();
                SetText(textComponent);

                textComponent.text = text;
                SerializerToggle.Invoke(GetText(), true, SerializerToggle.Tertiary);
                Holder004.Invoke(GetText(), new Color(1f, 1f, 1f, 1f), Holder004.Instance);
            }
        }

        internal class IconBadge
        {
            private Sprite _activeSprite;
            private Sprite _altSprite;
            private Transform _root;
            private GameObject _badgeObject;
            private Image _image;
            private Image _altImage;

            public Transform GetRoot() => _root;

            internal void SetRoot(Transform root) => _root = root;

            public GameObject GetBadgeObject() => _badgeObject;

            internal void SetBadgeObject(GameObject badgeObject) => _badgeObject = badgeObject;

            public Sprite GetActiveSprite() => _activeSprite;

            /// <summary>
            /// Keeps the stored sprite and the displayed image in step.
            /// </summary>
            public void SetActiveSprite(Sprite sprite)
            {
                _activeSprite = sprite;

                if (_image != null)
                    _image.sprite = _activeSprite;
            }

            public Sprite GetAltSprite() => _altSprite;

            public void SetAltSprite(Sprite sprite)
            {
                _altSprite = sprite;

                if (_altImage != null)
                    _altImage.sprite = _altSprite;
            }

            public IconBadge(Nameplate owner, Sprite sprite, Sprite altSprite = null)
            {
                // Cloned the same way as NameLabel, but from a different template child, under the
                // owner's container.
                var badgeObject = Object.Instantiate(owner.GetAnchor().Find(Strings.Invoke(684624, Strings.Instance01)), owner.GetTarget()).gameObject;
                SetBadgeObject(badgeObject);

                var root = badgeObject.transform;
                SetRoot(root);

                _image = root.GetComponent<Image>();
                _image.sprite = sprite;

                // Looks up the secondary image as a named child of the cloned image; a missing
                // child throws here.
                _altImage = _image.transform.Find(Strings.Invoke(684702, Strings.Instance01)).GetComponent<Image>();

                // Without a second sprite, the child image is hidden instead of being left with
                // the template's sprite.
                if (altSprite != null)
                    _altImage.sprite = altSprite;
                else
                    _altImage.gameObject.SetActive(false);
            }
        }
    }
}
