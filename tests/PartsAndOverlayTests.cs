/*
 * Covers the sprite-part source and partial sprites, the partial sprite renderer, and overlay
 * triggers and texts. It also covers the dialogue history fade, message boxes, deferred loading
 * text, converting bytes to a sprite, and RectTransform measurement. Parts() builds a source
 * filled from the sprite folder, and the state tests attach it to a partial sprite through its
 * serialized partsSource field using StandIn. Overlay checks read the Animator's LastTrigger, so
 * they see which trigger fired, not how far an animation got.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsAndOverlayTests
{
    class LoadingScene : LoadingSceneController
    {
        /// <summary>
        /// Exposes UpdateIfChanged under a public name so the test can call it directly.
        /// </summary>
        public void Update(TMP_Text field, string value) => UpdateIfChanged(field, value);
    }

    static Animator OverlayAnimator => Play.Find<Animator>("Overlay");

    static InUnitySpritePartsSource Parts()
    {
        // A freshly created source has no parts until AutoPopulateSprites fills it.
        var parts = ScriptableObject.CreateInstance<InUnitySpritePartsSource>();
        parts.AutoPopulateSprites();
        return parts;
    }

    [Fact]
    public void PartsSourceFillsFromTheSpriteFolderAndFindsPartsByKey()
    {
        InUnitySpritePartsSource parts = Parts();
        // Key order is not relied on, so the keys are sorted before comparing.
        Assert.Equal(new[] { "Body", "Face", "Hair" }, parts.Keys().OrderBy(key => key));
        Assert.Equal("Face", parts.GetPart("Face").GetSprite().name);
        Assert.Null(parts.GetPart("Nope"));
        Assert.Equal(3, parts.GetAllParts().Count());
        Assert.Equal((1920, 1080), (parts.GetCanvasWidth(), parts.GetCanvasHeight()));
        parts.ReEnumerateParts();
        // Re-enumerating does not duplicate parts: the count stays 3.
        Assert.Equal(3, parts.Keys().Count());
    }

    [Fact]
    public void SpriteStatesAreAddedReplacedAndResolvedThroughTheSource()
    {
        var sprite = ScriptableObject.CreateInstance<PartialSpriteScrObj>();
        StandIn.SetSerializedField(sprite, "partsSource", Parts());
        sprite.AddOrUpdateState("Smile", "Face", "Nope", "Body");
        // Resolving a state skips the key "Nope", which the source lacks, and keeps the given
        // order of the rest.
        Assert.Equal(new[] { "Face", "Body" }, sprite.GetPartsForState("Smile").Select(part => part.Key));

        sprite.AddOrUpdateState("Smile", "Hair");
        // AddOrUpdateState on an existing name replaces its whole key list rather than merging it.
        Assert.Equal(new[] { "Hair" }, sprite.GetState("Smile").stateKeys);
        // TryAddState refuses a name that already exists and leaves that state as it was.
        Assert.False(sprite.TryAddState("Smile", "Face"));
        Assert.True(sprite.TryAddState("Frown", "Face"));
        Assert.True(sprite.HasState("Frown"));
        Assert.Equal(2, sprite.GetAllStates().Count());
        Assert.Empty(sprite.GetPartsForState("Nope"));
        sprite.ReEnumerateParts();
        Assert.Equal(3, sprite.GetAllkeys().Count);
    }

    [Fact]
    public void RenderPreviewLoadsThenDrawsThenWaitsForAnotherReload()
    {
        Play.Begin("start");
        PartialSpriteManager manager = Play.Find<PartialSpriteManager>("PartialSprite");
        // ImageLoaded is static, so it is cleared here to force RenderPreview through its loading
        // step.
        PartialSpriteManager.ImageLoaded = false;

        manager.RenderPreview("Hair", "Body");
        // The first call only starts loading: the manager is busy and has drawn nothing. After
        // four frames the image is loaded and two mask images exist.
        Assert.True(manager.RenderStateBusy);
        Assert.Equal(0, manager.transform.childCount);
        Play.Frames(4);
        Assert.True(PartialSpriteManager.ImageLoaded);
        Assert.False(manager.RenderStateBusy);
        Assert.Equal(2, manager.MaskImagesCreated);

        manager.RenderPreview("Hair", "Body");
        // Once loaded, a call draws one child per part, in argument order.
        Assert.Equal(new[] { "Hair", "Body" }, manager.transform.Cast<Transform>().Select(child => child.GetComponent<Image>().sprite.name));
        manager.RenderPreview("Face");
        // A further call with a different part still leaves exactly two children.
        Assert.Equal(2, manager.transform.childCount);
    }

    [Fact]
    public void OverlayFiresTriggersSetsTextsAndAlerts()
    {
        Play.Begin("[Say Akari \"<#00ff00>Hi\"]");
        GameObject.Find("InputManager").SendMessage("HistoryButtonClicked");
        Assert.Equal("Show", OverlayAnimator.LastTrigger);
        // The history button fills the overlay text with the tagged history entry.
        Assert.Equal("Akari: <color=#00ff00>Hi ~", Play.Find<TMP_Text>("HistoryText").text);
        OverlaySystem.instance.DialogueHistoryFadeOut();
        Assert.Equal("Hide", OverlayAnimator.LastTrigger);

        OverlaySystem.instance.SetDialogueHistoryText("history");
        Assert.Equal("history", Play.Find<TMP_Text>("HistoryText").text);
        var loading = new GameObject("Loading", typeof(LoadingOverlayManager)).GetComponent<LoadingOverlayManager>();
        loading.UpdateLoadingInfo(new LoadingOverlay_Info { Phase = "Art", Details = "3 of 5" });
        // Loading info is written as "Phase: Details" into the same HistoryText field.
        Assert.Equal("Art: 3 of 5", Play.Find<TMP_Text>("HistoryText").text);
        loading.ShowLoadingScreen();
        Assert.Equal("Show", OverlayAnimator.LastTrigger);
        GameObject.Find("InputManager").SendMessage("XButtonClicked");
        Assert.Equal("Hide", OverlayAnimator.LastTrigger);

        OverlaySystem.instance.DisplayAlert("Saved", 1f);
        Assert.Equal("Saved", Play.Find<TMP_Text>("PopupAlert").text);
    }

    [Fact]
    public void HistoryFadesAndMessageBoxesShowTheirTexts()
    {
        Play.Begin("start");
        DialogueHistoryManager history = Play.Find<DialogueHistoryManager>("DialogueHistory");
        Image graphic = history.GetComponent<Image>();
        history.FadeIn();
        // FadeIn starts from alpha 0. Play.Seconds(0.1f) runs (int)(0.1 × 60) + 2 = 8 frames,
        // after which alpha is 1.
        Assert.Equal(0f, graphic.canvasRenderer.GetAlpha());
        Play.Seconds(0.1f);
        Assert.Equal(1f, graphic.canvasRenderer.GetAlpha());
        history.FadeOut();
        Play.Seconds(0.1f);
        Assert.Equal(0f, graphic.canvasRenderer.GetAlpha());
        // After fading out, the graphic is also disabled.
        Assert.False(graphic.enabled);
        history.SetText("old lines");
        Assert.Equal("old lines", Play.Find<TMP_Text>("DialogueHistoryText").text);

        MessageBox box = Play.Find<MessageBox>("MessageBox");
        box.DisplayMessage("Quit?", "Yes", "");
        // An empty cancel text hides the cancel button.
        Assert.False(box.cancelbtntmpro.gameObject.activeSelf);
        box.DisplayMessage("Quit?", "Yes", "No");
        box.Show("Really quit?");
        // Show replaces only the message; the button texts stay as the last DisplayMessage set
        // them, and the cancel button is shown again.
        Assert.Equal(("Really quit?", "Yes", "No", true), (box.tmpro.text, box.okbtntmpro.text, box.cancelbtntmpro.text, box.cancelbtntmpro.gameObject.activeSelf));
        Assert.True(box.RootGameObject.activeSelf);
        box.Hide();
        Assert.False(box.RootGameObject.activeSelf);

        MessageBoxSpriteController sprite = Play.Find<MessageBoxSpriteController>("MessageBoxSprite");
        sprite.FadeIn();
        Assert.Equal("Show", sprite.GetComponent<Animator>().LastTrigger);
        sprite.FadeOut();
        Assert.Equal("Hide", sprite.GetComponent<Animator>().LastTrigger);
        sprite.SetMessage("Saved", false);
        Assert.Equal("Saved", sprite.transform.Find("Message").GetComponent<TMP_Text>().text);
        // Passing false to SetMessage hides the Cancel child.
        Assert.False(sprite.transform.Find("Cancel").gameObject.activeSelf);
    }

    [Fact]
    public void LoadingTextChangesOnTheNextFrameAndSkipsNullAndUnchanged()
    {
        Play.Begin("start");
        var scene = new GameObject("LoadingScene", typeof(LoadingScene)).GetComponent<LoadingScene>();
        TMP_Text phase = new GameObject("Phase", typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();

        scene.Update(phase, "Loading");
        // The write is deferred: the text is still empty until the next frame runs.
        Assert.Equal("", phase.text);
        Play.Frames(1);
        Assert.Equal("Loading", phase.text);

        // A null field is ignored without throwing.
        scene.Update(null, "ignored");
        // The field already reads "Loading", so this request is skipped, and the manual change
        // below survives the next frame.
        scene.Update(phase, "Loading");
        phase.text = "changed meanwhile";
        Play.Frames(1);
        Assert.Equal("changed meanwhile", phase.text);
    }

    [Fact]
    public void BytesBecomeASpriteOfThePngsSizeAndRectsMeasureThemselves()
    {
        byte[] png = File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Backgrounds", "City_Day.png"));
        Sprite sprite = ByteArrayToSprite.ConvertToSprite(png);
        // The sprite takes the PNG's own pixel size, 16 × 9, while bytes that are not an image
        // give null and log an error.
        Assert.Equal((16f, 9f), (sprite.rect.width, sprite.rect.height));
        Assert.Null(ByteArrayToSprite.ConvertToSprite(new byte[] { 1, 2, 3 }));
        Assert.True(Play.Logged("Error: Failed to load image from byte array."));

        Play.Begin("start");
        RectTransform rect = GameObject.Find("titlescreen_image").GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(100, 50);
        rect.localScale = new Vector3(2, 1, 1);
        // The relation is (1, 1) here, so pixel size is sizeDelta times scale: 100 × 2 = 200 wide
        // and 50 × 1 = 50 high.
        Assert.Equal((1f, 1f), rect.GetCanvasToCameraRelation());
        Assert.Equal((200f, 50f), (rect.GetPixelWidth(), rect.GetPixelHeight()));
    }
}
