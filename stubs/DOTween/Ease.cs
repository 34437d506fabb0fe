// Stand-in for the DOTween library (namespace DG.Tweening): the Ease enum and the easing maths (Penner's equations).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        InSine = 2,
        OutSine = 3,
        InOutSine = 4,
        InQuad = 5,
        OutQuad = 6,
        InOutQuad = 7,
        InCubic = 8,
        OutCubic = 9,
        InOutCubic = 10,
        InQuart = 11,
        OutQuart = 12,
        InOutQuart = 13,
        InQuint = 14,
        OutQuint = 15,
        InOutQuint = 16,
        InExpo = 17,
        OutExpo = 18,
        InOutExpo = 19,
        InCirc = 20,
        OutCirc = 21,
        InOutCirc = 22,
        InElastic = 23,
        OutElastic = 24,
        InOutElastic = 25,
        InBack = 26,
        OutBack = 27,
        InOutBack = 28,
        InBounce = 29,
        OutBounce = 30,
        InOutBounce = 31,
        Flash = 32,
        InFlash = 33,
        OutFlash = 34,
        InOutFlash = 35,
        INTERNAL_Zero = 36,
        INTERNAL_Custom = 37
    }

    internal static class EaseCurves
    {
        const double PiOver2 = Math.PI * 0.5;
        const double TwoPi = Math.PI * 2;

        // t in 0..1 -> eased factor (0 at 0, 1 at 1). The flash eases fall back to linear.
        public static float Evaluate(Ease ease, float t, float overshoot)
        {
            double x = t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return (float)(1 - Math.Cos(x * PiOver2));
                case Ease.OutSine: return (float)Math.Sin(x * PiOver2);
                case Ease.InOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * x) - 1));
                case Ease.InQuad: return (float)(x * x);
                case Ease.Unset:
                case Ease.OutQuad: return (float)(-x * (x - 2));
                case Ease.InOutQuad: return (float)(x < 0.5 ? 2 * x * x : -1 + (4 - 2 * x) * x);
                case Ease.InCubic: return (float)(x * x * x);
                case Ease.OutCubic: { double y = x - 1; return (float)(y * y * y + 1); }
                case Ease.InOutCubic: return (float)(x < 0.5 ? 4 * x * x * x : 1 + 4 * Math.Pow(x - 1, 3));
                case Ease.InQuart: return (float)Math.Pow(x, 4);
                case Ease.OutQuart: return (float)(1 - Math.Pow(x - 1, 4));
                case Ease.InOutQuart: return (float)(x < 0.5 ? 8 * Math.Pow(x, 4) : 1 - 8 * Math.Pow(x - 1, 4));
                case Ease.InQuint: return (float)Math.Pow(x, 5);
                case Ease.OutQuint: return (float)(1 + Math.Pow(x - 1, 5));
                case Ease.InOutQuint: return (float)(x < 0.5 ? 16 * Math.Pow(x, 5) : 1 + 16 * Math.Pow(x - 1, 5));
                case Ease.InExpo: return x <= 0 ? 0f : (float)Math.Pow(2, 10 * (x - 1));
                case Ease.OutExpo: return x >= 1 ? 1f : (float)(1 - Math.Pow(2, -10 * x));
                case Ease.InOutExpo:
                    if (x <= 0) return 0f;
                    if (x >= 1) return 1f;
                    return (float)(x < 0.5 ? 0.5 * Math.Pow(2, 20 * x - 10) : 1 - 0.5 * Math.Pow(2, -20 * x + 10));
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - x * x));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
                case Ease.InOutCirc:
                    return (float)(x < 0.5 ? 0.5 * (1 - Math.Sqrt(1 - 4 * x * x)) : 0.5 * (Math.Sqrt(1 - Math.Pow(2 * x - 2, 2)) + 1));
                case Ease.InElastic: return InElastic(x, overshoot, 0.3);
                case Ease.OutElastic: return 1f - InElastic(1 - x, overshoot, 0.3);
                case Ease.InOutElastic:
                    return x < 0.5 ? 0.5f * InElastic(2 * x, overshoot, 0.45)
                                   : 0.5f + 0.5f * (1f - InElastic(2 - 2 * x, overshoot, 0.45));
                case Ease.InBack: return (float)(x * x * ((overshoot + 1) * x - overshoot));
                case Ease.OutBack: { double y = x - 1; return (float)(y * y * ((overshoot + 1) * y + overshoot) + 1); }
                case Ease.InOutBack:
                {
                    double s = overshoot * 1.525;
                    if (x < 0.5)
                        return (float)(0.5 * (4 * x * x * ((s + 1) * 2 * x - s)));
                    double y = 2 * x - 2;
                    return (float)(0.5 * (y * y * ((s + 1) * y + s) + 2));
                }
                case Ease.InBounce: return 1f - OutBounce(1 - x);
                case Ease.OutBounce: return OutBounce(x);
                case Ease.InOutBounce: return x < 0.5 ? 0.5f * (1f - OutBounce(1 - 2 * x)) : 0.5f * OutBounce(2 * x - 1) + 0.5f;
                case Ease.INTERNAL_Zero: return 1f;
                // INTERNAL_Custom lands here and runs as linear in this stub, unlike DOTween,
                // which evaluates the tween's custom ease function or AnimationCurve.
                default: return t;
            }
        }

        static float InElastic(double x, double amplitude, double p)
        {
            if (x <= 0) return 0f;
            if (x >= 1) return 1f;
            double a = amplitude < 1 ? 1 : amplitude;
            double s = p / TwoPi * Math.Asin(1 / a);
            double y = x - 1;
            return (float)(-(a * Math.Pow(2, 10 * y) * Math.Sin((y - s) * TwoPi / p)));
        }

        static float OutBounce(double x)
        {
            if (x < 1 / 2.75) return (float)(7.5625 * x * x);
            if (x < 2 / 2.75) { x -= 1.5 / 2.75; return (float)(7.5625 * x * x + 0.75); }
            if (x < 2.5 / 2.75) { x -= 2.25 / 2.75; return (float)(7.5625 * x * x + 0.9375); }
            x -= 2.625 / 2.75;
            return (float)(7.5625 * x * x + 0.984375);
        }
    }
}
