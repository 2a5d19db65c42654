/*
 * Sprite part whose GetSprite returns a directly assigned Sprite asset.
 */
using System;
using UnityEngine;

[Serializable]
public class InUnitySpritePart : SpritePartBase
{
    public Sprite sprite;

    public override Sprite GetSprite() => sprite;
}
