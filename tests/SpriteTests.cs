/*
 * Checks the path-to-sprite extension. A valid image file on disk becomes a sprite that covers the
 * whole texture. A null or empty path, a missing file, an empty file or undecodable bytes each
 * give null. Each test calls Fresh first, so the plug-in folder is a new temporary directory.
 */
using System;
using System.IO;
using App.Ui;
using UnityEngine;
using Xunit;

public class SpriteTests
{
    // A 2x3 red PNG.
    private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAADCAYAAAC56t6BAAAAEUlEQVR4nGP4z8DwH4QZMBgAoXkL9U3EmgcAAAAASUVORK5CYII=";

    [Fact]
    public void ToSpriteSpansTheLoadedImageWithACentredPivot()
    {
        TestWorld.Fresh();
        string file = Path.Combine(Obsatia.Main.folderPath, "icon.png");
        File.WriteAllBytes(file, Convert.FromBase64String(Png));

        Sprite sprite = file.ToSprite();

        Assert.Equal((2, 3), (sprite.texture.width, sprite.texture.height));
        Assert.Equal(new Rect(0f, 0f, 2f, 3f), sprite.rect);
        // The pivot is measured in pixels: half of 2 by 3 is (1, 1.5), the centre of the image.
        Assert.Equal(new Vector2(1f, 1.5f), sprite.pivot);
        Assert.True(sprite.hideFlags.HasFlag(HideFlags.DontUnloadUnusedAsset));
    }

    [Fact]
    public void ToSpriteGivesNullWithoutAPathAFileDataOrAnImage()
    {
        TestWorld.Fresh();
        string folder = Obsatia.Main.folderPath;
        File.WriteAllBytes(Path.Combine(folder, "empty.png"), new byte[0]);
        File.WriteAllBytes(Path.Combine(folder, "bad.png"), new byte[] { 1, 2, 3, 4 });

        foreach (string path in new[] { null, "", "missing.png", "empty.png", "bad.png" })
            Assert.Null((path == null || path == "" ? path : Path.Combine(folder, path)).ToSprite());
    }
}
