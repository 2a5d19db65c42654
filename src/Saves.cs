using MessagePack;
using MessagePack.Formatters;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;

/// <summary>
/// A save the settings know of.
/// </summary>
[MessagePackObject]
public class SaveInfo
{
    [Key(0)]
    public string Guid { get; set; }
}

/// <summary>
/// Credentials for the sign-in service, which is not part of this program.
/// </summary>
public class APICreds
{
}

public partial class SavePrefabMgr
{
    private string SaveInfo_GUIDField;

    /// <summary>
    /// Plays the clip at Resources/path on this object's AudioSource.
    /// </summary>
    public void PlaySound(string path, bool loop)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(path);
        source.loop = loop;
        source.Play();
    }

    /// <summary>
    /// A handle on the text asset at Resources/path.
    /// </summary>
    public AsyncOperationHandle<TextAsset> LoadMessagePackAssetAsync(string path)
    {
        return new AsyncOperationHandle<TextAsset>(Resources.Load<TextAsset>(path));
    }
}

public partial class HomeScreenManager
{
    [SerializeField]
    private SavePrefabMgr SavePrefabMgrField;
}

/// <summary>
/// Writes and reads a TextAsset as its text, so message assets can be MessagePack arrays of texts.
/// </summary>
public sealed class TextAssetFormatter : IMessagePackFormatter<TextAsset>
{
    public void Serialize(ref MessagePackWriter writer, TextAsset value, MessagePackSerializerOptions options)
    {
        writer.Write(value?.text);
    }

    public TextAsset Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
    {
        return reader.TryReadNil() ? null : new TextAsset(reader.ReadString());
    }
}
