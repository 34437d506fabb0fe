// Stand-in for the DOTween library (namespace DG.Tweening): the shortcut extension methods (DOMove*, DOLocalMove*,
// DOScale, DORotate, DOLocalRotate, DOPath, DOPunchScale, DOShakePosition, DOFade, DOColor, DOKill) on Transform,
// UI graphics, CanvasGroup, Material and Camera. Each shortcut's target is its component.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            Tweener t = DOTween.To(() => get(), v => set(v), end, duration);
            t.target = target;
            return t;
        }

        static Tweener Vec3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Tweener t = DOTween.To(() => get(), v => set(v), end, duration);
            t.target = target;
            return t;
        }

        static Tweener Col(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            Tweener t = DOTween.To(() => get(), v => set(v), end, duration);
            t.target = target;
            return t;
        }

        static Tweener Alpha(object target, Func<Color> get, Action<Color> set, float end, float duration)
        {
            Tweener t = DOTween.ToAlpha(() => get(), v => set(v), end, duration);
            t.target = target;
            return t;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? Mathf.Round(v) : v;
        }

        // ---- Transform: position ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec3(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, v =>
            {
                Vector3 p = target.position;
                p.x = Snap(v, snapping);
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, v =>
            {
                Vector3 p = target.position;
                p.y = Snap(v, snapping);
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.z, v =>
            {
                Vector3 p = target.position;
                p.z = Snap(v, snapping);
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec3(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.x, v =>
            {
                Vector3 p = target.localPosition;
                p.x = Snap(v, snapping);
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(v, snapping);
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.z, v =>
            {
                Vector3 p = target.localPosition;
                p.z = Snap(v, snapping);
                target.localPosition = p;
            }, endValue, duration);
        }

        // ---- Transform: scale ----

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // ---- Transform: rotation ----

        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            Tweener tw = new Tweener();
            tw.duration = duration;
            tw.target = target;
            Quaternion startQ = Quaternion.identity;
            Vector3 startE = Vector3.zero;
            Vector3 endE = endValue;
            tw.startup = () =>
            {
                startQ = local ? target.localRotation : target.rotation;
                startE = startQ.eulerAngles;
                endE = tw.isRelative && mode != RotateMode.WorldAxisAdd && mode != RotateMode.LocalAxisAdd ? startE + endValue : endValue;
            };
            tw.apply = e =>
            {
                Quaternion q;
                switch (mode)
                {
                    case RotateMode.FastBeyond360:
                        q = Quaternion.Euler(Vector3.LerpUnclamped(startE, endE, e));
                        break;
                    case RotateMode.WorldAxisAdd:
                        q = Quaternion.Euler(endValue * e) * startQ;
                        break;
                    case RotateMode.LocalAxisAdd:
                        q = startQ * Quaternion.Euler(endValue * e);
                        break;
                    default:
                        q = Quaternion.SlerpUnclamped(startQ, Quaternion.Euler(endE), e);
                        break;
                }
                if (local)
                    target.localRotation = q;
                else
                    target.rotation = q;
            };
            DOTween.Add(tw);
            return tw;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        // ---- Transform: punch and shake (end where they started) ----

        // Offset of a punch at time e (0..1): a decaying oscillation, zero at both ends.
        static float PunchFactor(float e, int vibrato, float elasticity)
        {
            e = Mathf.Clamp01(e);
            float decay = 1f - e;
            return Mathf.Sin(e * Mathf.Max(1, vibrato) * Mathf.PI) * decay * (0.5f + 0.5f * Mathf.Clamp01(elasticity));
        }

        static Tweener Punch(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Tweener tw = new Tweener();
            tw.duration = duration;
            tw.target = target;
            tw.easeType = Ease.Linear;
            Vector3 start = Vector3.zero;
            tw.startup = () => start = get();
            tw.apply = e => set(start + punch * PunchFactor(e, vibrato, elasticity));
            DOTween.Add(tw);
            return tw;
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);
        }

        // Deterministic shake: random offsets (fixed seed) at 'vibrato' points a second, fading out, back to zero.
        static Tweener Shake(object targetObj, Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            Tweener tw = new Tweener();
            tw.duration = duration;
            tw.target = targetObj;
            tw.easeType = Ease.Linear;
            int n = Math.Max(2, (int)(Math.Max(1, vibrato) * Math.Max(duration, 0.01f)));
            Vector3[] offsets = new Vector3[n + 1];
            System.Random rnd = new System.Random(n * 7919 + vibrato);
            for (int i = 1; i < n; i++)
            {
                float f = fadeOut ? 1f - (float)i / n : 1f;
                offsets[i] = new Vector3(
                    (float)(rnd.NextDouble() * 2 - 1) * strength.x * f,
                    (float)(rnd.NextDouble() * 2 - 1) * strength.y * f,
                    (float)(rnd.NextDouble() * 2 - 1) * strength.z * f);
            }
            Vector3 start = Vector3.zero;
            tw.startup = () => start = get();
            tw.apply = e =>
            {
                float x = Mathf.Clamp01(e) * n;
                int i = Math.Min((int)x, n - 1);
                set(start + Vector3.LerpUnclamped(offsets[i], offsets[i + 1], x - i));
            };
            DOTween.Add(tw);
            return tw;
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return Shake(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), duration, new Vector3(strength, strength, strength), vibrato, fadeOut);
        }

        // ---- Transform: paths ----

        // The polyline from the start through the waypoints (Catmull-Rom curves sampled 'resolution' times a segment).
        static List<Vector3> BuildPath(Vector3 start, Vector3[] path, PathType pathType, int resolution)
        {
            List<Vector3> pts = new List<Vector3>();
            pts.Add(start);
            if (path != null)
                pts.AddRange(path);
            if (pathType != PathType.CatmullRom || pts.Count < 3)
                return pts;
            List<Vector3> curve = new List<Vector3>();
            int res = Math.Max(1, resolution);
            for (int i = 0; i < pts.Count - 1; i++)
            {
                Vector3 p0 = pts[Math.Max(i - 1, 0)];
                Vector3 p1 = pts[i];
                Vector3 p2 = pts[i + 1];
                Vector3 p3 = pts[Math.Min(i + 2, pts.Count - 1)];
                for (int s = 0; s < res; s++)
                {
                    float t = (float)s / res;
                    float t2 = t * t;
                    float t3 = t2 * t;
                    curve.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3));
                }
            }
            curve.Add(pts[pts.Count - 1]);
            return curve;
        }

        // The point at fraction e of the polyline's length (constant speed).
        static Vector3 PointAt(List<Vector3> pts, float[] cumulative, float e)
        {
            if (pts.Count == 1)
                return pts[0];
            float total = cumulative[cumulative.Length - 1];
            if (total <= 0f)
                return pts[pts.Count - 1];
            float d = e * total;
            if (d <= 0f)
                return Vector3.LerpUnclamped(pts[0], pts[1], cumulative[1] > 0f ? d / cumulative[1] : 0f);
            for (int i = 1; i < pts.Count; i++)
            {
                if (d <= cumulative[i] || i == pts.Count - 1)
                {
                    float seg = cumulative[i] - cumulative[i - 1];
                    float f = seg > 0f ? (d - cumulative[i - 1]) / seg : 1f;
                    return Vector3.LerpUnclamped(pts[i - 1], pts[i], f);
                }
            }
            return pts[pts.Count - 1];
        }

        static Tweener Path(Transform target, Vector3[] path, float duration, PathType pathType, int resolution)
        {
            Tweener tw = new Tweener();
            tw.duration = duration;
            tw.target = target;
            List<Vector3> pts = null;
            float[] cumulative = null;
            tw.startup = () =>
            {
                Vector3 start = target.position;
                Vector3[] waypoints = path == null ? new Vector3[0] : (Vector3[])path.Clone();
                if (tw.isRelative)
                {
                    for (int i = 0; i < waypoints.Length; i++)
                        waypoints[i] += start;
                }
                pts = BuildPath(start, waypoints, pathType, resolution);
                cumulative = new float[pts.Count];
                for (int i = 1; i < pts.Count; i++)
                    cumulative[i] = cumulative[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
            };
            tw.apply = e =>
            {
                target.position = PointAt(pts, cumulative, e);
            };
            DOTween.Add(tw);
            return tw;
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return Path(target, path, duration, pathType, resolution);
        }

        // ---- UI graphics, CanvasGroup ----

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Col(target, () => target.color, v => target.color = v, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Alpha(target, () => target.color, v => target.color = v, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        // ---- Material, Camera ----

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return Col(target, () => target.color, v => target.color = v, endValue, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Alpha(target, () => target.color, v => target.color = v, endValue, duration);
        }

        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Transform tr = target.transform;
            return Shake(target, () => tr.localPosition, v => tr.localPosition = v, duration, new Vector3(strength, strength, 0f), vibrato, fadeOut);
        }

        // ---- Control by target ----

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

    }
}
