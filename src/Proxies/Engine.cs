/*
 * Proxies for engine members: objects and their transforms, components, UI graphics and events,
 * positions and rotations, physics, audio, textures and sprites, time, input and IMGUI.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Il2CppInterop.Runtime.InteropTypes.Arrays;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace App.Ui
{
    internal class Holder110 : Proxy
    {
        /// <summary>
        /// Each field turns a boxed object into a Transform. A field handed an object of the wrong
        /// type fails its cast with InvalidCastException.
        /// </summary>
        public static Func<object, Transform> Primary = o => ((GameObject)o).transform;
        /// <summary>
        /// Adds a RectTransform to the object and returns it typed as Transform. This changes the
        /// object instead of only reading from it.
        /// </summary>
        public static Func<object, Transform> Shared = o => ((GameObject)o).AddComponent<RectTransform>();
        public static Func<object, Transform> Secondary = o => ((Component)o).transform;
        public static Func<object, Transform> Alpha = o => ((TMP_Text)o).transform;
        /// <summary>
        /// Returns the parent, which is null for an object at the scene root.
        /// </summary>
        public static Func<object, Transform> Default = o => ((Transform)o).parent;
        public static Func<object, Transform> Zeta = o => ((TooltipController)o).Anchor();
        public static Func<object, Transform> Sigma = o => ((TooltipController)o).Anchor();
        public static Func<object, Transform> Delta = o => ((TooltipController)o).GetTargetTransform();
        public static Func<object, Transform> Beta = o => ((SliderWidget)o).RectTransform();
        public static Func<object, Transform> Gamma = o => ((SliderWidget)o).ContentTransform();
        public static Func<object, Transform> Omega = o => ((ConfirmDialog)o).GetContainer();
        public static Func<object, Transform> Omicron = o => ((ToggleDialog)o).GetContainer();
    }

    /// <summary>
    /// Adds no members. Holder110's static fields can also be reached through this name, as C#
    /// allows for inherited statics. The same holds for the other empty subclasses below.
    /// </summary>
    internal class TransformFactory : Holder110 { }

    internal class Holder089 : Proxy
    {
        public static Func<object, GameObject> Default = o => ((TooltipController)o).Target();
        public static Func<object, GameObject> Delta = o => ((TooltipController)o).FindTargetObject();
        public static Func<object, GameObject> Secondary = o => ((DialogBuilder)o).Content;
        /// <summary>
        /// Takes the object that owns any component.
        /// </summary>
        public static Func<object, GameObject> Shared = c => ((Component)c).gameObject;
        public static Func<object, GameObject> Tertiary = o => ((SliderWidget)o).RootObject();
        public static Func<object, GameObject> Gamma = r => ((ToggleRow)r).RowObject();
        public static Func<object, GameObject> Beta = g => ((DialogBuilder)g).Container;
        public static Func<object, GameObject> Alpha = g => ((DialogBuilder)g).Content;
        public static Func<object, GameObject> AvatarManager = m => ((VRCAvatarManager)m).prop_GameObject_0;
        /// <summary>
        /// A GameObject's gameObject is itself, so this returns its own argument after the cast.
        /// </summary>
        public static Func<object, GameObject> Iota = go => ((GameObject)go).gameObject;
    }

    internal class ObjectFinder : Holder089 { }

    internal class Holder086 : Proxy
    {
        public static Action<object, bool> Alpha = (o, b) => ((GameObject)o).SetActive(b);
        public static Action<object, bool> Shared = (o, b) => ((GameObject)o).SetActive(b);
        /// <summary>
        /// Enabling or disabling a behaviour toggles only that component, unlike SetActive, which
        /// switches the whole object and its children.
        /// </summary>
        public static Action<object, bool> Beta = (o, b) => ((Behaviour)o).enabled = b;
        public static Action<object, bool> Tertiary = (o, b) => ((Behaviour)o).enabled = b;
        public static Action<object, bool> Eta = (o, b) => ((ToggleView)o).HasToggleState = b;
        public static Action<object, bool> Gamma = (o, b) => ((Toggle)o).isOn = b;
        public static Action<object, bool> Iota = (o, b) => ((ToggleView)o).IsOn = b;
        public static Action<object, bool> Theta = (o, b) => ((Selectable)o).interactable = b;
        public static Action<object, bool> Kappa = (o, b) => ((TMP_Text)o).enableWordWrapping = b;
        public static Action<object, bool> Omega = (o, b) => ((Toggle)o).isOn = b;
    }

    internal class SerializerToggle : Holder086 { }

    internal class Holder117 : Proxy
    {
        /// <summary>
        /// The parameters are typed UnityEngine.Object, so Unity's overloaded == and != apply.
        /// Under these, a destroyed object compares equal to null.
        /// </summary>
        public static Func<UnityEngine.Object, UnityEngine.Object, bool> Instance = (a, b) => a != b;
        public static Func<UnityEngine.Object, UnityEngine.Object, bool> Equality = (a, b) => a == b;
        public static Func<UnityEngine.Object, UnityEngine.Object, bool> Alternate = (a, b) => a == b;
    }

    internal class ObjectValidator : Holder117 { }

    internal class Holder038 : Proxy
    {
        public static Func<object, bool> Default = t => ((Toggle)t).isOn;
        public static Func<object, bool> Primary = v => ((ToggleView)v).IsOn;
        public static Func<object, bool> Secondary = v => ((ToggleView)v).HasToggleState;
        /// <summary>
        /// MoveNext advances the enumerator as a side effect, so calling this twice skips an
        /// element.
        /// </summary>
        public static Func<object, bool> Shared = e => ((IEnumerator)e).MoveNext();
        public static Func<object, bool> Theta = a => ((Animator)a).isHuman;
        public static Func<object, bool> OnMobile = u => ((VRC.Core.APIUser)u).IsOnMobile;
        public static Func<object, bool> Friend = u => ((VRC.Core.APIUser)u).isFriend;
        /// <summary>
        /// activeInHierarchy is false when any ancestor is inactive, even if the object's own
        /// active flag is set.
        /// </summary>
        public static Func<object, bool> Beta = o => ((GameObject)o).activeInHierarchy;
    }

    internal class KeyInputs : Holder038 { }

    internal class ObjectMethods : Proxy
    {
        public static Action<object> Dispose = o => ((IDisposable)o).Dispose();
        public static Action<object> SelectPrevious = o => ((OptionMenu)o).SelectPrevious();
        public static Action<object> SelectNext = o => ((OptionMenu)o).SelectNext();
        public static Action<object> ResetPosition = o => ((MenuItemView)o).ResetPosition();
        public static Action<object> StopAudio = o => ((AudioSource)o).Stop();
        public static Action<object> RefreshPages = o => ((MenuButtonPage)o).RefreshPages();
        /// <summary>
        /// Ends whatever process is passed in.
        /// </summary>
        public static Action<object> Instance11 = o => ((Process)o).Kill();
        public static Action<object> PlayAudio = o => ((AudioSource)o).Play();
        /// <summary>
        /// The three Add fields put items into DebugGui's shared static lists. A wrong item type
        /// fails the cast.
        /// </summary>
        public static Action<object> AddDebugButton = o => DebugGui.Buttons.Add((DebugGui.DebugButton)o);
        public static Action<object> AddDebugToggle = o => DebugGui.Toggles.Add((DebugGui.DebugToggle)o);
        public static Action<object> AddDebugSlider = o => DebugGui.Sliders.Add((DebugGui.DebugSlider)o);
    }

    internal class DisposableHelper : ObjectMethods { }

    internal class Holder0882 : Proxy
    {
        public static Func<Process> Instance01 = Process.GetCurrentProcess;
    }

    internal class StateHolder107 : Proxy
    {
        /// <summary>
        /// Scale and local position are relative to the parent, while Item03 sets the world
        /// position.
        /// </summary>
        public static Action<Transform, Vector3> Item01 = (t, v) => t.localScale = v;
        public static Action<Transform, Vector3> Item02 = (t, v) => t.localPosition = v;
        public static Action<Transform, Vector3> Item03 = (t, v) => t.position = v;
    }

    internal class TransformSetter : StateHolder107 { }

    internal class PositionQuery : Proxy
    {
        public static Func<Transform, Vector3> LocalPosition = t => t.localPosition;
        public static Func<Transform, Vector3> Instance02 = t => t.position;
        public static Func<Transform, Vector3> LocalScale = t => t.localScale;
        /// <summary>
        /// forward is the transform's local z axis expressed in world space.
        /// </summary>
        public static Func<Transform, Vector3> Instance04 = t => t.forward;
    }

    internal class Holder0092 : Proxy
    {
        /// <summary>
        /// Find takes a name or a slash-separated path below t, for example
        /// "LoadIcon/particleSystem". It returns null when nothing matches.
        /// </summary>
        public static Func<Transform, string, Transform> Instance01 = (t, n) => t.Find(n);
    }

    internal class Holder0122 : Proxy
    {
        /// <summary>
        /// The one-argument SetParent keeps the world position, so the child's local values are
        /// recomputed. StateHolder082.Current can then reset them to the parent's frame.
        /// </summary>
        public static Action<object, Transform> Instance02 = (a, b) => ((Transform)a).SetParent(b);
        public static Action<object, Transform> Instance03 = (a, b) => ((SliderWidget)a).SetRectTransform(b);
        public static Action<object, Transform> Instance04 = (a, b) => ((SliderWidget)a).SetContentTransform(b);
        public static Action<object, Transform> Instance05 = (a, b) => ((TooltipController)a).SetAnchor(b);
        public static Action<object, Transform> Instance09 = (a, b) => ((ChoiceDialog)a).SetRootTransform(b);
        public static Action<object, Transform> Instance12 = (a, b) => ((ConfirmDialog)a).SetContainer(b);
        public static Action<object, Transform> Instance13 = (a, b) => ((ToggleDialog)a).SetContainer(b);
        public static Action<object, Transform> Instance15 = (a, b) => ((ToggleRow)a).SetContainer(b);
    }

    internal class Holder0142 : Proxy
    {
        public static Action<object, string> Instance01 = (o, s) => ((UnityEngine.Object)o).name = s;
        /// <summary>
        /// Instance05 assigns the text property, while Instance15 goes through SetText. Both end
        /// with the same string shown.
        /// </summary>
        public static Action<object, string> Instance05 = (t, s) => ((TMP_Text)t).text = s;
        public static Action<object, string> Instance06 = (o, s) => ((MenuItemView)o).SetLabel(s);
        public static Action<object, string> Instance07 = (o, s) => ((TooltipController)o).SetMessage(s);
        public static Action<object, string> ItemTitle = (o, s) => ((OptionMenu.MenuItem)o).Title = s;
        public static Action<object, string> ItemDescription = (o, s) => ((OptionMenu.MenuItem)o).Description = s;
        public static Action<object, string> Instance15 = (t, s) => ((TMP_Text)t).SetText(s);
    }

    internal class StateHolder082 : Proxy
    {
        /// <summary>Gives a freshly parented holder the parent's own frame: no offset, turn or scale.</summary>
        public static Action<Transform> Current = t =>
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        };
    }

    internal class Holder004 : Proxy
    {
        public static Action<object, Color> Instance = (g, c) => ((Graphic)g).color = c;
        public static Action<object, Color> Secondary = (g, c) => ((Graphic)g).color = c;
    }

    internal class Holder098 : Proxy
    {
        public static Func<object, Color> Instance = g => ((Graphic)g).color;
    }

    internal class Holder009 : Proxy
    {
        /// <summary>
        /// sizeDelta is the size relative to the anchors. It equals the actual size only when both
        /// anchors coincide.
        /// </summary>
        public static Action<RectTransform, Vector2> Instance = (r, v) => r.sizeDelta = v;
    }

    internal class Holder0652 : Proxy
    {
        public static Action<object, Sprite> Instance01 = (i, s) => ((Image)i).sprite = s;
        public static Action<object, Sprite> Instance02 = (i, s) => ((Image)i).sprite = s;
        public static Action<object, Sprite> Instance03 = (o, s) => ((MenuItemView)o).ApplySprite(s);
        public static Action<object, Sprite> Instance04 = (o, s) => ((MenuItemView)o).ShowSprite(s);
    }

    internal class SpriteOf : Proxy
    {
        public static Func<Image, Sprite> Image = img => img.sprite;
    }

    internal class PlayerStateSetter : Proxy
    {
        /// <summary>
        /// On Image, pixelsPerUnitMultiplier scales how sliced and tiled sprites are drawn.
        /// </summary>
        public static Action<object, float> Item11 = (i, v) => ((Image)i).pixelsPerUnitMultiplier = v;
        public static Action<object, float> Item12 = (s, v) => ((AudioSource)s).volume = v;
        public static Action<object, float> FieldOfView = (c, v) => ((Camera)c).fieldOfView = v;
    }

    internal class StateHolder017 : Proxy
    {
        public static Action<object, float> Item01 = (t, v) => ((TMP_Text)t).fontSize = v;
        public static Action<object, float> Item02 = (v, f) => ((ToggleView)v).BuildLayout(f);
        /// <summary>
        /// Slider clamps its value to the current range, so the minimum and maximum should be set
        /// before Item05. With the default 0 to 1 range, setting 5 before a maximum of 10 leaves
        /// the value at 1.
        /// </summary>
        public static Action<object, float> Item03 = (s, v) => ((Slider)s).minValue = v;
        public static Action<object, float> Item04 = (s, v) => ((Slider)s).maxValue = v;
        public static Action<object, float> Item05 = (s, v) => ((Slider)s).value = v;
    }

    internal class SetOverflow : Proxy
    {
        public static Action<object, TextOverflowModes> Text = (t, m) => ((TMP_Text)t).overflowMode = m;
    }

    internal class StateHolder102 : Proxy
    {
        /// <summary>
        /// Sets where the layout group places its children inside its own rect.
        /// </summary>
        public static Action<LayoutGroup, TextAnchor> First = (g, a) => g.childAlignment = a;
    }

    internal class Holder0252 : Proxy
    {
        public static Action<UnityEvent, UnityAction> Instance01 = (e, a) => e.AddListener(a);
    }

    internal class Holder118 : Proxy
    {
        /// <summary>
        /// Returns its argument, which relies on the implicit conversion from a managed Action to
        /// UnityAction. A plain lambda can then be passed to Holder0252.Instance01.
        /// </summary>
        public static Func<Action, UnityAction> Instance01 = a => a;
    }

    internal class SetSliderEvent : Proxy
    {
        /// <summary>
        /// Replaces the callbacks' whole event object rather than adding a listener, so any
        /// listeners on the old event are no longer reached through this field.
        /// </summary>
        public static Action<object, object> Callbacks = (s, v) => ((SnapSliderExtendedCallbacks)s).field_Private_UnityEvent_0 = (UnityEvent)v;
    }

    internal class RotationOf : Proxy
    {
        /// <summary>
        /// rotation is the world rotation, while InstanceHolder01.Local sets the rotation relative
        /// to the parent.
        /// </summary>
        public static Func<Transform, Quaternion> Transform = t => t.rotation;
    }

    internal class InstanceHolder01 : Proxy
    {
        public static Action<Transform, Quaternion> Secondary = (t, q) => t.rotation = q;
        public static Action<Transform, Quaternion> Local = (t, q) => t.localRotation = q;
    }

    internal class Quaternions : Proxy
    {
        /// <summary>
        /// Euler angles are in degrees, applied in z, then x, then y order.
        /// </summary>
        public static Func<Vector3, Quaternion> Euler = Quaternion.Euler;
    }

    internal class Turn : Proxy
    {
        /// <summary>
        /// Rotate with three angles turns in degrees, relative to the transform's own axes by
        /// default, and adds to the current rotation.
        /// </summary>
        public static Action<Transform, float, float, float> ByAngles = (t, x, y, z) => t.Rotate(x, y, z);
    }

    internal class StateHolder068 : Proxy
    {
        public static Action<object, Vector3, float> First = (o, v, w) => ((ToggleView)o).PlaceTooltip(v, w);
        /// <summary>
        /// Rotates by angle degrees about the given axis, in local space by default.
        /// </summary>
        public static Action<object, Vector3, float> AxisAngle = (t, axis, angle) => ((Transform)t).Rotate(axis, angle);
    }

    internal class UnitVectors : Proxy
    {
        public static Func<Vector3> One = () => Vector3.one;
        public static Func<Vector3> Right = () => Vector3.right;
        public static Func<Vector3> Up = () => Vector3.up;
        public static Func<Vector3> Forward = () => Vector3.forward;
    }

    internal class Holder0632 : Proxy
    {
        public static Func<Vector3, float, Vector3> Instance01 = (v, f) => v * f;
    }

    internal class Holder0802 : Proxy
    {
        /// <summary>
        /// The order matters: Instance01 gives a - b, so (3,0,0) and (1,0,0) give (2,0,0), while
        /// swapping them gives (-2,0,0).
        /// </summary>
        public static Func<Vector3, Vector3, Vector3> Instance01 = (a, b) => a - b;
        public static Func<Vector3, Vector3, Vector3> Instance02 = (a, b) => a + b;
    }

    internal class Negate : Proxy
    {
        public static Func<Vector3, Vector3> Vector = v => -v;
    }

    internal class StateHolder018 : Proxy
    {
        /// <summary>
        /// Destroy takes effect at the end of the frame. Second destroys at once, and swaps a
        /// Transform for its GameObject because a Transform cannot be destroyed on its own.
        /// </summary>
        public static Action<UnityEngine.Object> Third = UnityEngine.Object.Destroy;
        public static Action<UnityEngine.Object> Second = o => UnityEngine.Object.DestroyImmediate(o is Transform t ? t.gameObject : o);
    }

    internal class HideFlagsOf : Proxy
    {
        public static Func<object, HideFlags> Object = o => ((UnityEngine.Object)o).hideFlags;
    }

    internal class StateHolder104 : Proxy
    {
        /// <summary>
        /// hideFlags decide whether an object shows in the editor, is saved, or is unloaded with
        /// its scene.
        /// </summary>
        public static Action<UnityEngine.Object, HideFlags> Current = (o, f) => o.hideFlags = f;
    }

    internal class Primitives : Proxy
    {
        /// <summary>
        /// CreatePrimitive returns an object that already has a mesh, renderer and collider.
        /// </summary>
        public static Func<PrimitiveType, GameObject> Create = GameObject.CreatePrimitive;
    }

    internal class Holder095 : Proxy
    {
        public static Action<object, bool> Default = (o, b) => ((MenuItemView)o).SetVisible(b);
        public static Action<object, bool> Primary = (o, b) => ((ToggleView)o).ApplyState(b);
        public static Action<object, bool> Secondary = (o, b) => ((ToggleView)o).HasToggleState = b;
        public static Action<object, bool> Alpha = (o, b) => ((ToggleRow)o).SetChecked(b);
        public static Action<object, bool> Tertiary = (o, b) => ((DialogBuilder)o).IsOpen = b;
        /// <summary>
        /// A kinematic rigidbody ignores forces and gravity and moves only when its transform is
        /// set.
        /// </summary>
        public static Action<object, bool> Kinematic = (o, b) => ((Rigidbody)o).isKinematic = b;
        public static Action<object, bool> UseGravity = (o, b) => ((Rigidbody)o).useGravity = b;
        public static Action<object, bool> RendererEnabled = (o, b) => ((Renderer)o).enabled = b;
        public static Action<object, bool> Kappa = (o, b) => ((AudioSource)o).loop = b;
        public static Action<object, bool> Lambda = (o, b) => ((AudioSource)o).playOnAwake = b;
        /// <summary>
        /// With richText on, a GUIStyle reads tags such as color inside its strings.
        /// </summary>
        public static Action<object, bool> Iota = (o, b) => ((GUIStyle)o).richText = b;
    }

    internal class SetColliderEnabled : Proxy
    {
        public static Action<object, bool> Collider = (c, b) => ((Collider)c).enabled = b;
    }

    internal class SetClip : Proxy
    {
        public static Action<object, AudioClip> AudioSource = (s, c) => ((AudioSource)s).clip = c;
    }

    internal class WebRequests : Proxy
    {
        /// <summary>
        /// Get only creates the request. Send starts it without waiting, and FlagOf.RequestDone is
        /// what tells when it has finished.
        /// </summary>
        public static Func<string, UnityWebRequest> Get = UnityWebRequest.Get;
        public static Action<UnityWebRequest> Send = w => w.SendWebRequest();
        public static Func<UnityWebRequest, DownloadHandler> Handler = w => w.downloadHandler;
    }

    internal class AudioClips : Proxy
    {
        /// <summary>
        /// Builds a clip from a finished download handler. The flags choose streaming and
        /// compressed loading, and the AudioType gives the format.
        /// </summary>
        public static Func<object, string, bool, bool, AudioType, AudioClip> FromDownload = (dh, url, stream, compressed, type)
            => WebRequestWWW.InternalCreateAudioClipUsingDH((DownloadHandler)dh, url, stream, compressed, type);
    }

    internal class FlagOf : Proxy
    {
        public static Func<object, bool> RequestDone = w => ((UnityWebRequest)w).isDone;
        public static Func<object, bool> Friend = u => ((VRC.Core.APIUser)u).isFriend;
        public static Func<object, bool> Master = p => ((VRC.SDKBase.VRCPlayerApi)p).isMaster;
    }

    internal class VectorFactory : Proxy
    {
        /// <summary>
        /// GameObject.Find matches only active objects, by name or by slash-separated path.
        /// </summary>
        public static Func<string, GameObject> Instance01 = GameObject.Find;
    }

    internal class Exists : Proxy
    {
        /// <summary>
        /// Uses UnityEngine.Object's implicit bool, which is false for null and for destroyed
        /// objects alike.
        /// </summary>
        public static Func<GameObject, bool> GameObject = go => go;
    }

    internal class Sprites : Proxy
    {
        /// <summary>
        /// Has the same parameter list as StandInGame.Blank's Sprite.Create call, ending in the
        /// border and the fallback-physics flag.
        /// </summary>
        public static Func<Texture2D, Rect, Vector2, float, uint, SpriteMeshType, Vector4, bool, Sprite> Create = Sprite.Create;
    }

    internal class SpriteBorder : Proxy
    {
        public static Func<Vector4> None = () => Vector4.zero;
    }

    internal class Images : Proxy
    {
        /// <summary>
        /// LoadImage reads PNG or JPG bytes, resizes the texture to the image, and returns false
        /// when the bytes cannot be decoded.
        /// </summary>
        public static Func<Texture2D, Il2CppStructArray<byte>, bool> Load = ImageConversion.LoadImage;
    }

    internal class SizeOf : Proxy
    {
        public static Func<object, int> TextureWidth = t => ((Texture)t).width;
        public static Func<object, int> TextureHeight = t => ((Texture)t).height;
        /// <summary>
        /// Casts to a player array and returns its length, so a null array throws rather than
        /// giving zero.
        /// </summary>
        public static Func<object, int> PlayerCount = c => ((VRC.Player[])c).Length;
    }

    internal class MeshOf : Proxy
    {
        public static Func<object, Mesh> SkinnedRenderer = r => ((SkinnedMeshRenderer)r).sharedMesh;
        public static Func<object, Mesh> Filter = f => ((MeshFilter)f).sharedMesh;
    }

    internal class TrianglesOf : Proxy
    {
        /// <summary>
        /// The array holds three indices per triangle, so the triangle count is its length divided
        /// by three. For example, 750000 entries mean 250000 triangles.
        /// </summary>
        public static Func<object, Il2CppStructArray<int>> Mesh = m => ((Mesh)m).triangles;
    }

    internal class MaterialsOf : Proxy
    {
        /// <summary>
        /// sharedMaterials returns the material assets themselves rather than per-renderer
        /// instances.
        /// </summary>
        public static Func<object, Il2CppReferenceArray<Material>> Renderer = r => ((Renderer)r).sharedMaterials;
    }

    internal class ShaderOf : Proxy
    {
        public static Func<Material, Shader> Material = m => m.shader;
    }

    internal class BoneOf : Proxy
    {
        /// <summary>
        /// GetBoneTransform returns null when the Animator is not humanoid or the bone is not
        /// mapped.
        /// </summary>
        public static Func<Animator, HumanBodyBones, Transform> Animator = (a, bone) => a.GetBoneTransform(bone);
    }

    internal class FrameTime : Proxy
    {
        /// <summary>
        /// Unscaled ignores Time.timeScale, while Scaled is the frame time multiplied by it.
        /// </summary>
        public static Func<float> Unscaled = () => Time.unscaledDeltaTime;
        public static Func<float> Scaled = () => Time.deltaTime;
    }

    internal class Inputs : Proxy
    {
        public static Func<string, float> Axis = Input.GetAxis;
        /// <summary>
        /// GetMouseButtonDown is true only on the frame the button goes down, not while it is held.
        /// </summary>
        public static Func<int, bool> MouseButtonDown = Input.GetMouseButtonDown;
    }

    internal class MainCamera : Proxy
    {
        /// <summary>
        /// Camera.main is the first enabled camera tagged MainCamera, or null when there is none.
        /// </summary>
        public static Func<Component> Get = () => Camera.main;
    }

    internal class Holder0572 : Proxy
    {
        public static Func<Color> Instance01 = () => Color.white;
        public static Func<Color> Instance02 = () => Color.black;
        public static Func<Color> Instance03 = () => GUI.color;
        public static Func<Color> Red = () => Color.red;
        public static Func<Color> Green = () => Color.green;
        public static Func<Color> Instance06 = () => Color.red;
    }

    internal class GuiColors : Proxy
    {
        /// <summary>
        /// GUI colours stay in effect for every later IMGUI control until they are set again.
        /// </summary>
        public static Action<Color> Background = c => GUI.backgroundColor = c;
        public static Action<Color> Content = c => GUI.contentColor = c;
    }

    internal class GuiControls : Proxy
    {
        /// <summary>
        /// Button returns true only on the click event. These controls work only inside OnGUI.
        /// </summary>
        public static Func<Rect, string, bool> Button = GUI.Button;
        public static Action<Rect, string> Label = GUI.Label;
        public static Func<Rect, float, float, float, float> HorizontalSlider = GUI.HorizontalSlider;
        public static Func<GUIContent> NoContent = () => GUIContent.none;
    }

    internal class MathOps : Proxy
    {
        public static Func<float, float> Abs = Mathf.Abs;
    }

    internal class WhiteTexture : Proxy
    {
        /// <summary>
        /// A shared texture that Unity provides, not a new one.
        /// </summary>
        public static Func<Texture2D> Get = () => Texture2D.whiteTexture;
    }

    internal class SetBackground : Proxy
    {
        /// <summary>
        /// Sets the texture a GUIStyle state draws behind its content.
        /// </summary>
        public static Action<GUIStyleState, Texture2D> StyleState = (s, t) => s.background = t;
    }
}
