/*
 * Builds a UI sprite from a path. A true result from InstanceHolder08 returns null at once.
 * Otherwise Files supplies the bytes and Images loads them into a new RGBA32
 * texture. Only a successful load reaches Sprites and the hide-flag update.
 */
using UnityEngine;
using Il2CppInterop.Runtime.InteropTypes.Arrays;

namespace App.Ui
{
    internal static class SpriteExtensions
    {
        /// <summary>
        /// Every use casts path to string, so a non-string argument throws InvalidCastException;
        /// width and height are used only at texture creation.
        /// </summary>
        public static Sprite ToSprite(this object path, int width = 512, int height = 512)
        {
            byte[] data = default;
            Texture2D texture = default;
            Sprite sprite = default;
            bool isEmpty = default, noData = default, loadFailed = default;
            Sprite result = default;

            isEmpty = InstanceHolder08.Invoke((string)path, InstanceHolder08.Third);
            if (isEmpty)
            {
                result = null;
                return result;
            }

            data = Files.Invoke((string)path, Files.ReadBytes);

            if (data != null)
            {
                // A null array and an empty one both count as no data, and no texture is created
                // for either.
                noData = data.Length == 0;
            }
            else
            {
                noData = true;
            }

            if (!noData)
            {
                texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
                loadFailed = !Images.Invoke(texture, (Il2CppStructArray<byte>)data, Images.Load);
                if (loadFailed)
                {
                    StateHolder018.Invoke(texture, StateHolder018.Third);
                    result = null;
                }
                else
                {
                    // The rect spans the whole texture from its origin, with its size read back
                    // through SizeOf and a centred pivot.
                    sprite = Sprites.Invoke(texture, new Rect(0f, 0f, SizeOf.Invoke(texture, SizeOf.TextureWidth), SizeOf.Invoke(texture, SizeOf.TextureHeight)), new Vector2(0.5f, 0.5f), 100000f, 1000u, SpriteMeshType.FullRect, SpriteBorder.Invoke(SpriteBorder.None), false, Sprites.Create);
                    // OR-ing in DontUnloadUnusedAsset keeps every flag the sprite already has.
                    StateHolder104.Invoke(sprite, HideFlagsOf.Invoke(sprite, HideFlagsOf.Object) | HideFlags.DontUnloadUnusedAsset, StateHolder104.Current);
                    result = sprite;
                }
            }
            
            return result;
        }
    }
}
