/*
 * Extension methods that give the ratio of screen size to the parent Canvas's CanvasScaler
 * reference resolution, and a RectTransform's size times its local scale.
 */
using UnityEngine;

public static class RectTransformExtension
{
    public static (float, float) GetCanvasToCameraRelation(this RectTransform rt)
    {
        // 基準解像度（Canvasの設定から取る）
        var canvas = rt.GetComponentInParent<Canvas>();
        // Needs a Canvas with a CanvasScaler above rt.
        var scaler = canvas.GetComponent<UnityEngine.UI.CanvasScaler>();

        float refWidth = scaler.referenceResolution.x;
        float refHeight = scaler.referenceResolution.y;

        // 現在のカメラ（スクリーン）解像度
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        // カメラ解像度に対するUI解像度の倍率
        float scaleX = screenWidth / refWidth;
        // Example: a 1920x1080 reference on a 3840x2160 screen gives (2, 2).
        float scaleY = screenHeight / refHeight;
        return (scaleX, scaleY);
    }

    // UI座標(px)系でのサイズを取得
    public static float GetPixelWidth(this RectTransform rt) => rt.sizeDelta.x * rt.localScale.x;
    /// <summary>
    /// sizeDelta equals the rect's size only when the anchors coincide, and neither value includes
    /// the canvas scale factor.
    /// </summary>
    public static float GetPixelHeight(this RectTransform rt) => rt.sizeDelta.y * rt.localScale.y;
}
