// Stand-in for the DOTween library (namespace DG.Tweening): the shortcut extension methods (DOMove, DOMoveX,
// DOScale, DOPath) on Transform. Each shortcut's target is its component.
using System;
using System.Collections.Generic;
using UnityEngine;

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

        // ---- Transform: scale ----

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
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

        /// <summary>
        /// pathMode and gizmoColor are ignored in this stub, unlike DOTween, which uses the mode to
        /// orient the target along the path (with SetLookAt) and the colour to draw the path gizmo
        /// in the Scene view.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return Path(target, path, duration, pathType, resolution);
        }

    }
}
