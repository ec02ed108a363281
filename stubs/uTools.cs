// Stand-in for the uTools tween library (TweenAlpha, TweenScale, TweenPosition, TweenColor). A tween
// plays forward when it is added or its object becomes active, moves its value each frame, and at
// its end stops and invokes onFinished, always from a frame.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uTools
{
    public abstract class Tweener : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        public UnityEvent onFinished = new UnityEvent();
        internal bool bPlaying;
        float fFactor, fDelayed;
        int iDirection = 1;

        void OnEnable() { fFactor = 0; Apply(0); PlayForward(); }
        public void PlayForward() { Play(1); }
        public void PlayReverse() { Play(-1); }
        void Play(int direction) { iDirection = direction; bPlaying = true; fDelayed = 0; }

        void Update()
        {
            if (!bPlaying) return;
            if (fDelayed < delay) { fDelayed += Engine.DeltaTime; return; }
            fFactor = duration <= 0 ? (iDirection > 0 ? 1 : 0) : fFactor + iDirection * Engine.DeltaTime / duration;
            fFactor = System.Math.Clamp(fFactor, 0f, 1f);
            Apply(fFactor);
            if (fFactor == (iDirection > 0 ? 1 : 0))
            {
                bPlaying = false;
                if (onFinished != null) onFinished.Invoke();
            }
        }

        protected abstract void Apply(float factor);

        // The colour of the Image or Text on this object.
        protected void SetColor(System.Func<Color, Color> change)
        {
            Image img = GetComponent<Image>();
            if (img != null) img.color = change(img.color);
            Text txt = GetComponent<Text>();
            if (txt != null) txt.color = change(txt.color);
        }
    }

    public class TweenAlpha : Tweener
    {
        public float from, to = 1f;
        protected override void Apply(float f) { SetColor(c => new Color(c.r, c.g, c.b, from + (to - from) * f)); }
    }

    public class TweenColor : Tweener
    {
        public Color from = Color.white, to = Color.white;
        protected override void Apply(float f) { SetColor(c => Color.Lerp(from, to, f)); }
    }

    public class TweenScale : Tweener
    {
        public Vector3 from, to = new Vector3(1, 1, 1);
        protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
    }

    public class TweenPosition : Tweener
    {
        public Vector3 from, to;
        protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
    }
}
