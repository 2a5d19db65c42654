/*
 * Stand-in for the Unity engine: the built-in components the game uses (canvas, UI graphics,
 * buttons, audio, animator, TextMeshPro text).
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    /// <summary>Alpha of a UI graphic; a cross-fade moves it towards its target over frames.</summary>
    public class CanvasRenderer
    {
        float from = 1f, to = 1f, start, duration;

        public float GetAlpha() => duration <= 0f ? to : from + (to - from) * Math.Clamp((Time.time - start) / duration, 0f, 1f);

        public void SetAlpha(float alpha)
        {
            from = to = alpha;
            duration = 0f;
        }

        internal void FadeTo(float alpha, float seconds)
        {
            from = GetAlpha();
            to = alpha;
            start = Time.time;
            duration = seconds;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing is heard here, and isPlaying stays true until Pause even for a clip that is not
        /// looped, where Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip is not null;

        public void Pause() => isPlaying = false;
    }

    /// <summary>Plays no animation here: it records the triggers it is given.</summary>
    public class Animator : Behaviour
    {
        public string LastTrigger { get; private set; }

        public void SetTrigger(string name) => LastTrigger = name;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>Calls each listener; an exception from one is logged and the rest still run.</summary>
        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                try
                {
                    MainThreadContext.Run(() => listener());
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;

        public CanvasRenderer canvasRenderer { get; private set; } = new();

        /// <summary>
        /// ignoreTimeScale is ignored: the fade always follows Time.time, where Unity follows
        /// unscaled time when it is true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.FadeTo(alpha, duration);

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Graphic)base.CloneFor(owner);
            copy.canvasRenderer = new();
            copy.canvasRenderer.SetAlpha(canvasRenderer.GetAlpha());
            return copy;
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; private set; } = new();
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
