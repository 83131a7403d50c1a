// Stand-in for the SpriteManager 2 / EZ GUI sprites: SpriteRoot, UVAnimation, PackedSprite, SpriteText.
using System;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    public enum SPRITE_PLANE { XY, XZ }

    public SPRITE_PLANE plane;

    public void SetPlane(SPRITE_PLANE p) => plane = p;

    // A sprite draws with a Renderer on its object.
    internal override void Attached()
    {
        if (!renderer) gameObject.AddComponent<Renderer>();
    }
}

[Serializable]
public class UVAnimation
{
    public string name;
}

public class PackedSprite : SpriteRoot
{
    public UVAnimation[] animations = new UVAnimation[0];
    UVAnimation current;

    public UVAnimation GetAnim(string name) => Array.Find(animations, a => a.name == name);
    public UVAnimation GetCurAnim() => current;
    /// <summary>
    /// Only records the animation here; SpriteManager 2 also plays its UV frames on the sprite over
    /// time.
    /// </summary>
    public void PlayAnim(UVAnimation anim) => current = anim;

    public void PlayAnim(int index)
    {
        if (index >= 0 && index < animations.Length) current = animations[index];
    }

    public void PlayAnim(string name) => current = GetAnim(name) ?? current;
    public void DoAnim(string name) => PlayAnim(name);
}

public class SpriteText : MonoBehaviour
{
    public enum Alignment_Type { Left, Center, Right }

    [SerializeField] string text = "";
    [SerializeField] float size = 17;
    public Alignment_Type alignment;
    public float maxWidth;

    public string Text
    {
        get => text;
        set { text = value ?? ""; Fit(); }
    }

    public void SetCharacterSize(float size) { this.size = size; Fit(); }
    public void SetAlignment(Alignment_Type a) => alignment = a;
    internal override void Attached() => Fit();

    // The Renderer's bounds follow the text: characters x size x 0.5 wide, size high.
    void Fit()
    {
        // Bounds come from a character-count estimate here; EZ GUI builds a text mesh sized by the
        // font's glyphs.
        Renderer r = renderer;
        if (!r) r = gameObject.AddComponent<Renderer>();
        r.bounds = new Bounds(Vector3.zero, new Vector3(text.Length * size * 0.5f, size, 0));
    }
}
