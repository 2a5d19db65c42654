using UnityEngine;

public class ByteArrayToSprite : MonoBehaviour
{
    /// <summary>
    /// Converts a byte array to a Sprite.
    /// </summary>
    /// <param name="imageData">The image data as a byte array.</param>
    /// <returns>A Sprite created from the byte array.</returns>
    public static Sprite ConvertToSprite(byte[] imageData)
    {
        Texture2D texture = new Texture2D(2, 2);  // Create a placeholder texture
        bool loadSucceeded = texture.LoadImage(imageData);  // Load the image from the byte array	

        if (loadSucceeded)
        {
            // Create a new Sprite from the loaded texture
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            return sprite;
        }
        else
        {
            Debug.LogError("Failed to load image from byte array.");
            return null;
        }
    }
}
