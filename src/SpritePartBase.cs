/*
 * Serializable sprite part base whose key comes from partInfo, and is null when partInfo is
 * missing.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class SpritePartBase
{
    public SpritePartInfo partInfo;
    public string Key => partInfo?.GetKey(); // key only comes from info
    public virtual Sprite GetSprite() => null;
}
